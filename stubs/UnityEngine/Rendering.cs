// Stand-in for Unity's Camera, Renderer, SpriteRenderer, Sprite, Texture, Texture2D, Shader,
// Material and Animator (this project's engine stand-in; see README). Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Orthographic view math centred on the camera's position (rotation ignored).
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        [SerializeField] bool m_Orthographic = true;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_FieldOfView = 60f;

        // The first active, enabled camera tagged "MainCamera".
        public static Camera main => all.Find(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));

        public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
        public float aspect => (float)Screen.width / Screen.height;

        // Viewport (0..1) to world and back; z passes through.
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            // Uses the orthographic formula even when orthographic is false; Unity projects a
            // perspective camera through its field of view.
            return new Vector3(c.x + (v.x - 0.5f) * 2f * m_OrthographicSize * aspect, c.y + (v.y - 0.5f) * 2f * m_OrthographicSize, c.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / (2f * m_OrthographicSize * aspect) + 0.5f, (w.y - c.y) / (2f * m_OrthographicSize) + 0.5f, w.z - c.z);
        }

        internal override void OnAttach() => all.Add(this);
        internal override void OnDetach() => all.Remove(this);
    }

    public class Renderer : Component
    {
        [SerializeField] int m_SortingOrder;

        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Texture : Object
    {
        [SerializeField] protected int m_Width;
        [SerializeField] protected int m_Height;

        public int width => m_Width;
        public int height => m_Height;
    }

    public class Texture2D : Texture
    {
        Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        // Takes the size from a PNG header; false for anything else.
        public bool LoadImage(byte[] data)
        {
            byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            // Only a PNG header is read and no pixels are kept; JPEG data, which Unity's LoadImage
            // also accepts, gives false here.
            if (data == null || data.Length < 24 || !new ReadOnlySpan<byte>(data, 0, 8).SequenceEqual(png))
            {
                return false;
            }
            m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    // A placeholder: Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), pivot), then name it.
    public class Sprite : Object
    {
        [SerializeField] Texture2D m_Texture;
        [SerializeField] Rect m_Rect;

        Sprite()
        {
        }

        public Texture2D texture => m_Texture;
        public Rect rect => m_Rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is dropped; Unity's Sprite keeps it as Sprite.pivot.
            return new Sprite { m_Texture = texture, m_Rect = rect, name = texture != null ? texture.name : "" };
        }
    }

    public class Shader : Object
    {
        Shader()
        {
        }

        // Any name gives a shader of that name.
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        Material()
        {
        }

        /// <summary>
        /// The shader is not kept, unlike Unity, where Material.shader returns it.
        /// </summary>
        public Material(Shader shader)
        {
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
    }

    // Records the bools set; nothing plays.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Empty: nothing changes, where Unity's Animator would switch to the named state.
        /// </summary>
        public void Play(string stateName)
        {
        }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }
}
