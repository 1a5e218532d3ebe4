// Stand-in for the Unity engine's UI (not the engine itself): images and texts, as values.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
