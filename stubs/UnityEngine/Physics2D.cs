// Stand-in for Unity's 2D physics (this project's engine stand-in; see README), kept plain:
// bodies move by velocity and gravity, colliders are axis-aligned boxes (rotation ignored), and
// overlapping pairs get OnTriggerXxx2D (either is a trigger) or OnCollisionXxx2D (a body on at
// least one side) on every MonoBehaviour of both objects. The one response: a dynamic body's solid
// collider is pushed out of a solid collider that has no body (a wall); no mass, bounce or friction.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        static Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)> contacts = new Dictionary<(int, int), (Collider2D, Collider2D, bool)>();

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        // What a body keeps inside a wall after the push, so that it stays in contact.
        const float Skin = 1e-4f;

        // One fixed step: move the bodies, push them out of walls, then send the contact messages.
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in bodies.ToArray())
            {
                if (!rb.destroyed && rb.gameObject.activeInHierarchy)
                {
                    rb.Move(dt);
                }
            }
            List<Collider2D> live = colliders.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
            live.ForEach(c => c.box = c.bounds);
            List<Collider2D> walls = live.FindAll(w => !w.isTrigger && w.attachedRigidbody == null);
            foreach (Collider2D c in live)
            {
                Rigidbody2D rb = c.isTrigger ? null : c.attachedRigidbody;
                if (rb != null && !rb.isKinematic)
                {
                    walls.ForEach(w => PushOut(rb, c, w));
                }
            }
            live.Sort((p, q) => p.box.min.x.CompareTo(q.box.min.x));
            var now = new Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)>();
            for (int i = 0; i < live.Count; i++)
            {
                Collider2D a = live[i];
                // Sweep along x.
                for (int j = i + 1; j < live.Count && live[j].box.min.x <= a.box.max.x; j++)
                {
                    Collider2D b = live[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (b.gameObject != a.gameObject && b.box.min.y <= a.box.max.y && b.box.max.y >= a.box.min.y
                        && (trigger || a.attachedRigidbody != null || b.attachedRigidbody != null))
                    {
                        Collider2D lo = a.GetInstanceID() < b.GetInstanceID() ? a : b, hi = ReferenceEquals(lo, a) ? b : a;
                        now[(lo.GetInstanceID(), hi.GetInstanceID())] = (lo, hi, trigger);
                    }
                }
            }
            var before = contacts;
            contacts = now;
            foreach (var pair in now)
            {
                Send(pair.Value, before.ContainsKey(pair.Key) ? 1 : 0);
            }
            foreach (var pair in before)
            {
                if (!now.ContainsKey(pair.Key))
                {
                    Send(pair.Value, 2);
                }
            }
        }

        // Along the axis of the smaller overlap; the body stops on that axis.
        static void PushOut(Rigidbody2D rb, Collider2D c, Collider2D wall)
        {
            Bounds a = c.box, b = wall.box;
            float dx = Mathf.Min(a.max.x, b.max.x) - Mathf.Max(a.min.x, b.min.x);
            float dy = Mathf.Min(a.max.y, b.max.y) - Mathf.Max(a.min.y, b.min.y);
            if (dx <= 0f || dy <= 0f)
            {
                return;
            }
            Vector2 v = rb.velocity;
            Vector3 push = Vector3.zero;
            if (dx < dy)
            {
                push.x = Mathf.Max(0f, dx - Skin) * (a.center.x < b.center.x ? -1f : 1f);
                v.x = 0f;
            }
            else
            {
                push.y = Mathf.Max(0f, dy - Skin) * (a.center.y < b.center.y ? -1f : 1f);
                v.y = 0f;
            }
            rb.velocity = v;
            rb.transform.position += push;
            c.box = c.bounds;
        }

        // phase: 0 Enter, 1 Stay, 2 Exit. A destroyed collider ends its contacts silently.
        static void Send((Collider2D a, Collider2D b, bool trigger) c, int phase)
        {
            Deliver(c.a, c.b, c.trigger, phase);
            Deliver(c.b, c.a, c.trigger, phase);
        }

        static void Deliver(Collider2D self, Collider2D other, bool trigger, int phase)
        {
            if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            object arg = trigger ? (object)other : new Collision2D { collider = other };
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    Engine.Send((MonoBehaviour)c, (trigger ? Engine.TriggerEnter : Engine.CollisionEnter) + phase, arg);
                }
            }
        }

        internal static void Reset() => contacts.Clear();
    }

    public class Rigidbody2D : Component
    {
        [SerializeField] Vector2 m_Velocity;
        [SerializeField] float m_AngularVelocity;
        [SerializeField] float m_GravityScale = 1f;
        [SerializeField] bool m_IsKinematic;

        public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
        public float angularVelocity { get => m_AngularVelocity; set => m_AngularVelocity = value; }
        public float gravityScale { get => m_GravityScale; set => m_GravityScale = value; }
        // Kinematic: no gravity, still moved by its velocity.
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }

        // Gravity, then the velocity moves the transform (no turning).
        internal void Move(float dt)
        {
            if (!m_IsKinematic)
            {
                m_Velocity += Physics2D.gravity * m_GravityScale * dt;
            }
            transform.position += (Vector3)(m_Velocity * dt);
        }

        internal override void OnAttach() => Physics2D.bodies.Add(this);
        internal override void OnDetach() => Physics2D.bodies.Remove(this);
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        [SerializeField] Vector2 m_Offset;
        internal Bounds box;

        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }

        // The body on this object or a parent.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        // The world box: offset and size scaled by the object's scale, rotation ignored.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, p = transform.position;
                Vector2 size = Size(new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)));
                return new Bounds(new Vector3(p.x + m_Offset.x * s.x, p.y + m_Offset.y * s.y, p.z), new Vector3(size.x, size.y, 0f));
            }
        }

        internal virtual Vector2 Size(Vector2 scale) => Vector2.zero;
        internal override void OnAttach() => Physics2D.colliders.Add(this);
        internal override void OnDetach() => Physics2D.colliders.Remove(this);
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;

        public Vector2 size { get => m_Size; set => m_Size = value; }
        internal override Vector2 Size(Vector2 scale) => new Vector2(m_Size.x * scale.x, m_Size.y * scale.y);
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;

        public float radius { get => m_Radius; set => m_Radius = value; }
        internal override Vector2 Size(Vector2 scale) => Vector2.one * 2f * m_Radius * Mathf.Max(scale.x, scale.y);
    }

    // What a collision message carries: the other side.
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
}
