// Stands in for an animation clip with an event on its last frame: once the clip plays (when the
// object is enabled, or when the Animator's bool whenBool turns on) it sends the event's message
// to its object after the clip's length.
using UnityEngine;

namespace Example
{
    public class ClipEvent : MonoBehaviour
    {
        public float length = 1f;
        public string message;
        public string whenBool;

        float left = -1f;

        void OnEnable()
        {
            left = string.IsNullOrEmpty(whenBool) ? length : -1f;
        }

        void Update()
        {
            if (left < 0f)
            {
                Animator a = GetComponent<Animator>();
                if (!string.IsNullOrEmpty(whenBool) && a != null && a.GetBool(whenBool))
                {
                    left = length;
                    whenBool = null;
                }
                return;
            }
            left -= Time.deltaTime;
            if (left <= 0f)
            {
                left = -1f;
                SendMessage(message);
            }
        }
    }
}
