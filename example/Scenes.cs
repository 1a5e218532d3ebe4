// The host's stand-in for the engine's scene and prefab files: builds the game's scenes and prefabs
// from its own scripts and wires them as the editor would. Art is blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Registers the scenes, and the prefabs and art that the scripts load from Resources.</summary>
    public static void Register()
    {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["GamePlay_1"] = () => GamePlay(1);
        Engine.scenes["GamePlay_2"] = () => GamePlay(2);
        for (int i = 1; i <= 5; i++)
        {
            foreach (var part in new[] { "/Top", "/Bottom" })
            {
                if (i <= 3) Art<RuntimeAnimatorController>("Animation/Hero_" + i + part);
                Art<RuntimeAnimatorController>("Animation/Enemy_" + i + part);
            }
        }
        Art<Sprite>("Image/Scene/vol1");
        Art<Sprite>("Image/Scene/vol2");
        Art<Sprite>("Image/Bullet/fire");
        Resources.assets["Prefab/Shuriken"] = ShurikenPrefab("Shuriken");
        Resources.assets["Prefab/EShurikenBig"] = ShurikenPrefab("EShurikenBig");
        Resources.assets["Prefab/Explosive"] = RemovePrefab("Explosive", 0.3f);
        Resources.assets["Prefab/Star"] = RemovePrefab("Star", 0.2f);
        var powerUp = Make("PowerUp");
        powerUp.AddComponent<PowerUp>();
        Box(powerUp, 0.6f, 0.6f, true);
        Resources.assets["Prefab/PowerUp"] = Engine.Prefab(powerUp);
    }

    static void Art<T>(string path) where T : Object, new()
    {
        Resources.assets[path] = new T { name = path };
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false, float offsetY = 0)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0, offsetY);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A child with an Animator and the body script.</summary>
    static T Body<T>(GameObject parent, string name) where T : Component, new()
    {
        var go = Make(name, parent.transform);
        go.AddComponent<Animator>();
        return go.AddComponent<T>();
    }

    static GameObject Camera()
    {
        var go = Make("Main Camera", null, 0, 0, "MainCamera");
        go.transform.position = new Vector3(0, 0, -10);
        go.AddComponent<Camera>();
        return go;
    }

    static GameObject ShurikenPrefab(string name)
    {
        var go = Make(name);
        go.AddComponent<Shuriken>();
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(go, 0.5f, 0.5f, true);
        go.AddComponent<Animator>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        return Engine.Prefab(go);
    }

    static GameObject RemovePrefab(string name, float timeDelay)
    {
        var go = Make(name);
        go.AddComponent<Remove>().timeDelay = timeDelay;
        return Engine.Prefab(go);
    }

    static GameObject FoePrefab(string name)
    {
        var go = Make(name, null, 0, 0, "Enemy");
        var enemy = go.AddComponent<Enemy>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<AudioSource>();
        enemy.boxCollect2D = Box(go, 0.6f, 0.9f);
        // Senses the hero ahead and behind; it sits above the feet, so only the body reaches the ground.
        Box(Make("Sense", go.transform), 1.2f, 0.5f, true, 0.15f);
        enemy.topBody = Body<EnemyTop>(go, "Top");
        enemy.bottomBody = Body<EnemyBottom>(go, "Bottom");
        enemy.shurikenPos = Make("ShurikenPos", go.transform, -0.4f, 0.2f);
        return Engine.Prefab(go);
    }

    static void MainMenu()
    {
        Camera();
        var canvas = Make("Canvas");
        var menu = canvas.AddComponent<CanvasMainMenu>();
        menu.iconSound = Make("SoundButton", canvas.transform).AddComponent<Image>();
        menu.loadingGO = Make("Loading", canvas.transform);
        menu.loadingGO.SetActive(false);
        var hero = Make("MainHero", null, -3, -2);
        var mainHero = hero.AddComponent<MainHero>();
        hero.AddComponent<Animator>();
        mainHero.topBody = Body<HeroTop>(hero, "Top");
        mainHero.bottomBody = Body<HeroBottom>(hero, "Bottom");
        Clip.Add(hero, "jump", (0.1f, "Jump1"), (0.3f, "Ninja"), (0.5f, "Jump2"), (0.8f, "Down1"), (1.0f, "Down2"), (1.4f, "MoveDone"));
    }

    static void GamePlay(int level)
    {
        var cam = Camera();
        var mainCamera = cam.AddComponent<MainCamera>();
        mainCamera.level = level;
        if (level == 1)
        {
            mainCamera.minPosition = new Vector2(-40, 0);
            mainCamera.maxPosition = new Vector2(40, 2);
        }
        cam.AddComponent<Background>().bgBack = Make("BgBack", null, 0, 0).transform;
        var hit = Make("HitAnimation", cam.transform);
        var hitAnimation = hit.AddComponent<HitAnimation>();
        hitAnimation.topTF = Make("Top", hit.transform).transform;
        hitAnimation.downTF = Make("Down", hit.transform).transform;
        hitAnimation.leftTF = Make("Left", hit.transform).transform;
        hitAnimation.rightTF = Make("Right", hit.transform).transform;
        hit.SetActive(false);

        var mountains = Make("Mountains", cam.transform, 0, 1);
        mountains.AddComponent<MountLoop>();
        var backgroundLoop = mountains.AddComponent<BackgroundLoop>();
        backgroundLoop.moveToCamera = true;
        backgroundLoop.speed = 0.02f;
        backgroundLoop.loopChild = Make("Loop", mountains.transform).transform;
        for (int i = -1; i <= 1; i++) Make("Mountain", backgroundLoop.loopChild, i * 13, 0);
        var cloud = Make("Cloud", cam.transform, 0, 3);
        cloud.AddComponent<MeshRenderer>();
        cloud.AddComponent<Cloud>();
        var hills = Make("Hills", cam.transform, 0, -1);
        hills.AddComponent<MeshRenderer>();
        hills.AddComponent<Scroll>();

        var heroGO = Make("Hero", null, 0, 1, "Player");
        var hero = heroGO.AddComponent<Hero>();
        heroGO.AddComponent<Rigidbody2D>();
        Box(heroGO, 0.6f, 0.9f);
        hero.topBody = Body<HeroTop>(heroGO, "Top");
        hero.bottomBody = Body<HeroBottom>(heroGO, "Bottom");
        hero.shurikenPos = Make("ShurikenPos", heroGO.transform);
        hero.listShurikenPos = new[] { new Vector2(-0.4f, 0.2f), new Vector2(-0.4f, -0.1f), new Vector2(-0.3f, 0.3f) };
        hero.auKnife = heroGO.AddComponent<AudioSource>();
        hero.auHit = heroGO.AddComponent<AudioSource>();
        hero.auJump = heroGO.AddComponent<AudioSource>();
        hero.hitAnimation = hit;
        var check = Make("HeroCheck");
        var heroCheck = check.AddComponent<HeroCheck>();
        heroCheck.normalBox = Box(check, 1.6f, 0.9f, true);
        heroCheck.sitBox = Box(check, 1.6f, 0.6f, true, -0.15f);
        heroCheck.heroTranform = heroGO.transform;
        hero.heroCheckSC = heroCheck;

        var canvas = Make("Canvas");
        var control = canvas.AddComponent<GamePlayControl>();
        control.controlGO = Make("Control", canvas.transform);
        control.contrainScoreGO = Make("ScoreBoard", canvas.transform);
        control.textScore = Make("Score", control.contrainScoreGO.transform).AddComponent<Text>();
        control.textHeath = Make("Health", control.contrainScoreGO.transform).AddComponent<Text>();
        control.pauseButtonGO = Make("PauseButton", canvas.transform);
        control.pauseGO = Make("PausePanel", canvas.transform);
        control.pauseGO.AddComponent<Pause>();
        control.pauseGO.SetActive(false);
        control.gameOverGO = Make("GameOverPanel", canvas.transform);
        control.gameOverGO.AddComponent<GameOver>();
        control.gameOverGO.SetActive(false);
        control.rateGO = Make("RatePanel", canvas.transform);
        control.rateGO.AddComponent<RatePannelScript>();

        var enemyGroup = Make("EnemyGroup").AddComponent<EnemyGroup>();
        enemyGroup.listGORandoms = new List<GameObject> { FoePrefab("Enemy1"), FoePrefab("Enemy2") };

        var intro = Make("StartGameAnimation");
        var startGame = intro.AddComponent<StartGameAnimation>();
        startGame.wifeGO = Make("Wife", intro.transform, 3, -2);
        startGame.wifeGO.AddComponent<Animator>();
        startGame.enemyGO = Make("Kidnapper", intro.transform, 4, -2);
        Clip.Add(intro, null, (0.5f, "BeginJump"), (1.2f, "AnimationDone"));

        // One floor collider: a foe that dies in the air pays once it lands, so it must not meet the
        // seam of two ground colliders at once. The tiles that GroundGroupControl lays are its look.
        Box(Make("Floor", null, 0, -4.25f, "Ground"), 10000, 1.5f);
        var tile = Make("GroundTile", null, 0, 0, "Ground");
        var ground = Make("Ground").AddComponent<GroundGroupControl>();
        ground.cloneGO = Engine.Prefab(tile);
        ground.size = 2;
        ground.posY = -4.25f;
        var strip = Make("GroundLoop", null, 0, -3.4f);
        strip.AddComponent<GroundLoop>().size = 4;
        for (int i = -1; i <= 1; i++) Make("Grass", strip.transform, i * 4, 0);
        Box(Make("Platform", null, 0, -2.025f, "GroundDown"), 3, 0.05f);
        Box(Make("Tree", null, 5, -0.5f, "Tree"), 1, 6, true);
        Box(Make("Wall", null, 20, -1.5f, "ObsHero"), 1, 4);
    }
}
