// Stand-in for Unity UI's Slider and InputField (this project's engine stand-in; see README).
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] protected float m_MinValue = 0f;
        [SerializeField] protected float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;

        public float minValue
        {
            get { return m_MinValue; }
            set { m_MinValue = value; this.value = m_Value; }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; this.value = m_Value; }
        }

        // Kept between minValue and maxValue.
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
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
