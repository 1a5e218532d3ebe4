// Stand-in for the Unity engine (not the engine itself): input, answered from what the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
        public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        // The host's side: an axis holds until changed; a down lasts one frame.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void PressButton(string buttonName) { buttons.Add(buttonName); }
        public static void PressKey(KeyCode key) { keys.Add(key); }

        internal static void EndFrame()
        {
            buttons.Clear();
            keys.Clear();
        }
    }
}
