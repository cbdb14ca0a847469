// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger (this project's engine stand-in; see README).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity's EventTriggerType also has enter, exit, click, drag, drop, scroll, select and more,
    /// and its EventTrigger handles all of them; only these two exist here.
    /// </summary>
    public enum EventTriggerType
    {
        PointerDown,
        PointerUp
    }

    // Raises the entries whose eventID matches the pointer event it receives.
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Raise(EventTriggerType id, BaseEventData eventData)
        {
            if (triggers == null)
            {
                return;
            }
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry != null && entry.eventID == id && entry.callback != null)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            Raise(EventTriggerType.PointerDown, eventData);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            Raise(EventTriggerType.PointerUp, eventData);
        }
    }
}
