// Stand-in for the Unity engine (not the engine itself): Application, the Android bridge and the loader of
// the iPhone plugin's stand-in. Nothing leaves this machine: URLs, Quit, Android and iPhone calls are printed.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Loader;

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

        // The scripts read the platform before any native call, so the iPhone's calls (DllImport "__Internal")
        // find the plugin's stand-in.
        static Application()
        {
            AssemblyLoadContext.Default.ResolvingUnmanagedDll += (assembly, name) => name == "__Internal" ? IPhonePlugin.Load() : IntPtr.Zero;
        }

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

    /// <summary>Loads the stand-in for the iPhone app's native plugin (stubs/IPhonePlugin.c), which reports each call here.</summary>
    static class IPhonePlugin
    {
        delegate void Report(string name);
        delegate void SetReport(Report report);
        // Held here, so that the callback the library keeps is not collected.
        static readonly Report report = name => Console.WriteLine("iPhone " + name);
        static IntPtr handle;

        public static IntPtr Load()
        {
            if (handle != IntPtr.Zero) return handle;
            handle = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libIPhonePlugin.so"));
            Marshal.GetDelegateForFunctionPointer<SetReport>(NativeLibrary.GetExport(handle, "IPhonePluginSetReport"))(report);
            return handle;
        }
    }
}
