// Stand-in for the Unity engine (not the engine itself): animators, sprites and renderers, as values;
// no animation system and no rendering.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class Sprite : Object { }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public struct AnimatorStateInfo
    {
        /// <summary>No clips play here, so no state is ever the current one.</summary>
        public bool IsName(string name) { return false; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>The last trigger set, until the host's clip takes it.</summary>
        public string trigger;

        public void SetTrigger(string name) { trigger = name; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Component
    {
        Material own;

        /// <summary>Each renderer has its own material.</summary>
        public Material material { get { return own ?? (own = new Material()); } }
    }
}
