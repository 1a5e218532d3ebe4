/*
 * Static helpers shared across scripts: settings kept in PlayerPrefs under fixed keys so they
 * persist between runs, the camera's visible extent in world units, score formatting,
 * platform-specific rating and sharing calls, and a 2D vector rotation.
 */
using UnityEngine;

public static class Common
{
    public static bool IsBoss = false;

    static string kAudioKey = "AudioOn";
    static string kRateKey = "Rate";
    static string kHighScoreKey = "HightScore";
    static string kGameOverCount = "GameOverCount";

    public static Vector2 ScreenSize
    {
        get
        {
            var height = Camera.main.orthographicSize;
            // Returns the orthographic camera's half-width and half-height in world units. For
            // example, a 1920x1080 screen with size 5 gives about (8.89, 5).
            return new Vector2(Screen.width * height / Screen.height, height);
        }
    }

    public static bool IsSoundOn
    {
        set
        {
            // Stores 0 for on and 1 for off, so a missing key, read as 0, counts as sound on.
            PlayerPrefs.SetInt(kAudioKey, value? 0:1);
        }
        get
        {
            return PlayerPrefs.GetInt(kAudioKey) == 0;
        }
    }

    public static bool IsRated
    {
        set
        {
            PlayerPrefs.SetInt(kRateKey, value ? 1 : 0);
        }
        get
        {
            // Unlike the sound flag, 1 means rated, so a missing key reads as not rated.
            return PlayerPrefs.GetInt(kRateKey) == 1;
        }
    }

    public static int HighScore
    {
        get
        {
            return PlayerPrefs.GetInt(kHighScoreKey);
        }
        set
        {
            PlayerPrefs.SetInt(kHighScoreKey, value);
        }
    }

    public static int GameOverCount
    {
        get
        {
            return PlayerPrefs.GetInt(kGameOverCount);
        }
        set
        {
            PlayerPrefs.SetInt(kGameOverCount, value);
        }
    }

    public static void ChangeAudioVolume()
    {
        // Setting IsSoundOn only writes the preference; this call is what applies it to the global
        // listener volume.
        if (IsSoundOn)
        {
            AudioListener.volume = 1;
        }else
        {
            AudioListener.volume = 0;
        }
    }

    public static string TextScore(int score)
    {
        // Left-pads with zeros to six characters, so 42 becomes 000042; longer numbers are
        // returned unchanged.
        string text = "" + score;
        while (text.Length < 6)
        {
            text = "0" + text;
        }
        return text;
    }

    public static void OpenRate()
    {
        // On Android, builds a store link from the running app's package name through the Unity
        // player activity; every other platform goes to IOSHelper.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaObject obj_Context = obj_Activity.Call<AndroidJavaObject>("getApplicationContext"))
                    {
                        var appPackage = obj_Context.Call<string>("getPackageName");
                        var url = "market://details?id=" + appPackage;
                        Application.OpenURL(url);
                    }
                }
            }
        }
        else
        {
            IOSHelper.OpenRate();
        }
    }

    public static void OpenShare(string text)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Calls a method named OpenShare on the current Android activity; other
                    // platforms do nothing.
                    obj_Activity.Call("OpenShare", text);
                }
            }
        }
    }

    public static Vector2 RotateDegrees(Vector2 v, float degrees)
    {
        // Rotates v counterclockwise about the origin. For example, (1, 0) by 90 degrees gives
        // about (0, 1).
        float sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
        float cos = Mathf.Cos(degrees * Mathf.Deg2Rad);

        float tx = v.x;
        float ty = v.y;
        v.x = (cos * tx) - (sin * ty);
        v.y = (sin * tx) + (cos * ty);
        return v;
    }
}
