// Stand-in for Unity's Transform and Space (this project's engine stand-in; see README).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    // Local position, rotation and scale; world values are composed through the parents.
    // A subclass (RectTransform) keeps its own state in [SerializeField] fields.
    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        protected Transform()
        {
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        // The parents' scales multiplied (rotation ignored).
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition), m_LocalScale);
        }

        internal static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        /// <summary>
        /// Setting parent keeps the world pose, as Unity does. For a RectTransform, Unity also logs
        /// a warning that suggests SetParent with worldPositionStays false; this stub logs nothing.
        /// </summary>
        public Transform parent { get => m_Parent; set => SetParent(value, true); }

        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => m_Children.Count;
        /// <summary>
        /// An index out of range throws the List indexer's ArgumentOutOfRangeException here, while
        /// Unity throws a UnityException saying the transform child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) => m_Children[index];

        // A direct child by name, or a path of names ("A/B").
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t?.m_Children.Find(c => c.name == part);
            }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        // May activate or deactivate the object (Awake/OnEnable or OnDisable).
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent))
            {
                return;
            }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = gameObject.activeInHierarchy;
            Siblings.Remove(this);
            m_Parent = p;
            Siblings.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                m_LocalScale = p == null ? ws : Divide(ws, p.lossyScale);
            }
            Engine.ActivityChanged(gameObject, was);
        }

        // The list holding this transform: the parent's children or the scene roots.
        List<Transform> Siblings => m_Parent != null ? m_Parent.m_Children : Engine.roots;

        public void SetAsLastSibling()
        {
            if (Siblings.Remove(this))
            {
                Siblings.Add(this);
            }
        }
    }
}
