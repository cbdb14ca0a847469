// Stand-in for Unity's UnityEngine.EventSystems BaseEventData and PointerEventData (this project's engine stand-in; see README).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        // Screen positions in pixels.
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
    }
}
