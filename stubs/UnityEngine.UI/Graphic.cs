// Stand-in for Unity UI's Graphic, Text and Image (this project's engine stand-in; see README).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] protected Sprite m_Sprite;
        [SerializeField] protected float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // Sizes the rect to the sprite's pixel size.
        public void SetNativeSize()
        {
            // Unity divides the sprite size by the sprite's pixels per unit relative to the canvas
            // reference; here the raw pixel size is used.
            RectTransform rt = rectTransform;
            if (m_Sprite != null && rt != null)
            {
                rt.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
            }
        }
    }
}
