// Stand-in for the Unity engine (not the engine itself): audio values; no sound is made.
namespace UnityEngine
{
    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>How many times Play was called.</summary>
        public int plays;

        public void Play() { plays++; }
    }
}
