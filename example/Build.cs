// Builder helpers: small functions that make objects, UI and placeholder assets as the editor would.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Static factory helpers that create scene objects, UI elements and placeholder assets. The
    /// ones that take a parent attach new objects with SetParent(parent, false).
    /// </summary>
    internal static class B
    {
        // A plain object under parent (a scene root when parent is null).
        public static GameObject Go(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                // Passing false keeps the new object's local values instead of preserving its
                // world pose, so the position written next is measured from the parent.
                go.transform.SetParent(parent, false);
            }
            // Written after parenting, so x and y are offsets from the parent. With no parent they
            // are scene coordinates.
            go.transform.localPosition = new Vector3(x, y, 0);
            // The active flag is applied last, after the name, parent and position are set.
            go.SetActive(active);
            return go;
        }

        // A UI object: a RectTransform of the given size and place.
        public static RectTransform Rt(string name, Transform parent, float w = 100, float h = 100, float x = 0, float y = 0, bool active = true)
        {
            // Creating the object with typeof(RectTransform) makes its transform a RectTransform
            // from the start, which the cast on the next line depends on.
            GameObject go = new GameObject(name, typeof(RectTransform));
            RectTransform rt = (RectTransform)go.transform;
            if (parent != null)
            {
                rt.SetParent(parent, false);
            }
            // A new RectTransform has its anchors together at the parent's centre, so sizeDelta is
            // the real width and height here. The default is a 100 x 100 box centred on the
            // parent.
            rt.sizeDelta = new Vector2(w, h);
            rt.anchoredPosition = new Vector2(x, y);
            go.SetActive(active);
            return rt;
        }

        /// <summary>
        /// Every UI helper goes through here, so each element gets the default 100 x 100 rect at
        /// the parent's centre. Only the active flag is passed on.
        /// </summary>
        public static T Ui<T>(Transform parent, string name, bool active = true) where T : Component
        {
            RectTransform rt = Rt(name, parent, active: active);
            return rt.gameObject.AddComponent<T>();
        }

        public static Text Label(Transform parent, string name, string text = "", bool active = true)
        {
            Text t = Ui<Text>(parent, name, active);
            t.text = text;
            return t;
        }

        // A hidden hint or marker object carrying its own text.
        public static GameObject Hint(Transform parent, string name, string text)
        {
            // The label is created inactive, so its text exists but stays hidden until something
            // calls SetActive(true) on it.
            return Label(parent, name, text, false).gameObject;
        }

        public static Image Img(Transform parent, string name, bool active = true, float fill = 1f)
        {
            Image i = Ui<Image>(parent, name, active);
            // All images share the one lazily built Blank sprite rather than getting a texture
            // each.
            i.sprite = Blank;
            // Any value below 1 shows up in the screen dump as fill=, so a fill of 0 is visible
            // there.
            i.fillAmount = fill;
            return i;
        }

        // A button with an optional label child (first child) and an optional Inspector-wired call.
        public static Button Btn(Transform parent, string name, string label = null, Object target = null, string method = null, string arg = null, bool active = true)
        {
            Button b = Ui<Button>(parent, name, active);
            // Every button gets a blank Image, so it has its own graphic beside the optional
            // label.
            b.gameObject.AddComponent<Image>().sprite = Blank;
            if (label != null)
            {
                // The label child is named "Text" because the screen dump looks it up by that name
                // and prints it on the button's own line.
                Label(b.transform, "Text", label);
            }
            if (target != null)
            {
                // Wiring is skipped entirely when target is null, so method and arg are ignored
                // then. Otherwise method is a name called on target, with arg as its optional
                // string argument.
                b.onClick.AddPersistentListener(target, method, arg);
            }
            return b;
        }

        public static Slider Bar(Transform parent, string name, float value = 1f)
        {
            Slider s = Ui<Slider>(parent, name);
            s.value = value;
            return s;
        }

        // An EventTrigger entry wired to a call, as the Inspector's Event Trigger list does.
        public static void On(EventTrigger trigger, EventTriggerType type, Object target, string method)
        {
            // An existing entry for the same event type is reused, so several calls for one type
            // add listeners to a single entry instead of making duplicate entries.
            EventTrigger.Entry entry = trigger.triggers.Find(e => e.eventID == type);
            if (entry == null)
            {
                entry = new EventTrigger.Entry { eventID = type };
                trigger.triggers.Add(entry);
            }
            entry.callback.AddPersistentListener(target, method);
        }

        public static void Wire(UnityEventBase e, Object target, string method, string arg = null)
        {
            // Stacks further calls on an event that already has one. Listeners are added in call
            // order, as the tab buttons in the skin shop use to show one part and then hide the
            // other.
            e.AddPersistentListener(target, method, arg);
        }

        // Blank placeholder art and sound.
        static Sprite blank;

        public static Sprite Blank
        {
            get
            {
                // Unity's == treats a destroyed object as null, so a destroyed blank sprite is
                // rebuilt on the next read.
                if (blank == null)
                {
                    blank = Sprite("Blank");
                }
                return blank;
            }
        }

        public static Sprite Sprite(string name)
        {
            // Each call makes a new 4 x 4 texture. The sprite covers all of it with its pivot at
            // the centre.
            Texture2D tex = new Texture2D(4, 4);
            tex.name = name;
            Sprite s = UnityEngine.Sprite.Create(tex, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }

        public static AudioClip Clip(string name, float seconds = 0.5f)
        {
            // The sample count is 44100 × seconds, truncated: 0.5 s gives 22050 samples and 2 s
            // gives 88200. The clip is mono and not streamed.
            return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
        }

        public static T[] Array<T>(int n, System.Func<int, T> make)
        {
            T[] a = new T[n];
            // make receives the index, so callers can build numbered items such as "Level1" to
            // "Level20" from i.
            for (int i = 0; i < n; i++)
            {
                a[i] = make(i);
            }
            return a;
        }
    }
}
