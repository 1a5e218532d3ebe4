// Stand-in for the Unity engine (not the engine itself): the camera and the screen, as values; no rendering.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var camera in FindObjectsOfType<Camera>())
                    if (camera.gameObject.tag == "MainCamera") return camera;
                return null;
            }
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }
}
