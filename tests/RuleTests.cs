using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    [Fact]
    public void TextScorePadsToSixDigitsAndKeepsLongerNumbersWhole()
    {
        Assert.Equal("000042", Common.TextScore(42));
        Assert.Equal("000000", Common.TextScore(0));
        Assert.Equal("1234567", Common.TextScore(1234567));
    }

    [Fact]
    public void RotateDegreesTurnsCounterClockwise()
    {
        var v = Common.RotateDegrees(new Vector2(1, 0), 90);
        Assert.Equal(0, v.x, 4);
        Assert.Equal(1, v.y, 4);
        v = Common.RotateDegrees(new Vector2(-5.5f, 0), 180);
        Assert.Equal(5.5f, v.x, 4);
        Assert.Equal(0, v.y, 4);
    }
}
