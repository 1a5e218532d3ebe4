// Stand-in for the Unity engine (not the engine itself): Resources answers what the host registered.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out var asset) ? asset as T : null;
        }
    }
}
