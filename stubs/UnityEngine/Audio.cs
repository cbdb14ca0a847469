// Stand-in for Unity's AudioClip and AudioSource (this project's engine stand-in; see README).
// Nothing is heard: a source counts as playing for its clip's length of unscaled time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] float m_Length;

        AudioClip()
        {
        }

        public float length => m_Length;

        // A silent placeholder of lengthSamples / frequency seconds.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        float started = -1f;   // unscaled time of the last Play; -1 before the first

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }
        public bool isPlaying => started >= 0f && m_Clip != null && (m_Loop || Time.unscaledTime < started + m_Clip.length);

        public void Play() => started = Time.unscaledTime;
    }
}
