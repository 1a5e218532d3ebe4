/*
 * Drives the play scenes through the Play and Engine helpers and checks what each one visibly
 * does, one behaviour per test. Most tests start from Play.Level, sometimes with a seed. They feed
 * the stick with Play.Axis and the buttons with Play.Press, and let time pass with Play.Wait,
 * Play.Until or Engine.Frame before asserting on the hero, foes, shurikens, HUD and camera. Shared
 * static state such as HeroInfo, EnemyInfo, GameStage and Time.timeScale is read and often set
 * between steps, so the order of calls inside a test matters. Several tests set HeroInfo.IsReborn
 * before long waits so that foe hits are ignored while something else is watched.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>What the play scenes do, one test each.</summary>
public class PlayTests
{
    [Fact]
    public void LevelStartsWhenTheHeroLandsAfterTheIntro()
    {
        // Half a second in, the intro is still running: stage Start, level 1, full health of 10,
        // no score, gravity off and the hero held at height 1.
        Play.Scene("GamePlay_1");
        Play.Wait(0.5f);
        Assert.Equal(GameStageType.Start, GameStage.Type);
        Assert.Equal(1, HeroInfo.Level);
        Assert.Equal(10, HeroInfo.Heath);
        Assert.Equal(0, HeroInfo.Score);
        Assert.Equal(Vector2.zero, Physics2D.gravity);
        Assert.Equal(1, Hero.Instance.transform.position.y);
        // By three seconds the hero has landed, the stage is Play, and the controls, score box and
        // pause button are all active.
        Play.Wait(2.5f);
        Assert.Equal(GameStageType.Play, GameStage.Type);
        Assert.Equal(Hero.HeroStage.Ground, Hero.Instance.stage);
        var control = GamePlayControl.Instance;
        Assert.True(control.controlGO.activeSelf && control.contrainScoreGO.activeSelf && control.pauseButtonGO.activeSelf);
    }

    [Fact]
    public void RunMovesFacesAndTheCameraFollows()
    {
        // Running right gives x speed 4 and flips localScale.x to -1, while the camera stays one
        // unit left of the hero (checked to three decimals).
        var hero = Play.Level();
        Play.Axis(1, 0);
        Play.Wait(2);
        Assert.Equal(4, Play.Velocity(hero).x);
        Assert.Equal(-1, hero.transform.localScale.x);
        Assert.Equal(hero.transform.position.x - 1, Camera.main.transform.position.x, 3);
        // Reversing the stick takes effect within 0.1 s: speed -4 and scale back to 1.
        Play.Axis(-1, 0);
        Play.Wait(0.1f);
        Assert.Equal(-4, Play.Velocity(hero).x);
        Assert.Equal(1, hero.transform.localScale.x);
        // With the stick released the hero stops and the lower body's animator is left on the
        // "ide" trigger.
        Play.Axis(0, 0);
        Play.Wait(0.1f);
        Assert.Equal(0, Play.Velocity(hero).x);
        Assert.Equal("ide", Play.Trigger(hero.bottomBody));
    }

    [Fact]
    public void JumpCrouchesFirstAndGoesHigherWithUpHeld()
    {
        var hero = Play.Level();
        // Pushing up first puts the hero in Sit, a crouch before take-off.
        Play.Axis(0, 1);
        Play.Wait(0.1f);
        Assert.Equal(Hero.HeroStage.Sit, hero.stage);
        Play.Until(() => hero.stage == Hero.HeroStage.Jump);
        // With up held, take-off speed is 7.7. After another 0.1 s it has dropped by more than
        // 0.5, so gravity acts during the jump.
        Assert.Equal(7.7f, Play.Velocity(hero).y, 3);
        Play.Wait(0.1f);
        Assert.True(Play.Velocity(hero).y < 7.7f - 0.5f);
        // After release and 1.1 s the lower body plays "down1", and the jump sound has played
        // exactly once.
        Play.Axis(0, 0);
        Play.Wait(1.1f);
        Assert.Equal("down1", Play.Trigger(hero.bottomBody));
        Assert.Equal(1, hero.auJump.plays);
        Play.Until(() => hero.stage == Hero.HeroStage.Ground);
        // A one-frame tap of up, released before take-off, gives only 5.5, the lower jump speed
        // without up held.
        Play.Axis(0, 1);
        Engine.Frame();
        Play.Axis(0, 0);
        Play.Until(() => hero.stage == Hero.HeroStage.Jump);
        Assert.Equal(5.5f, Play.Velocity(hero).y, 3);
    }

    [Fact]
    public void CrouchDropsThroughThePlatformThenSitsOnTheGround()
    {
        var hero = Play.Level();
        // Holding down from the start ends, after a second, near y -3.05 and still in Sit, with
        // the sitting collider box on and the normal one off.
        Play.Axis(0, -1);
        Play.Wait(1);
        Assert.Equal(-3.05f, hero.transform.position.y, 2);
        Assert.Equal(Hero.HeroStage.Sit, hero.stage);
        Assert.True(hero.heroCheckSC.sitBox.enabled);
        Assert.False(hero.heroCheckSC.normalBox.enabled);
    }

    [Fact]
    public void ClimbUpATreeHopOffTheTopGrabItAgainAndDrop()
    {
        var hero = Play.Level();
        // 1.6 s of running right reaches the tree. Up there starts a climb at y speed 4, with
        // gravity scale 0 while climbing.
        Play.Axis(1, 0);
        Play.Wait(1.6f);
        Play.Axis(0, 1);
        Play.Wait(0.3f);
        Assert.Equal(Hero.HeroStage.Climb, hero.stage);
        Assert.Equal(4, Play.Velocity(hero).y);
        Assert.Equal(0, hero.GetComponent<Rigidbody2D>().gravityScale);
        // Climbing past the top becomes a Jump within 3 s that keeps about speed 4 upward, and the
        // hero catches the tree again within 2 s.
        Assert.True(Play.Until(() => hero.stage == Hero.HeroStage.Jump, 3));
        Assert.Equal(4, Play.Velocity(hero).y, 1);
        Assert.True(Play.Until(() => hero.stage == Hero.HeroStage.Climb, 2));
        // Pushing sideways while climbing lets go: the hero is in Jump within 1 s with a negative
        // y speed.
        Play.Axis(1, 0);
        Assert.True(Play.Until(() => hero.stage == Hero.HeroStage.Jump, 1));
        Assert.True(Play.Velocity(hero).y < 0);
    }

    [Fact]
    public void ShurikensAreThrownTwoAtATimeAndAgainOnceGone()
    {
        var hero = Play.Level();
        // Setting IsReborn keeps foes from costing health during the waits below.
        HeroInfo.IsReborn = true;
        Play.Press("A");
        // The first throw, facing the start direction, flies at (-5.5, 0) with scale 0.6 and power
        // 1.
        var first = Play.Shurikens(false).Single();
        Assert.Equal(new Vector2(-5.5f, 0), Play.Velocity(first));
        Assert.Equal(0.6f, first.transform.localScale.x);
        Assert.Equal(1, first.Power);
        Play.Wait(0.2f);
        // A second throw 0.2 s later makes two in flight.
        Play.Press("A");
        Assert.Equal(2, Play.Shurikens(false).Count);
        // Within 2 s both are gone, so a new throw is accepted again.
        Play.Wait(2);
        Assert.Empty(Play.Shurikens(false));
        Play.Press("A");
        Assert.Single(Play.Shurikens(false));
        // After PowerUp, a new shuriken is full size (scale 1) with power 2.
        hero.PowerUp();
        Play.Wait(2);
        Play.Press("A");
        var strong = Play.Shurikens(false).Single();
        Assert.Equal(1, strong.transform.localScale.x);
        Assert.Equal(2, strong.Power);
    }

    /// <summary>Walks the hero down from the platform and waits for a foe in knife range.</summary>
    static Hero FoeInReach(int seed)
    {
        // The seed goes straight to Play.Level. Running right for 0.6 s leaves the platform. The
        // stick is released, and the call then asserts that a foe enters the check component's
        // list.
        var hero = Play.Level(seed);
        HeroInfo.IsReborn = true;
        Play.Axis(1, 0);
        Play.Wait(0.6f);
        Play.Axis(0, 0);
        Assert.True(Play.Until(() => hero.heroCheckSC.listEnemyConnect.Count > 0));
        return hero;
    }

    [Fact]
    public void KnifeKillsTheFoesInRange()
    {
        var hero = FoeInReach(1);
        // The foes in reach are captured before the stab because a destroyed Unity object compares
        // equal to null, which the assertion below accepts as killed.
        var foes = hero.heroCheckSC.listEnemyConnect.Select(go => go.GetComponent<Enemy>()).ToList();
        // B stabs with the upper body's "knife" trigger. 0.1 s later every captured foe is dead or
        // destroyed.
        Play.Press("B");
        Assert.Equal("knife", Play.Trigger(hero.topBody));
        Play.Wait(0.1f);
        Assert.All(foes, foe => Assert.True(foe == null || foe.IsDie));
        // Once the stab has finished, holding down for one frame turns B into the sitting
        // "sitknife" stab.
        Play.Wait(0.3f);
        Play.Axis(0, -1);
        Engine.Frame();
        Play.Press("B");
        Assert.Equal("sitknife", Play.Trigger(hero.topBody));
    }

    [Fact]
    public void FoesSpawnDuringPlayFiveAtMostAndMoreOnceSomeAreGone()
    {
        Play.Scene("GamePlay_1");
        Play.Wait(2.5f);
        // At 2.5 s play has not begun, so no foe exists yet.
        Assert.Empty(Play.Foes());
        Play.Wait(0.5f);
        HeroInfo.IsReborn = true;
        var seen = new System.Collections.Generic.HashSet<Enemy>();
        int most = 0;
        // The predicate always returns false, so Until runs the full 60 s, sampling every live
        // Enemy each step. The peak must be exactly 5, and more than 5 distinct foes must appear,
        // which shows that new ones come after others leave.
        Play.Until(() =>
        {
            var foes = Object.FindObjectsOfType<Enemy>();
            seen.UnionWith(foes);
            most = System.Math.Max(most, foes.Length);
            return false;
        }, 60);
        Assert.Equal(5, most);
        Assert.True(seen.Count > 5);
    }

    [Fact]
    public void FoesFallInLandRunJumpThrowStabAndLeaveTheScreen()
    {
        Play.Level();
        HeroInfo.IsReborn = true;
        // Each flag records one behaviour seen at least once. Until stops as soon as all six are
        // set.
        bool fell = false, ran = false, jumped = false, threw = false, stabbed = false, left = false;
        var alive = Play.Foes();
        Play.Until(() =>
        {
            foreach (var foe in Play.Foes())
            {
                // A downward speed beyond -3 counts as falling in.
                fell |= Play.Velocity(foe).y < -3;
                ran |= Play.Trigger(foe.bottomBody) == "run";
                jumped |= Play.Trigger(foe.bottomBody) == "jump1";
                stabbed |= Play.Trigger(foe.topBody) == "knife";
            }
            foreach (var shuriken in Play.Shurikens(true))
            {
                threw = true;
                var v = Play.Velocity(shuriken);
                // Every foe shuriken must fly at a multiple of 45 degrees; the remainder of its
                // angle by 45 must be 0.
                Assert.Equal(0, Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg % 45, 3);
            }
            // A foe from the previous step's list that now compares equal to null has been
            // destroyed, which counts as leaving. The list is refreshed only after this check.
            left |= alive.Exists(foe => foe == null);
            alive = Play.Foes();
            return fell && ran && jumped && threw && stabbed && left;
        });
        Assert.True(fell && ran && jumped && threw && stabbed && left);
    }

    [Fact]
    public void AShurikenKillsAFoeForTheScoreOfItsType()
    {
        var hero = FoeInReach(1);
        var foe = hero.heroCheckSC.listEnemyConnect[0].GetComponent<Enemy>();
        // One frame of stick toward the foe turns the hero to face it before the throw.
        Play.Axis(foe.transform.position.x > hero.transform.position.x ? 1 : -1, 0);
        Engine.Frame();
        Play.Axis(0, 0);
        Play.Press("A");
        Play.Wait(1);
        Assert.True(foe == null || foe.IsDie);
        // The score pays 50 for a Blue foe and 100 for any other type, and KillNumber reads 2
        // after this one kill.
        Assert.Equal(foe.Type == Enemy.EnemyType.Blue ? 50 : 100, HeroInfo.Score);
        Assert.Equal(2, EnemyInfo.KillNumber);
    }

    [Fact]
    public void APowerUpFromABigFoeRaisesTheHeroAndAHitTakesItBack()
    {
        // Seed 16 is passed to Play.Level. KillUntil must bring a power-up on show within 30.
        var hero = Play.Level(16);
        HeroInfo.IsReborn = true;
        Assert.True(Play.KillUntil(() => PowerUp.isShowPowerUp, 30));
        // Moving the hero onto the single power-up collects it within one frame: type Green, the
        // Hero_2 top animator, and the shown flag cleared.
        hero.transform.position = Object.FindObjectsOfType<PowerUp>().Single().transform.position;
        Engine.Frame();
        Assert.Equal(Hero.HeroType.Green, hero.Type);
        Assert.Equal("Animation/Hero_2/Top", hero.topBody.GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.False(PowerUp.isShowPowerUp);
        // With the reborn guard off, a hit while Green drops the hero back to Red and costs no
        // health.
        HeroInfo.IsReborn = false;
        hero.Hit(1, hero.transform.position);
        Assert.Equal(Hero.HeroType.Red, hero.Type);
        Assert.Equal(10, HeroInfo.Heath);
    }

    [Fact]
    public void AHitTakesOneHealthAndFlashesTheEdgesForTwoSeconds()
    {
        var hero = Play.Level();
        // Foes are left to reach the hero. The first hit costs exactly one health and sets the
        // reborn flag and hit animation, and both are off again after 2.1 s.
        Assert.True(Play.Until(() => HeroInfo.Heath < 10));
        Assert.Equal(9, HeroInfo.Heath);
        Assert.True(HeroInfo.IsReborn);
        Assert.True(hero.hitAnimation.activeSelf);
        Play.Wait(2.1f);
        Assert.False(HeroInfo.IsReborn);
        Assert.False(hero.hitAnimation.activeSelf);
    }

    [Fact]
    public void AtNoHealthTheGameOverPanelShowsTimeStopsAndExitGoesToTheMenu()
    {
        Play.Level();
        // With health 1, the next hit from a foe ends the game.
        HeroInfo.Heath = 1;
        var control = GamePlayControl.Instance;
        Assert.True(Play.Until(() => control.gameOverGO.activeSelf));
        // Shortly after the panel shows, time is stopped, the controls are hidden, and the
        // "over_ss" counter in PlayerPrefs reads 3.
        Play.Wait(0.1f);
        Assert.Equal(0, Time.timeScale);
        Assert.False(control.controlGO.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("over_ss"));
        // Exit restores time scale 1 before MainMenu loads.
        Program.Click("ButtonExitClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void TheRatePanelRatesOnAndroidAndCloses()
    {
        var hero = Play.Level();
        // GameOverCount of 1 before this game over is what lets the rate panel show on it.
        Common.GameOverCount = 1;
        HeroInfo.Heath = 1;
        hero.Hit(1, hero.transform.position);
        Play.Wait(0.2f);
        var control = GamePlayControl.Instance;
        Assert.True(control.rateGO.activeSelf);
        Application.platform = RuntimePlatform.Android;
        Program.Click("ButtonClicked", "true");
        Assert.StartsWith("market://details?id=", Application.lastURL);
        Assert.True(control.rateGO == null);
    }

    [Fact]
    public void PauseStopsTimeAndResumeReplayRestoreIt()
    {
        var hero = Play.Level();
        var control = GamePlayControl.Instance;
        Program.Click("ButtonPauseClicked");
        Assert.True(control.pauseGO.activeSelf);
        Assert.False(control.controlGO.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Program.Click("ButtonResumeClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.False(control.pauseGO.activeSelf);
        Assert.True(control.controlGO.activeSelf);
        // Escape opens the same pause panel as the pause button.
        Play.Escape();
        Assert.True(control.pauseGO.activeSelf);
        // Replay restores time scale 1 and reloads the scene, destroying the old hero. 0.1 s later
        // the new level is back in Start.
        Program.Click("ButtonReplayClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.True(hero == null);
        Play.Wait(0.1f);
        Assert.Equal(GameStageType.Start, GameStage.Type);
    }

    [Fact]
    public void TheHudShowsScoreInSixDigitsAndHealth()
    {
        var hero = Play.Level();
        // The hit brings health to 9. After one frame the HUD shows 1234 padded to "001234" and
        // the health as "9".
        HeroInfo.Score = 1234;
        hero.Hit(1, hero.transform.position);
        Engine.Frame();
        Assert.Equal("001234", GamePlayControl.Instance.textScore.text);
        Assert.Equal("9", GamePlayControl.Instance.textHeath.text);
    }

    [Fact]
    public void KillingBoss2KillsTheRestAndTheHeroWalksOffToLevelTwo()
    {
        Play.Level();
        HeroInfo.IsReborn = true;
        Play.Axis(-1, 0);
        // The boss flags are set only once two foes are up. Up to that point the hero runs left.
        Assert.True(Play.Until(() => Play.Foes().Count >= 2));
        EnemyInfo.AddBoss = true;
        EnemyInfo.NumberBoss = 3;
        Enemy boss = null;
        Assert.True(Play.Until(() => (boss = Play.Foes().Find(foe => foe.Type == Enemy.EnemyType.Boss2)) != null));
        Engine.Frame();
        // The other foes' pay is summed before the boss dies, at 50 for Blue and 100 otherwise,
        // because the expected score includes them.
        var others = Play.Foes().FindAll(foe => foe != boss);
        int pay = others.Sum(foe => foe.Type == Enemy.EnemyType.Blue ? 50 : 100);
        // Four hits kill Boss2. The final score is 1000 for the boss plus the others' pay.
        for (int i = 0; i < 4; i++) boss.Hit(1, boss.transform.position);
        Assert.True(Play.Until(() => GameStage.Type == GameStageType.NextLevel));
        // During NextLevel the camera holds its x. The hero ends more than one unit left of it and
        // at rest, then GamePlay_2 loads within 10 s at level 2.
        float cameraX = Camera.main.transform.position.x;
        Play.Wait(3);
        Assert.Equal(1000 + pay, HeroInfo.Score);
        Assert.Equal(cameraX, Camera.main.transform.position.x);
        Assert.True(Hero.Instance.transform.position.x < cameraX - 1);
        Assert.Equal(0, Play.Velocity(Hero.Instance).x);
        Assert.True(Play.Until(() => Engine.sceneName == "GamePlay_2", 10));
        Play.Wait(0.1f);
        Assert.Equal(2, HeroInfo.Level);
    }

    [Fact]
    public void SceneryFollowsTheCameraAndTheGroundIsLaidAroundIt()
    {
        Play.Level();
        HeroInfo.IsReborn = true;
        // The cloud and hill materials and the loop child are taken before the run so they can be
        // checked after it.
        var cloud = Object.FindObjectsOfType<Cloud>()[0].GetComponent<MeshRenderer>().material;
        var hills = Object.FindObjectsOfType<Scroll>()[0].GetComponent<MeshRenderer>().material;
        var loop = Object.FindObjectsOfType<BackgroundLoop>()[0].loopChild;
        Play.Axis(1, 0);
        Play.Wait(4);
        float x = Camera.main.transform.position.x;
        Assert.True(x > 10);
        // The Background back layer sits exactly at the camera x, and both texture offsets have
        // grown positive while the loop child has moved left.
        Assert.Equal(x, Object.FindObjectsOfType<Background>()[0].bgBack.position.x);
        Assert.True(cloud.mainTextureOffset.x > 0);
        Assert.True(hills.mainTextureOffset.x > 0);
        Assert.True(loop.localPosition.x < 0);
        // Ground tiles must reach between one and three screen widths on each side of the camera.
        // Grass pieces must reach past one screen width by at most 5 units.
        var tiles = Engine.Live().Where(go => go.name == "GroundTile(Clone)").Select(go => go.transform.position.x).ToList();
        Assert.InRange(tiles.Min(), x - 3 * Common.ScreenSize.x, x - Common.ScreenSize.x);
        Assert.InRange(tiles.Max(), x + Common.ScreenSize.x, x + 3 * Common.ScreenSize.x);
        var grass = Object.FindObjectsOfType<GroundLoop>()[0].loopTranfrom.Select(t => t.position.x).ToList();
        Assert.InRange(grass.Min(), x - Common.ScreenSize.x - 5, x - Common.ScreenSize.x);
        Assert.InRange(grass.Max(), x + Common.ScreenSize.x, x + Common.ScreenSize.x + 5);
    }
}
