// Stand-in for the Unity engine (not the engine itself): the transform hierarchy, in 2D with a z
// rotation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// Rotation is only an angle about z in degrees; the engine keeps a full quaternion, which
        /// the rotation property here rebuilds from this angle.
        /// </summary>
        internal float localAngle;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var world = position;
                SetParent(value);
                // Only the world position is kept; the engine's parent setter also keeps world
                // rotation and scale.
                position = world;
            }
        }

        internal void SetParent(Transform value)
        {
            if (parentTransform is object) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value is object) value.children.Add(this);
        }

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, WorldAngle); }
            set { localAngle = value.eulerAngles.z - (parentTransform is null ? 0 : parentTransform.WorldAngle); }
        }

        float WorldAngle { get { return localAngle + (parentTransform is null ? 0 : parentTransform.WorldAngle); } }

        public Vector3 lossyScale
        {
            get { return parentTransform is null ? localScale : Vector3.Scale(localScale, parentTransform.lossyScale); }
        }

        Vector3 TransformPoint(Vector3 p)
        {
            p = Rotate(Vector3.Scale(p, localScale), localAngle) + localPosition;
            return parentTransform is null ? p : parentTransform.TransformPoint(p);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform is object) p = parentTransform.InverseTransformPoint(p);
            p = Rotate(p - localPosition, -localAngle);
            return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
        }

        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

        static Vector3 Rotate(Vector3 p, float degrees)
        {
            if (degrees == 0) return p;
            float sin = Mathf.Sin(degrees * Mathf.Deg2Rad), cos = Mathf.Cos(degrees * Mathf.Deg2Rad);
            return new Vector3(cos * p.x - sin * p.y, sin * p.x + cos * p.y, p.z);
        }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }
}
