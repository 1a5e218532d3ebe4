/*
 * Checks the rules that play rests on: score text, vector rotation, shuriken aim, boss timing,
 * kill pay, ad and rate prompts, camera limits, the reborn guard, the two-shuriken cap, power-up
 * display and hit effects. Tests set shared counters such as EnemyInfo.KillNumber, NumberBoss or
 * HeroInfo.Heath directly to reach a case quickly. They then let frames pass with the Play and
 * Engine helpers and assert the outcome. The two static helpers leave the scene ready for their
 * next call: Throws destroys the shuriken it checked, and GameOverShowsRatePanel presses Replay.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules and branches that play rests on.</summary>
public class RuleTests
{
    [Fact]
    public void TextScorePadsToSixDigitsAndKeepsLongerNumbersWhole()
    {
        // Numbers under six digits are zero padded. 1234567 has seven digits and is kept whole,
        // not cut.
        Assert.Equal("000042", Common.TextScore(42));
        Assert.Equal("000000", Common.TextScore(0));
        Assert.Equal("1234567", Common.TextScore(1234567));
    }

    [Fact]
    public void RotateDegreesTurnsCounterClockwise()
    {
        // Positive degrees turn counter-clockwise: (1, 0) by 90 gives (0, 1), and (-5.5, 0) by 180
        // gives (5.5, 0).
        var v = Common.RotateDegrees(new Vector2(1, 0), 90);
        Assert.Equal(0, v.x, 4);
        Assert.Equal(1, v.y, 4);
        v = Common.RotateDegrees(new Vector2(-5.5f, 0), 180);
        Assert.Equal(5.5f, v.x, 4);
        Assert.Equal(0, v.y, 4);
    }

    /// <summary>
    /// Sets the stick, throws once, and checks the velocity to two decimals. It then destroys the
    /// shuriken and runs a frame so that later throws are not refused by the two-in-flight cap.
    /// </summary>
    static void Throws(float x, float y, float vx, float vy)
    {
        Play.Axis(x, y);
        Play.Press("A");
        var shuriken = Play.Shurikens(false).Single();
        Assert.Equal(vx, Play.Velocity(shuriken).x, 2);
        Assert.Equal(vy, Play.Velocity(shuriken).y, 2);
        Object.Destroy(shuriken.gameObject);
        Engine.Frame();
    }

    [Fact]
    public void TheShurikenAngleFollowsTheStickInTheAirAndTheFacingOtherwise()
    {
        var hero = Play.Level();
        // On the ground the stick only turns the hero: no input throws left at -5.5, and right
        // throws at +5.5.
        Throws(0, 0, -5.5f, 0);
        Throws(1, 0, 5.5f, 0);
        Play.Axis(0, 1);
        Assert.True(Play.Until(() => hero.stage == Hero.HeroStage.Jump));
        // In the air the stick sets the angle. A diagonal splits 5.5 evenly: 5.5 × cos 45° ≈ 3.89
        // on each axis.
        Throws(0, 1, 0, 5.5f);
        Throws(1, 1, 3.89f, 3.89f);
        Throws(1, -1, 3.89f, -3.89f);
        Throws(-1, -1, -3.89f, -3.89f);
        // Sitting on the low ground, down-left throws straight along the facing at (-5.5, 0), not
        // downward.
        Assert.True(Play.Until(() => hero.transform.position.y < -3 && hero.stage == Hero.HeroStage.Sit));
        Throws(0, -1, -5.5f, 0);
    }

    [Fact]
    public void BossesComeAtTheKillCountsBoss1ThenBoss2AndNoFoeComesWhileOneLives()
    {
        Play.Level();
        HeroInfo.IsReborn = true;
        // The kill counter and boss number are set directly so that KillUntil can raise AddBoss
        // within 30.
        EnemyInfo.KillNumber = 15;
        EnemyInfo.NumberBoss = 2;
        Assert.True(Play.KillUntil(() => EnemyInfo.AddBoss, 30));
        Enemy boss = null;
        Assert.True(Play.Until(() => (boss = Play.Foes().Find(foe => foe.Type == Enemy.EnemyType.Boss1)) != null));
        // While Boss1 lives, no new foe appears in 6 s, and Boss1 dies on the second hit.
        var before = Object.FindObjectsOfType<Enemy>();
        Play.Wait(6);
        Assert.Empty(Object.FindObjectsOfType<Enemy>().Except(before));
        boss.Hit(1, boss.transform.position);
        Assert.False(boss.IsDie);
        boss.Hit(1, boss.transform.position);
        Assert.True(boss.IsDie);
        Assert.True(Play.Until(() => !EnemyInfo.IsBoss));
        // After Boss1 is gone, KillNumber 49 leads to Boss2, which is still alive after three
        // hits.
        EnemyInfo.KillNumber = 49;
        Assert.True(Play.KillUntil(() => EnemyInfo.AddBoss, 30));
        Assert.True(Play.Until(() => (boss = Play.Foes().Find(foe => foe.Type == Enemy.EnemyType.Boss2)) != null));
        Engine.Frame();
        for (int i = 0; i < 3; i++) boss.Hit(1, boss.transform.position);
        Assert.False(boss.IsDie);
    }

    [Fact]
    public void AFoeKilledInTheAirPaysWhenItReachesTheGround()
    {
        Play.Level();
        HeroInfo.IsReborn = true;
        Enemy foe = null;
        // A foe just spawned is still falling in. Killed in the air it pays nothing at first, and
        // pays its type's score once it lands within 5 s.
        Assert.True(Play.Until(() => (foe = Play.Foes().FirstOrDefault()) != null));
        Engine.Frame();
        foe.Hit(1, foe.transform.position);
        Assert.True(foe.IsDie);
        Assert.Equal(0, HeroInfo.Score);
        Assert.True(Play.Until(() => HeroInfo.Score > 0, 5));
        Assert.Equal(foe.Type == Enemy.EnemyType.Blue ? 50 : 100, HeroInfo.Score);
        Assert.Equal(2, EnemyInfo.KillNumber);
    }

    [Fact]
    public void AnAdIsAskedForOnEveryNthCallAndOnlyOnTheIPhone()
    {
        Play.Scene("MainMenu");
        // Off iPhone, ShowCBAds prints nothing. On iPhone with step 2, only every second call asks
        // for an ad, and after the four calls "over_ss" reads 6.
        var elsewhere = Play.Output(() =>
        {
            IOSHelper.ShowCBAds("over_ss", 2);
            IOSHelper.ShowCBAds("over_ss", 2);
        });
        Assert.Equal("", elsewhere);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Equal("", Play.Output(() => IOSHelper.ShowCBAds("over_ss", 2)));
        Assert.Equal("iPhone IOSShowCBAds\n", Play.Output(() => IOSHelper.ShowCBAds("over_ss", 2)));
        Assert.Equal(6, PlayerPrefs.GetInt("over_ss"));
    }

    /// <summary>
    /// Waits out the intro, then forces a game over with the reborn guard off and health 1. It
    /// reads whether the rate panel showed, then presses Replay for the next round.
    /// </summary>
    static bool GameOverShowsRatePanel()
    {
        Play.Wait(3);
        HeroInfo.IsReborn = false;
        HeroInfo.Heath = 1;
        Hero.Instance.Hit(1, Vector3.zero);
        Play.Wait(0.2f);
        bool shown = GamePlayControl.Instance.rateGO.activeSelf;
        Program.Click("ButtonReplayClicked");
        return shown;
    }

    [Fact]
    public void TheRatePanelShowsOnEverySecondGameOverOnlyWhileNotRated()
    {
        // The panel skips the first game over and shows on the second, after which Common.IsRated
        // is true and later game overs show no panel.
        Play.Scene("GamePlay_1");
        Assert.False(GameOverShowsRatePanel());
        Assert.True(GameOverShowsRatePanel());
        Assert.True(Common.IsRated);
        Assert.False(GameOverShowsRatePanel());
        Assert.False(GameOverShowsRatePanel());
    }

    [Fact]
    public void TheCameraKeepsItsDeadZoneAndIsClampedOnlyOnBoundedLevels()
    {
        // Hero x 0.5 is inside the dead zone, so the camera stays at x 0, and height 5 puts it at
        // y 2. At x 3 the camera trails to 2. At 60 it is clamped to 40 on this level.
        var hero = Play.Level();
        var camera = Camera.main.transform;
        hero.transform.position = new Vector3(0.5f, 5, 0);
        Engine.Frame();
        Assert.Equal(0, camera.position.x, 3);
        Assert.Equal(2, camera.position.y, 3);
        hero.transform.position = new Vector3(3, 0, 0);
        Engine.Frame();
        Assert.Equal(2, camera.position.x, 3);
        hero.transform.position = new Vector3(60, 0, 0);
        Engine.Frame();
        Assert.Equal(40, camera.position.x, 3);
        // GamePlay_2 has no such clamp: the camera follows to x 59 and stays at y 0.
        Play.Scene("GamePlay_2");
        Play.Wait(3);
        Hero.Instance.transform.position = new Vector3(60, 5, 0);
        Engine.Frame();
        Assert.Equal(59, Camera.main.transform.position.x, 3);
        Assert.Equal(0, Camera.main.transform.position.y, 3);
    }

    [Fact]
    public void AHitDuringTheRebornWindowIsIgnored()
    {
        var hero = Play.Level();
        // The first hit sets the reborn window, so the second is ignored. After 2.1 s another hit
        // costs health again.
        hero.Hit(1, hero.transform.position);
        hero.Hit(1, hero.transform.position);
        Assert.Equal(9, HeroInfo.Heath);
        Play.Wait(2.1f);
        hero.Hit(1, hero.transform.position);
        Assert.Equal(8, HeroInfo.Heath);
    }

    [Fact]
    public void AThirdShurikenIsRefusedWhileTwoFly()
    {
        Play.Level();
        // Three presses in a row leave only two shurikens in flight.
        Play.Press("A");
        Play.Press("A");
        Play.Press("A");
        Assert.Equal(2, Play.Shurikens(false).Count);
    }

    [Fact]
    public void APowerUpIsNotShownTwiceAtOnce()
    {
        // A 200-second search for more than one PowerUp at once must not succeed.
        Play.Level(16);
        HeroInfo.IsReborn = true;
        Assert.False(Play.KillUntil(() => Object.FindObjectsOfType<PowerUp>().Length > 1, 200));
    }

    [Fact]
    public void AHitWhileAttackingSparksAndABigFoeShurikenExplodesUntilRemoveEndsThem()
    {
        var hero = Play.Level();
        // A hit during the B stab costs no health and leaves a single Star spark with Remove.
        Play.Press("B");
        hero.Hit(1, hero.transform.position);
        Assert.Equal(10, HeroInfo.Heath);
        Assert.Equal("Star(Clone)", Object.FindObjectsOfType<Remove>().Single().gameObject.name);
        Play.Wait(0.3f);
        // A big foe shuriken with power 2 placed on the hero costs one health. It leaves an
        // Explosive as the only Remove object, since the Star has gone by then, and nothing with
        // Remove is left after 0.5 s.
        var big = Object.Instantiate(Resources.Load<GameObject>("Prefab/EShurikenBig")).GetComponent<Shuriken>();
        big.IsEnemy = true;
        big.Power = 2;
        big.transform.position = hero.transform.position;
        Engine.Frame();
        Assert.Equal(9, HeroInfo.Heath);
        Assert.Equal("Explosive(Clone)", Object.FindObjectsOfType<Remove>().Single().gameObject.name);
        Play.Wait(0.5f);
        Assert.Empty(Object.FindObjectsOfType<Remove>());
    }
}
