// Stand-in for Unity's UnityEngine.Canvas and CanvasGroup (this project's engine stand-in; see README).
namespace UnityEngine
{
    // Marks the root of a UI tree; holds nothing here.
    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        // Off: Selectables below are not interactable.
        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        // Off: touches pass through this group (PointerInput can't reach objects below).
        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }
    }
}
