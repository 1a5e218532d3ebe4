// Stand-in for the Unity engine (not the engine itself): scene loads through the builders the host registered.
using System;
using UnityEngine;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string sceneName;
        public float progress;
        public bool isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Unloads the scene and builds the named one at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Check(sceneName);
            Engine.sceneToLoad = sceneName;
        }

        /// <summary>The same over a few frames.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Check(sceneName);
            Engine.loading = new AsyncOperation { sceneName = sceneName };
            return Engine.loading;
        }

        static void Check(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
        }
    }
}
