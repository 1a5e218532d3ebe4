// Stand-in for the Unity engine (not the engine itself): a plain 2D physics step with axis-aligned
// boxes: gravity, motion, contacts and their messages, and solid bodies pushed out of static colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>
    /// Carries only the other object; the engine's Collision2D also gives the colliders, contact
    /// points and relative velocity.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        // Boxes this close count as touching, as the engine's contact offset.
        const float ContactOffset = 0.01f;
        // The engine's default friction: a body resting on a collider slows by this times gravity.
        const float Friction = 0.4f;
        static Dictionary<(BoxCollider2D, BoxCollider2D), bool> contacts = new Dictionary<(BoxCollider2D, BoxCollider2D), bool>();

        struct Box
        {
            public float minX, maxX, minY, maxY;
        }

        internal static void Clear() { contacts.Clear(); }

        internal static void Step(float dt)
        {
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!rb.isKinematic) rb.velocity += gravity * rb.gravityScale * dt;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            var colliders = new List<(BoxCollider2D box, Rigidbody2D body)>();
            foreach (var box in Object.FindObjectsOfType<BoxCollider2D>())
                if (box.enabled) colliders.Add((box, BodyOf(box.gameObject)));

            var touching = new Dictionary<(BoxCollider2D, BoxCollider2D), bool>();
            var solid = new List<(BoxCollider2D box, Rigidbody2D body, BoxCollider2D wall, float area)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (a.body == b.body) continue;
                    if (!Dynamic(a.body) && !Dynamic(b.body)) continue;
                    Box ba = BoxOf(a.box), bb = BoxOf(b.box);
                    if (ba.minX > bb.maxX + ContactOffset || bb.minX > ba.maxX + ContactOffset
                        || ba.minY > bb.maxY + ContactOffset || bb.minY > ba.maxY + ContactOffset) continue;
                    bool trigger = a.box.isTrigger || b.box.isTrigger;
                    touching[Key(a.box, b.box)] = trigger;
                    // Only a body against a collider without a body is pushed out. Two bodies that
                    // overlap are reported as touching but never separated, whereas the engine
                    // also resolves contacts between dynamic bodies.
                    if (trigger || (a.body != null && b.body != null)) continue;
                    var mover = a.body != null ? a : b;
                    var wall = a.body != null ? b.box : a.box;
                    solid.Add((mover.box, mover.body, wall, Overlap(ba, bb, true) * Overlap(ba, bb, false)));
                }
            }
            // The deepest contacts first, so a body resting across two tiles is lifted by the one
            // it stands on and not pushed sideways by the other.
            solid.Sort((x, y) => y.area.CompareTo(x.area));
            foreach (var s in solid) PushOut(s.box, s.body, s.wall, dt);

            // Only Enter2D and Exit2D messages are sent; the engine also sends OnCollisionStay2D
            // and OnTriggerStay2D on each step that a contact lasts.
            foreach (var pair in contacts)
                if (!touching.TryGetValue(pair.Key, out var trigger) || trigger != pair.Value)
                    Notify(pair.Key, pair.Value, "Exit2D");
            foreach (var pair in touching)
                if (!contacts.TryGetValue(pair.Key, out var trigger) || trigger != pair.Value)
                    Notify(pair.Key, pair.Value, "Enter2D");
            contacts = touching;
        }

        static bool Dynamic(Rigidbody2D body) { return body != null && !body.isKinematic; }

        static Rigidbody2D BodyOf(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
            return null;
        }

        static (BoxCollider2D, BoxCollider2D) Key(BoxCollider2D a, BoxCollider2D b) { return a.id < b.id ? (a, b) : (b, a); }

        static Box BoxOf(BoxCollider2D c)
        {
            var scale = c.transform.lossyScale;
            var p = c.transform.position;
            float x = p.x + c.offset.x * scale.x, y = p.y + c.offset.y * scale.y;
            float w = Mathf.Abs(c.size.x * scale.x) / 2, h = Mathf.Abs(c.size.y * scale.y) / 2;
            return new Box { minX = x - w, maxX = x + w, minY = y - h, maxY = y + h };
        }

        static float Overlap(Box a, Box b, bool xAxis)
        {
            return xAxis ? Mathf.Min(a.maxX, b.maxX) - Mathf.Max(a.minX, b.minX) : Mathf.Min(a.maxY, b.maxY) - Mathf.Max(a.minY, b.minY);
        }

        /// <summary>
        /// Moves the body out along the axis of least overlap and stops its velocity into the wall; a
        /// body resting on top is slowed by friction.
        /// </summary>
        static void PushOut(BoxCollider2D box, Rigidbody2D body, BoxCollider2D wall, float dt)
        {
            Box a = BoxOf(box), b = BoxOf(wall);
            float ox = Overlap(a, b, true), oy = Overlap(a, b, false);
            if (ox <= 0 || oy <= 0) return;
            var move = Vector2.zero;
            if (oy <= ox)
            {
                float dir = a.minY + a.maxY >= b.minY + b.maxY ? 1 : -1;
                move.y = dir * oy;
                if (body.velocity.y * dir < 0) body.velocity.y = 0;
                float slow = Friction * Mathf.Abs(gravity.y * body.gravityScale) * dt;
                if (dir > 0) body.velocity.x = Mathf.Abs(body.velocity.x) <= slow ? 0 : body.velocity.x - System.Math.Sign(body.velocity.x) * slow;
            }
            else
            {
                float dir = a.minX + a.maxX >= b.minX + b.maxX ? 1 : -1;
                move.x = dir * ox;
                if (body.velocity.x * dir < 0) body.velocity.x = 0;
            }
            body.transform.position += (Vector3)move;
        }

        /// <summary>Sends the message to each collider's object and, where different, to its body's object.</summary>
        static void Notify((BoxCollider2D, BoxCollider2D) pair, bool trigger, string phase)
        {
            Send(pair.Item1, pair.Item2, trigger, phase);
            Send(pair.Item2, pair.Item1, trigger, phase);
        }

        static void Send(BoxCollider2D self, BoxCollider2D other, bool trigger, string phase)
        {
            if (self.destroyed) return;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            object arg = trigger ? (object)other : new Collision2D { gameObject = other.gameObject };
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            var body = BodyOf(self.gameObject);
            if (body != null && body.gameObject != self.gameObject)
                body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
