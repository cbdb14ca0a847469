// Stand-in for the joystick plug-in's AnalogicKnob (this project's joystick stand-in; see README).
// A touch on the knob raises OnTouchBegan; dragging sets the two input axes from the pointer's
// offset from where it went down (divided by Radius, at most length 1) and raises OnTouchMove;
// lifting zeroes the axes and raises OnTouchEnd.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace LeoLuz.PlugAndPlayJoystick
{
    public class AnalogicKnob : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public string HorizontalAxis = "Horizontal";
        public string VerticalAxis = "Vertical";
        public float Radius = 100f;             // pixels of drag for a full axis

        public UnityEvent OnTouchBegan = new UnityEvent();
        public UnityEvent OnTouchMove = new UnityEvent();
        public UnityEvent OnTouchEnd = new UnityEvent();

        public void OnPointerDown(PointerEventData eventData)
        {
            OnTouchBegan.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 offset = eventData.position - eventData.pressPosition;
            Vector2 axis = Radius > 0f ? offset / Radius : Vector2.zero;
            if (axis.magnitude > 1f)
            {
                axis = axis.normalized;
            }
            EngineHost.SetAxis(HorizontalAxis, axis.x);
            EngineHost.SetAxis(VerticalAxis, axis.y);
            OnTouchMove.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            EngineHost.SetAxis(HorizontalAxis, 0f);
            EngineHost.SetAxis(VerticalAxis, 0f);
            OnTouchEnd.Invoke();
        }
    }
}
