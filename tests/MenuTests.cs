/*
 * Checks the main menu through the test helpers. Each test calls Play.Scene("MainMenu"), which
 * resets the statics that earlier tests leave set and then loads the scene. It then advances time
 * with Play.Wait or passes a handler name to Program.Click. Finally it asserts on PlayerPrefs,
 * AudioListener.volume, the menu's sprites, Application.lastURL or what was printed. Because the
 * tests share these statics, they depend on Play.cs turning off parallel test runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>What the main menu does, and the calls that no script makes.</summary>
public class MenuTests
{
    /// <summary>
    /// Takes the first menu found; a scene without one makes the empty array throw
    /// IndexOutOfRangeException.
    /// </summary>
    static CanvasMainMenu Menu() { return Object.FindObjectsOfType<CanvasMainMenu>()[0]; }

    [Fact]
    public void MenuOpenCountsTheVisitAndAppliesTheSoundSetting()
    {
        Play.Scene("MainMenu");
        // Set before the 0.1 s wait, so the frames that follow see sound off, and the asserts
        // expect its effect: volume 0 and the vol2 icon.
        Common.IsSoundOn = false;
        Play.Wait(0.1f);
        // Play.Scene has just deleted all prefs, so this count comes only from this scene's
        // opening frames.
        Assert.Equal(4, PlayerPrefs.GetInt("home_ss"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Image/Scene/vol2", Menu().iconSound.sprite.name);
    }

    [Fact]
    public void SoundButtonFlipsTheSettingAndItLastsAcrossRuns()
    {
        Play.Scene("MainMenu");
        Play.Wait(0.1f);
        // Setting the path drops the cached values. The new temp file is empty, so the next read
        // starts from an empty dictionary, and only the click's write lands in the file.
        PlayerPrefs.path = Path.GetTempFileName();
        Program.Click("ButtonSoundClicked");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("Image/Scene/vol2", Menu().iconSound.sprite.name);
        PlayerPrefs.path = PlayerPrefs.path; // read back from the file, as the next run does
        Assert.False(Common.IsSoundOn);
        // A second click flips the setting back, giving volume 1 and the vol1 icon.
        Program.Click("ButtonSoundClicked");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("Image/Scene/vol1", Menu().iconSound.sprite.name);
    }

    [Fact]
    public void PlayButtonShowsLoadingAndLoadsTheFirstLevel()
    {
        Play.Scene("MainMenu");
        Program.Click("ButtonPlayClicked");
        Assert.True(Menu().loadingGO.activeSelf);
        Play.Wait(0.1f);
        Assert.Equal("GamePlay_1", Engine.sceneName);
    }

    [Fact]
    public void RateButtonOpensTheStorePageOnAndroidAndTheIPhoneAndMarksRated()
    {
        Play.Scene("MainMenu");
        // On the LinuxPlayer platform that Play.Scene sets, the click prints nothing and opens no
        // URL, but it still marks the game as rated.
        Assert.Equal("", Play.Output(() => Program.Click("ButtonRateClicked")));
        Assert.Null(Application.lastURL);
        Assert.True(Common.IsRated);
        // Cleared so that the iPhone branch is shown to set it again on its own.
        Common.IsRated = false;
        Application.platform = RuntimePlatform.IPhonePlayer;
        // The output is compared exactly, including the newline that Console.WriteLine adds.
        Assert.Equal("iPhone IOSOpenRate\n", Play.Output(() => Program.Click("ButtonRateClicked")));
        Assert.True(Common.IsRated);
        // The package name comes from the Android stand-in, which answers Application.identifier.
        Application.platform = RuntimePlatform.Android;
        Program.Click("ButtonRateClicked");
        Assert.Equal("market://details?id=" + Application.identifier, Application.lastURL);
    }

    [Fact]
    public void PolicyButtonOpensThePrivacyUrl()
    {
        Play.Scene("MainMenu");
        Program.Click("ButtonPolicyClicked");
        Assert.Equal("https://privacy-policy.example/", Application.lastURL);
    }

    [Fact]
    public void EscapeQuits()
    {
        Play.Scene("MainMenu");
        Play.Escape();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MenuHeroSitsJumpsAndItsClipEventsReachTheBody()
    {
        Play.Scene("MainMenu");
        var hero = Object.FindObjectsOfType<MainHero>()[0];
        Play.Wait(6.1f);
        Assert.Equal("sit", Play.Trigger(hero.bottomBody));
        Play.Wait(2);
        Assert.Equal("jump2", Play.Trigger(hero.topBody));
        Assert.Equal("down2", Play.Trigger(hero.bottomBody));
        Assert.Equal(-15, hero.transform.position.x);
    }

    [Fact]
    public void OpenShareCallsTheActivityOnAndroidOnly()
    {
        // The scene load runs inside Output too, and Play.Scene leaves the platform on
        // LinuxPlayer, so the first call is made off Android.
        var output = Play.Output(() =>
        {
            Play.Scene("MainMenu");
            Common.OpenShare("first");
            // The call reaches the Android stand-in, which prints it.
            Application.platform = RuntimePlatform.Android;
            Common.OpenShare("second");
        });
        Assert.DoesNotContain("OpenShare(first)", output);
        Assert.Contains("activity.OpenShare(second)", output);
    }
}
