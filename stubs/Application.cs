// Stand-in for the Unity engine (not the engine itself): Application and the Android bridge. Nothing
// leaves this machine: URLs, Quit and Android calls are printed.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>The application's identifier, which the Android context answers as its package name.</summary>
        public static string identifier = "com.example.game";
        public static string lastURL;
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            lastURL = url;
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
            Console.WriteLine("Application.Quit");
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            return fieldName == "currentActivity" ? (T)(object)new AndroidJavaObject("activity") : default(T);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getApplicationContext") return (T)(object)new AndroidJavaObject("context");
            if (methodName == "getPackageName") return (T)(object)Application.identifier;
            Call(methodName, args);
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
