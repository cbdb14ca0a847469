// Stand-in for Unity UI's Slider and InputField (this project's engine stand-in; see README).
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] protected float m_Value;

        // Kept between 0 and 1.
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] protected string m_Text = "";

        // The host types by setting this.
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
