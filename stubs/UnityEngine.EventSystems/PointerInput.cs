// Host-only pointer driver standing in for Unity's EventSystem and input module: it sends pointer
// down/up/click and drag events to an object's handlers, as a touch on that object would
// (this project's engine stand-in; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public static class PointerInput
    {
        static PointerEventData data;      // the pointer held down, null when none
        static GameObject pressTarget;     // got pointer down (or would get the click)
        static GameObject clickTarget;
        static GameObject dragTarget;
        static bool dragging;

        // A touch reaches an object that is active in the hierarchy and under no CanvasGroup
        // that blocks raycasts off.
        public static bool Reachable(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts)
                {
                    return false;
                }
            }
            return true;
        }

        // Touch down on go at a screen position. False when the object can't be reached.
        public static bool Down(GameObject go, Vector2 position)
        {
            if (data != null)
            {
                Up(data.position);
            }
            if (!Reachable(go))
            {
                return false;
            }
            data = new PointerEventData { position = position, pressPosition = position, delta = Vector2.zero };
            dragging = false;
            clickTarget = FindHandler<IPointerClickHandler>(go);
            dragTarget = FindHandler<IDragHandler>(go);
            pressTarget = FindHandler<IPointerDownHandler>(go);
            if (pressTarget != null)
            {
                Send<IPointerDownHandler>(pressTarget, h => h.OnPointerDown(data));
            }
            else
            {
                pressTarget = clickTarget;
            }
            return true;
        }

        // Moves the held pointer; the first move begins a drag on the pressed object's drag handler.
        public static void Move(Vector2 position)
        {
            if (data == null)
            {
                return;
            }
            data.delta = position - data.position;
            data.position = position;
            if (dragTarget == null)
            {
                return;
            }
            if (!dragging)
            {
                dragging = true;
                Send<IBeginDragHandler>(dragTarget, h => h.OnBeginDrag(data));
            }
            Send<IDragHandler>(dragTarget, h => h.OnDrag(data));
        }

        // Lifts the pointer: ends a drag, sends pointer up, and a click when it was not dragged.
        // True when a click was delivered.
        public static bool Up(Vector2 position)
        {
            if (data == null)
            {
                return false;
            }
            PointerEventData d = data;
            data = null;
            d.delta = position - d.position;
            d.position = position;
            if (dragging && dragTarget != null)
            {
                Send<IEndDragHandler>(dragTarget, h => h.OnEndDrag(d));
            }
            if (pressTarget != null)
            {
                Send<IPointerUpHandler>(pressTarget, h => h.OnPointerUp(d));
            }
            bool clicked = false;
            if (!dragging && clickTarget != null)
            {
                clicked = Send<IPointerClickHandler>(clickTarget, h => h.OnPointerClick(d));
            }
            pressTarget = clickTarget = dragTarget = null;
            dragging = false;
            return clicked;
        }

        // A tap: down then up at the same place. True when a click handler got it.
        public static bool Click(GameObject go)
        {
            Vector2 at = Vector2.zero;
            return Down(go, at) && Up(at);
        }

        // The object itself or the nearest parent with an enabled handler of that kind.
        static GameObject FindHandler<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        static List<T> Handlers<T>(GameObject go) where T : class
        {
            List<T> list = new List<T>();
            if (go == null)
            {
                return list;
            }
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                T h = b as T;
                if (h != null && b != null && b.isActiveAndEnabled)
                {
                    list.Add(h);
                }
            }
            return list;
        }

        static bool Send<T>(GameObject go, Action<T> call) where T : class
        {
            List<T> handlers = Handlers<T>(go);
            foreach (T h in handlers)
            {
                call(h);
            }
            return handlers.Count > 0;
        }
    }
}
