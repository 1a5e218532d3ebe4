// The start. The engine is the host that loads the game's scripts; this console program does the
// host's part: it builds the scenes, runs the frames and takes one typed command a line, then prints
// one status line.
using System;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        Scenes.Register();
        Load("MainMenu");
        // The menu's first frame, so that the first status line shows what its Start set.
        Engine.Frame();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try
            {
                Command(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + line + ": " + e.Message);
            }
            if (Application.quitRequested) break;
            Console.WriteLine(Status());
        }
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Frame();
    }

    /// <summary>What a UI button does: calls the method on the active script that has it, then runs a frame.</summary>
    public static void Click(string method, string argument = null)
    {
        var script = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(s => s.enabled && s.GetType().GetMethod(method) != null)
            ?? throw new ArgumentException("no active script has " + method);
        script.GetType().GetMethod(method).Invoke(script, argument == null ? null : new object[] { bool.Parse(argument) });
        Engine.Frame();
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Wait(Number(words[1]));
                break;
            case "axis":
                Input.SetAxis("Horizontal", Number(words[1]));
                Input.SetAxis("Vertical", Number(words[2]));
                break;
            case "press":
                if (words[1] == "Escape") Input.PressKey(KeyCode.Escape);
                else Input.PressButton(words[1]);
                Engine.Frame();
                break;
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "platform":
                Application.platform = Enum.Parse<RuntimePlatform>(words[1]);
                break;
            case "seed":
                Random.InitState(int.Parse(words[1]));
                break;
            default:
                throw new ArgumentException("commands: wait S, axis H V, press A|B|Escape, click METHOD [true|false], platform NAME, seed N, quit");
        }
    }

    static string Status()
    {
        var s = string.Format("t={0:0.00} {1} stage={2} timeScale={3}", Time.time, Engine.sceneName, GameStage.Type, Time.timeScale);
        if (Camera.main != null)
            s += " camera=" + (Vector2)Camera.main.transform.position;
        var hero = Hero.Instance;
        if (hero != null)
            s += string.Format(" hero={0} v={1} {2} {3}", (Vector2)hero.transform.position, hero.GetComponent<Rigidbody2D>().velocity, hero.stage, hero.Type)
                + Shown("hit", hero.hitAnimation);
        var powerUp = Object.FindObjectsOfType<PowerUp>().FirstOrDefault();
        if (powerUp != null)
            s += " powerUp=" + (Vector2)powerUp.transform.position;
        var control = GamePlayControl.Instance;
        if (control != null)
        {
            s += " score=" + control.textScore.text + " health=" + control.textHeath.text;
            s += Shown("control", control.controlGO) + Shown("score", control.contrainScoreGO) + Shown("pauseButton", control.pauseButtonGO)
                + Shown("pause", control.pauseGO) + Shown("gameOver", control.gameOverGO) + Shown("rate", control.rateGO);
        }
        var menu = Object.FindObjectsOfType<CanvasMainMenu>().FirstOrDefault();
        if (menu != null)
            s += Shown("loading", menu.loadingGO) + " icon=" + (menu.iconSound.sprite == null ? "none" : menu.iconSound.sprite.name);
        var foes = Object.FindObjectsOfType<Enemy>().Where(e => !e.IsDie).Select(e => e.Type + ((Vector2)e.transform.position).ToString());
        s += " foes=[" + string.Join(" ", foes) + "] volume=" + AudioListener.volume;
        // The Star and Explosive sparks are the objects that remove themselves.
        var sparks = Object.FindObjectsOfType<Remove>().Select(r => r.gameObject.name.Replace("(Clone)", ""));
        if (sparks.Any())
            s += " sparks=[" + string.Join(" ", sparks) + "]";
        return s;
    }

    static string Shown(string label, GameObject go) { return go != null && go.activeSelf ? " +" + label : ""; }
}
