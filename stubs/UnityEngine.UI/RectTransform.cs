// Stand-in for Unity's UnityEngine.RectTransform (this project's engine stand-in; see README).
// Plain: anchors and pivot sit at the centre, so anchoredPosition is localPosition's x and y.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get
            {
                Vector3 p = localPosition;
                return new Vector2(p.x, p.y);
            }
            set
            {
                localPosition = new Vector3(value.x, value.y, localPosition.z);
            }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        // The rectangle in local space, centred on the pivot.
        public Rect rect
        {
            get { return new Rect(-m_SizeDelta.x / 2f, -m_SizeDelta.y / 2f, m_SizeDelta.x, m_SizeDelta.y); }
        }
    }
}
