// The typed commands: each line does one thing to the running game (a touch, a key, some frames)
// and returns what it did; `show` prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using LeoLuz.PlugAndPlayJoystick;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Turns one text line at a time into simulated input on the running game and returns a text
    /// report. The only state kept between lines is Quit and urlsSeen.
    /// </summary>
    public class CommandInterpreter
    {
        /// <summary>
        /// Returned together with any unknown command word.
        /// </summary>
        public const string Help = "commands: show | click <path> | type <path> <text> | drag <x> <y> <seconds> | press <path> | release <path> | key <KeyCode> | wait <seconds> | quit";

        /// <summary>
        /// The invariant culture makes numbers parse and print with a dot whatever the machine's
        /// locale, so "0.5" always means one half.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public bool Quit { get; private set; }

        /// <summary>
        /// Index of the first entry in EngineHost.OpenedUrls not yet reported. Each opened URL is
        /// therefore printed once, after the command during which it appeared.
        /// </summary>
        int urlsSeen;

        // Runs one command line and returns its report (empty for a blank line).
        public string Execute(string line)
        {
            // A null line is treated as empty. The split makes at most two parts, so in "type
            // Canvas/Input hello world" the argument stays "Canvas/Input hello world" for Type to
            // split again.
            string[] w = (line ?? "").Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
            {
                return "";
            }
            string arg = w.Length > 1 ? w[1].Trim() : "";
            string result;
            try
            {
                // Any exception, such as a bad number or a null reference, becomes an "error:
                // Type: message" report instead of ending the session.
                result = Run(w[0], arg);
            }
            catch (Exception e)
            {
                result = "error: " + e.GetType().Name + ": " + e.Message;
            }
            StringBuilder sb = new StringBuilder(result);
            // Runs after errors too, so URLs opened before a failure are still reported.
            for (; urlsSeen < EngineHost.OpenedUrls.Count; urlsSeen++)
            {
                sb.Append("\nopened url " + EngineHost.OpenedUrls[urlsSeen]);
            }
            // Checking !Quit makes "the app quit" appear only once, even though QuitRequested
            // stays set.
            if (EngineHost.QuitRequested && !Quit)
            {
                Quit = true;
                sb.Append("\nthe app quit");
            }
            return sb.ToString();
        }

        string Run(string cmd, string arg)
        {
            switch (cmd)
            {
                case "show":
                    return Show();
                case "click":
                    return Click(arg);
                case "type":
                    return Type(arg);
                case "drag":
                    return Drag(arg);
                case "press":
                    return Press(arg, true);
                case "release":
                    return Press(arg, false);
                case "key":
                    return Key(arg);
                case "wait":
                    // Num throws on text that isn't a number. Execute catches that and reports it
                    // as an error.
                    float s = Num(arg);
                    EngineHost.Run(s);
                    return "waited " + F(s) + " s";
                case "quit":
                    // Only sets the flag and says goodbye; stopping is left to whoever reads Quit.
                    Quit = true;
                    return "bye";
                default:
                    return "unknown command: " + cmd + "\n" + Help;
            }
        }

        static float Num(string s)
        {
            return float.Parse(s, NumberStyles.Float, Inv);
        }

        static string F(float v)
        {
            // Up to two decimals with no trailing zeros: 3 prints "3", 2.5 prints "2.5" and 0.333
            // prints "0.33".
            return v.ToString("0.##", Inv);
        }

        static string P(Vector3 v)
        {
            return "(" + F(v.x) + ", " + F(v.y) + ")";
        }

        // Slash-separated names from a root; an active object wins over an inactive namesake.
        public static GameObject Find(string path)
        {
            // Leading and trailing slashes are dropped, so "/Canvas/StartView/" and
            // "Canvas/StartView" find the same object.
            string[] names = path.Trim('/').Split('/');
            Transform found = null;
            foreach (GameObject go in EngineHost.AllObjects())
            {
                // Among roots with the same name, the first one seen is kept unless a later one is
                // active. An active root beats an inactive one, and among several active roots the
                // last one seen wins.
                if (go.transform.parent == null && go.name == names[0] && (found == null || go.activeSelf))
                {
                    found = go.transform;
                }
            }
            // The loop ends as soon as one name has no matching child, and the method then returns
            // null.
            for (int i = 1; i < names.Length && found != null; i++)
            {
                Transform next = null;
                for (int c = 0; c < found.childCount; c++)
                {
                    Transform ch = found.GetChild(c);
                    // The same rule applies at each level. It tests activeSelf, not
                    // activeInHierarchy, so an object switched on under a hidden parent still
                    // wins.
                    if (ch.name == names[i] && (next == null || ch.gameObject.activeSelf))
                    {
                        next = ch;
                    }
                }
                found = next;
            }
            return found == null ? null : found.gameObject;
        }

        /// <summary>
        /// Builds the slash path that Find takes, such as "Canvas/StartView/StartBtn", by prefixing
        /// parent names up to the root.
        /// </summary>
        public static string PathOf(Transform t)
        {
            string p = t.name;
            for (Transform up = t.parent; up != null; up = up.parent)
            {
                p = up.name + "/" + p;
            }
            return p;
        }

        // The object, or why it can't be touched.
        static GameObject Target(string path, out string why)
        {
            GameObject go = Find(path);
            // Two failure reasons: no object at that path, or PointerInput.Reachable refuses it.
            // The caller gets null plus the reason text.
            why = go == null ? "no such object: " + path
                : !PointerInput.Reachable(go) ? "not reachable (inactive or hidden): " + path : null;
            return why == null ? go : null;
        }

        string Click(string path)
        {
            string why;
            GameObject go = Target(path, out why);
            if (go == null)
            {
                return why;
            }
            Button b = go.GetComponent<Button>();
            // A button that can't be interacted with is reported without sending a click or
            // running a frame.
            if (b != null && !b.IsInteractable())
            {
                return "not interactable: " + path;
            }
            // One frame is stepped whether or not the click reached something, so its handlers'
            // effects appear in the next screen dump.
            bool clicked = PointerInput.Click(go);
            EngineHost.Step(1);
            return (clicked ? "clicked " : "nothing to click at ") + path;
        }

        string Type(string arg)
        {
            // Splits into at most two parts, so the text may contain spaces. With no text, the
            // field is set to empty.
            string[] w = arg.Split(new[] { ' ' }, 2);
            string why;
            GameObject go = Target(w[0], out why);
            if (go == null)
            {
                return why;
            }
            InputField input = go.GetComponent<InputField>();
            if (input == null)
            {
                return "not an input field: " + w[0];
            }
            // The text is assigned whole rather than typed key by key. Then one frame runs.
            input.text = w.Length > 1 ? w[1] : "";
            EngineHost.Step(1);
            return "typed \"" + input.text + "\" into " + w[0];
        }

        // A second finger: pointer down or up sent straight to the object's handlers (a lift
        // reaches an object that was hidden meanwhile).
        string Press(string path, bool down)
        {
            string why = null;
            // Pressing needs a reachable object. Releasing only needs the object to exist, so a
            // lift still reaches a target that was hidden after the press.
            GameObject go = down ? Target(path, out why) : Find(path);
            if (go == null)
            {
                return down ? why : "no such object: " + path;
            }
            // A fresh event carrying only default values, such as a zero position.
            PointerEventData d = new PointerEventData();
            bool sent = down ? Send<IPointerDownHandler>(go, h => h.OnPointerDown(d)) : Send<IPointerUpHandler>(go, h => h.OnPointerUp(d));
            EngineHost.Step(1);
            return !sent ? "no pointer handler at " + path : (down ? "pressed " : "released ") + path;
        }

        static bool Send<T>(GameObject go, Action<T> call) where T : class
        {
            // Walks from the object up through its parents and stops at the first level that has
            // an enabled handler, which then receives the call. Returns false if no level has one.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                bool any = false;
                foreach (MonoBehaviour m in t.GetComponents<MonoBehaviour>())
                {
                    T h = m as T;
                    // isActiveAndEnabled skips disabled components and components on inactive
                    // objects. A handler found only on those doesn't stop the climb.
                    if (h != null && m.isActiveAndEnabled)
                    {
                        call(h);
                        any = true;
                    }
                }
                if (any)
                {
                    return true;
                }
            }
            return false;
        }

        // The stick: a touch on the knob dragged by (x, y) pixels and held while frames run; the
        // JoyStick ScrollRect gets the same drag.
        string Drag(string arg)
        {
            // Empty entries are dropped, so extra spaces between the three numbers are fine.
            string[] w = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length != 3)
            {
                return "usage: drag <x> <y> <seconds>";
            }
            Vector2 to = new Vector2(Num(w[0]), Num(w[1]));
            float seconds = Num(w[2]);
            AnalogicKnob knob = Object.FindObjectOfType<AnalogicKnob>();
            JoyStick stick = Object.FindObjectOfType<JoyStick>();
            // The knob gets a pointer down at screen position (0, 0). onKnob is true only if
            // PointerInput.Down reports that it landed.
            bool onKnob = knob != null && PointerInput.Down(knob.gameObject, Vector2.zero);
            PointerEventData d = null;
            // The stick needs to be reachable. It gets a begin-drag at the origin, then a single
            // drag whose delta and position are both the target offset.
            if (stick != null && PointerInput.Reachable(stick.gameObject))
            {
                d = new PointerEventData { position = Vector2.zero, pressPosition = Vector2.zero };
                stick.OnBeginDrag(d);
                d.delta = to;
                d.position = to;
                stick.OnDrag(d);
            }
            // When neither the knob nor the stick received the touch, no frames run.
            if (!onKnob && d == null)
            {
                return "no joystick to drag";
            }
            // frames = round(seconds / FrameTime), with a minimum of one. For example, 1 s at a
            // frame time of 1/60 gives 60 frames, and 0 s still gives one frame.
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / EngineHost.FrameTime));
            for (int i = 0; i < frames; i++)
            {
                // The finger stays put: the stick keeps sending its direction.
                if (onKnob)
                {
                    PointerInput.Move(to);
                }
                if (d != null)
                {
                    // Later frames send a zero delta with the position still at the target, which
                    // means a finger held in place.
                    d.delta = Vector2.zero;
                    stick.OnDrag(d);
                }
                EngineHost.Step(1);
            }
            // The drag is ended before the finger is lifted, and one more frame runs after both.
            if (d != null)
            {
                stick.OnEndDrag(d);
            }
            if (onKnob)
            {
                PointerInput.Up(to);
            }
            EngineHost.Step(1);
            // " (knob hidden)" marks the case where only the ScrollRect stick took the drag.
            return "dragged the stick by " + P(to) + " for " + F(seconds) + " s" + (onKnob ? "" : " (knob hidden)");
        }

        string Key(string arg)
        {
            KeyCode k;
            // Matching ignores case, so "space" and "Space" both work. Enum.TryParse also accepts
            // a number as the raw value.
            if (!Enum.TryParse(arg, true, out k))
            {
                return "no such key: " + arg;
            }
            // Down and up fall in separate frames, so code checking key-down in one frame and
            // key-up in the next sees both.
            EngineHost.KeyDown(k);
            EngineHost.Step(1);
            EngineHost.KeyUp(k);
            EngineHost.Step(1);
            return "pressed key " + k;
        }

        // The screen: active UI under the Canvas, the camera, the player, the fish, chests, toasts.
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            // Unscaled time keeps moving while timeScale is 0, so the clock still advances in a
            // paused game.
            sb.Append("time " + F(Time.unscaledTime) + " s, timeScale " + F(Time.timeScale) + "\n");
            // GameObject.Find returns active objects only, so a hidden Canvas gives no UI lines.
            GameObject canvas = GameObject.Find("Canvas");
            List<string> toasts = new List<string>();
            if (canvas != null)
            {
                Walk(canvas.transform, sb, toasts);
            }
            Camera cam = Camera.main;
            if (cam != null)
            {
                sb.Append("camera " + P(cam.transform.position) + " size " + F(cam.orthographicSize) + "\n");
            }
            FishMoveController p = FishMoveController.Instance;
            // The player is reported only while active in the hierarchy.
            if (p != null && p.gameObject.activeInHierarchy)
            {
                sb.Append("player " + P(p.transform.position) + " length " + F(p.Length) + " hp " + F(p.Hp) + "/" + F(p.MaxHp)
                    + " shield " + F(p.Shield) + " stage " + GameManager.Instance.curStage + "\n");
            }
            foreach (Fish f in Object.FindObjectsOfType<Fish>())
            {
                // The player is listed separately above. Fish whose Eat flag is set are left out.
                if (!(f is FishMoveController) && !f.Eat)
                {
                    sb.Append("fish " + f.fishType + " " + P(f.transform.position) + " length " + F(f.Length) + "\n");
                }
            }
            foreach (Propopen c in Object.FindObjectsOfType<Propopen>())
            {
                sb.Append("chest " + P(c.transform.position) + "\n");
            }
            // Toast texts are collected during the walk and printed last.
            foreach (string t in toasts)
            {
                sb.Append("toast \"" + t + "\"\n");
            }
            // Removes the newline after the last line.
            return sb.ToString().TrimEnd('\n');
        }

        // One line per active object (none below a hidden CanvasGroup); a run of equal lines,
        // such as flying coins, is shown once with its count.
        static void Walk(Transform t, StringBuilder sb, List<string> toasts)
        {
            List<string> lines = new List<string>();
            Lines(t, lines, toasts);
            // Only neighbouring equal lines merge. For example, A, B, B, B, C prints "A", "B x3",
            // "C", while B, A, B stays as three lines.
            for (int i = 0; i < lines.Count; i++)
            {
                int n = 1;
                while (i + n < lines.Count && lines[i + n] == lines[i])
                {
                    n++;
                }
                sb.Append(lines[i] + (n > 1 ? " x" + n : "") + "\n");
                // Skips past the rest of the run just printed.
                i += n - 1;
            }
        }

        static void Lines(Transform t, List<string> lines, List<string> toasts)
        {
            // Checked at each level on the way down, so nothing beneath an inactive object is ever
            // listed.
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            CanvasGroup g = t.GetComponent<CanvasGroup>();
            // A CanvasGroup that doesn't block raycasts counts as hidden, and its whole subtree is
            // skipped even though it is active.
            if (g != null && !g.blocksRaycasts)
            {
                return;
            }
            // Under a HintMgr, each Text found by GetComponentsInChildren becomes a toast entry.
            // None of them is listed as a normal line.
            if (t.GetComponent<HintMgr>() != null)
            {
                foreach (Text x in t.GetComponentsInChildren<Text>())
                {
                    toasts.Add(x.text);
                }
                return;
            }
            // Every line starts with the full path, so two lines can only merge when objects share
            // a path and a state.
            StringBuilder sb = new StringBuilder(PathOf(t));
            Text text = t.GetComponent<Text>();
            if (text != null)
            {
                sb.Append(" \"" + text.text + "\"");
            }
            Button b = t.GetComponent<Button>();
            Transform label = null;
            if (b != null)
            {
                sb.Append(b.IsInteractable() ? " [button]" : " [button off]");
                // The button's label is shown on its line.
                label = t.Find("Text");
                // The label is printed only if it is active and has a Text. Either way it is
                // skipped in the recursion below, so it never gets a line of its own.
                if (label != null && label.gameObject.activeSelf && label.GetComponent<Text>() != null)
                {
                    sb.Append(" \"" + label.GetComponent<Text>().text + "\"");
                }
            }
            Slider s = t.GetComponent<Slider>();
            if (s != null)
            {
                sb.Append(" slider=" + F(s.value));
            }
            InputField input = t.GetComponent<InputField>();
            if (input != null)
            {
                sb.Append(" input=\"" + input.text + "\"");
            }
            Image img = t.GetComponent<Image>();
            // Only partial fills are printed. A full image adds nothing.
            if (img != null && img.fillAmount < 1f)
            {
                sb.Append(" fill=" + F(img.fillAmount));
            }
            lines.Add(sb.ToString());
            for (int i = 0; i < t.childCount; i++)
            {
                // label is null for objects without a button, so then every child is visited.
                if (t.GetChild(i) != label)
                {
                    Lines(t.GetChild(i), lines, toasts);
                }
            }
        }
    }
}
