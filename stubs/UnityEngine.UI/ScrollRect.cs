// Stand-in for Unity UI's ScrollRect (this project's engine stand-in; see README).
// Plain: a drag moves the content by the pointer's delta; no inertia, no elastic bounds.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] protected RectTransform m_Content;
        [SerializeField] protected bool m_Horizontal = true;
        [SerializeField] protected bool m_Vertical = true;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        // 0 when the content's left edge meets the view's left edge, 1 when its right edge meets
        // the view's right edge (the view is this object's own rect).
        public float horizontalNormalizedPosition
        {
            get
            {
                float hidden = HiddenWidth();
                if (m_Content == null || hidden <= 0f)
                {
                    return 0f;
                }
                float contentLeft = m_Content.anchoredPosition.x - m_Content.sizeDelta.x / 2f;
                float viewLeft = -ViewWidth() / 2f;
                return (viewLeft - contentLeft) / hidden;
            }
            set
            {
                float hidden = HiddenWidth();
                if (m_Content == null || hidden <= 0f)
                {
                    return;
                }
                float x = m_Content.sizeDelta.x / 2f - ViewWidth() / 2f - value * hidden;
                SetContentAnchoredPosition(new Vector2(x, m_Content.anchoredPosition.y));
            }
        }

        float ViewWidth()
        {
            RectTransform view = transform as RectTransform;
            return view != null ? view.sizeDelta.x : 0f;
        }

        float HiddenWidth()
        {
            return m_Content == null ? 0f : m_Content.sizeDelta.x - ViewWidth();
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive() || m_Content == null)
            {
                return;
            }
            SetContentAnchoredPosition(m_Content.anchoredPosition + eventData.delta);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }

        // Moves the content, only along the enabled axes.
        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            Vector2 current = m_Content.anchoredPosition;
            if (!m_Horizontal)
            {
                position.x = current.x;
            }
            if (!m_Vertical)
            {
                position.y = current.y;
            }
            m_Content.anchoredPosition = position;
        }
    }
}
