using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene as the start does, and runs its frames.</summary>
static class Play
{
    static bool registered;

    public static void Scene(string name, int seed = 1)
    {
        if (!registered) Scenes.Register();
        registered = true;
        // What an earlier test left in the statics that outlive a scene.
        Time.timeScale = 1;
        Physics2D.gravity = new Vector2(0, -9.81f);
        PlayerPrefs.path = null;
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.lastURL = null;
        Application.quitRequested = false;
        Axis(0, 0);
        PowerUp.isShowPowerUp = false;
        Random.InitState(seed);
        Program.Load(name);
    }

    /// <summary>GamePlay_1 after the intro: the hero has landed on the platform and play has started.</summary>
    public static Hero Level(int seed = 1)
    {
        Scene("GamePlay_1", seed);
        Wait(3);
        return Hero.Instance;
    }

    public static void Wait(float seconds) { Program.Wait(seconds); }

    public static void Axis(float h, float v)
    {
        Input.SetAxis("Horizontal", h);
        Input.SetAxis("Vertical", v);
    }

    public static void Press(string button)
    {
        Input.PressButton(button);
        Engine.Frame();
    }

    public static void Escape()
    {
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    public static bool Until(System.Func<bool> condition, float seconds = 60)
    {
        for (int i = 0; i < seconds / Engine.FrameTime; i++)
        {
            if (condition()) return true;
            Engine.Frame();
        }
        return condition();
    }

    /// <summary>What the stand-ins print while the action runs.</summary>
    public static string Output(System.Action action)
    {
        var output = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        return output.ToString();
    }

    public static List<Enemy> Foes() { return new List<Enemy>(Object.FindObjectsOfType<Enemy>()).FindAll(e => !e.IsDie); }

    public static List<Shuriken> Shurikens(bool enemy) { return new List<Shuriken>(Object.FindObjectsOfType<Shuriken>()).FindAll(s => s.IsEnemy == enemy); }

    public static Vector2 Velocity(Component c) { return c.GetComponent<Rigidbody2D>().velocity; }

    public static string Trigger(Component c) { return c.GetComponent<Animator>().trigger; }

    /// <summary>Hits every foe that has started, each frame, until the condition holds.</summary>
    public static bool KillUntil(System.Func<bool> done, float seconds)
    {
        var started = new List<Enemy>();
        return Until(() =>
        {
            foreach (var foe in started)
                if (foe != null && !foe.IsDie) foe.Hit(1, foe.transform.position);
            started = Foes();
            return done();
        }, seconds);
    }
}
