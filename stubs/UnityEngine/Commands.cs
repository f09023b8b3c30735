// Stand-in for the Unity 4 engine (UnityEngine): the host's commands (frames, wait, click, rclick,
// hover, clickat, rclickat, key, type, slide, pick, guitype, guiclick, show, scene, quit). Not part of
// Unity's API.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class Commands
    {
        /// <summary>
        /// Unity has no such class; each line here is one host instruction, and the input commands
        /// step frames themselves through Player.RunFrames instead of waiting for Unity's own loop,
        /// so a click or key returns only after its press frame and release frame have run. Blank
        /// and '#' lines do nothing, and a failure comes back as text ending in a newline.
        /// </summary>
        internal static string Execute(string line)
        {
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return string.Empty;
            }
            string[] words = line.Split(new char[] { ' ' }, 2);
            string command = words[0];
            string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (command)
            {
                case "frames":
                    Player.RunFrames(int.Parse(rest, CultureInfo.InvariantCulture));
                    return string.Empty;
                case "wait":
                    float seconds = float.Parse(rest, CultureInfo.InvariantCulture);
                    // Seconds become whole frames rounded up, so any positive wait shorter than
                    // one frame still runs one frame.
                    Player.RunFrames(Mathf.CeilToInt(seconds / Time.FrameLength));
                    return string.Empty;
                case "click":
                    return Click(rest, 0);
                case "rclick":
                    return Click(rest, 1);
                case "hover":
                    return Hover(rest);
                case "clickat":
                    return ClickAt(rest, 0);
                case "rclickat":
                    return ClickAt(rest, 1);
                case "key":
                    return Key(rest);
                case "type":
                    return Type(rest);
                case "slide":
                    return Slide(rest);
                case "pick":
                    return Pick(rest);
                case "guitype":
                    string[] field = rest.Split(new char[] { ' ' }, 2);
                    GUI.TypeInto(int.Parse(field[0], CultureInfo.InvariantCulture), field.Length > 1 ? field[1] : string.Empty);
                    Player.RunFrames(1);
                    return string.Empty;
                case "guiclick":
                    GUI.Press(rest);
                    Player.RunFrames(1);
                    return string.Empty;
                case "show":
                    return Show(rest);
                case "scene":
                    return Application.loadedLevelName + "\n";
                case "quit":
                    Player.RequestQuit();
                    return string.Empty;
                default:
                    return "unknown command: " + command + "\n";
            }
        }

        private static GameObject Target(string path, out string error)
        {
            GameObject go = Player.FindPath(path);
            error = go == null ? "no object at " + path + "\n" : string.Empty;
            return go;
        }

        /// <summary>
        /// "click PATH", or with keys held through the click: "click LeftShift+PATH".
        /// </summary>
        private static string Click(string path, int button)
        {
            List<KeyCode> held = HeldKeys(ref path);
            string error;
            GameObject go = Target(path, out error);
            if (go == null)
            {
                return error;
            }
            Input.PointAt(go);
            ClickHolding(held, button);
            return string.Empty;
        }

        private static string Hover(string path)
        {
            string error;
            GameObject go = Target(path, out error);
            if (go == null)
            {
                return error;
            }
            Input.PointAt(go);
            Player.RunFrames(1);
            return string.Empty;
        }

        private static string ClickAt(string rest, int button)
        {
            List<KeyCode> held = HeldKeys(ref rest);
            string[] xy = rest.Split(' ');
            Input.PointAt(new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0.0f));
            ClickHolding(held, button);
            return string.Empty;
        }

        /// <summary>
        /// Takes the key names before a '+' off the front of a click's argument.
        /// </summary>
        private static List<KeyCode> HeldKeys(ref string rest)
        {
            List<KeyCode> held = new List<KeyCode>();
            KeyCode code;
            int plus;
            // Only a leading run of key names is taken: 'LeftShift+LeftControl+Panel/Ok' holds
            // both keys and leaves 'Panel/Ok' as the path, and the loop stops at the first text
            // before a '+' that is not a KeyCode, so that text stays part of the path.
            while ((plus = rest.IndexOf('+')) > 0 && Enum.TryParse<KeyCode>(rest.Substring(0, plus), true, out code))
            {
                held.Add(code);
                rest = rest.Substring(plus + 1);
            }
            return held;
        }

        /// <summary>
        /// The held keys stay down while the mouse button goes down and up.
        /// </summary>
        private static void ClickHolding(List<KeyCode> held, int button)
        {
            foreach (KeyCode code in held)
            {
                Input.PressKey(code);
            }
            PressAndRelease(new KeyCode[] { KeyCode.Mouse0 + button });
            foreach (KeyCode code in held)
            {
                Input.ReleaseKey(code);
            }
        }

        /// <summary>
        /// "key Escape", or a chord such as "key LeftShift+F6".
        /// </summary>
        private static string Key(string rest)
        {
            List<KeyCode> keys = new List<KeyCode>();
            foreach (string name in rest.Split('+'))
            {
                KeyCode code;
                if (!Enum.TryParse<KeyCode>(name.Trim(), true, out code))
                {
                    return "unknown key: " + name + "\n";
                }
                keys.Add(code);
            }
            PressAndRelease(keys.ToArray());
            return string.Empty;
        }

        /// <summary>
        /// The keys (mouse buttons too) go down together for one frame and up on the next.
        /// </summary>
        private static void PressAndRelease(KeyCode[] keys)
        {
            foreach (KeyCode code in keys)
            {
                Input.PressKey(code);
            }
            Player.RunFrames(1);
            foreach (KeyCode code in keys)
            {
                Input.ReleaseKey(code);
            }
            Player.RunFrames(1);
        }

        /// <summary>
        /// Text into the text input (a component with a string "value") at PATH.
        /// </summary>
        private static string Type(string rest)
        {
            string[] parts = rest.Split(new char[] { ' ' }, 2);
            string error;
            GameObject go = Target(parts[0], out error);
            if (go == null)
            {
                return error;
            }
            string text = parts.Length > 1 ? parts[1] : string.Empty;
            foreach (Component c in go.GetComponents<Component>())
            {
                PropertyInfo value = ValueOf(c, typeof(string));
                // The first component in GetComponents order whose type name contains 'Input' and
                // that has a writable string value is the one set.
                if (c.GetType().Name.Contains("Input") && value != null)
                {
                    return SetValue(go, c, value, text);
                }
            }
            return "no text input at " + parts[0] + "\n";
        }

        /// <summary>
        /// The slider (a component with a float "value" from 0 to 1) at PATH dragged to VALUE; the
        /// slider runs its own change events.
        /// </summary>
        private static string Slide(string rest)
        {
            string[] parts = rest.Split(new char[] { ' ' }, 2);
            string error;
            GameObject go = Target(parts[0], out error);
            if (go == null)
            {
                return error;
            }
            float amount;
            if (parts.Length < 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out amount))
            {
                return "slide needs a value from 0 to 1\n";
            }
            foreach (Component c in go.GetComponents<Component>())
            {
                PropertyInfo value = ValueOf(c, typeof(float));
                // There is no type-name check here: the first component with a writable float
                // value counts as the slider, and the amount is set as given, without clamping to
                // 0..1.
                if (value != null)
                {
                    return SetValue(go, c, value, amount);
                }
            }
            return "no slider at " + parts[0] + "\n";
        }

        /// <summary>
        /// The item ITEM picked from the popup list (a component with a list of string "items" and a
        /// string "value") at PATH; the list runs its own change events.
        /// </summary>
        private static string Pick(string rest)
        {
            string[] parts = rest.Split(new char[] { ' ' }, 2);
            string error;
            GameObject go = Target(parts[0], out error);
            if (go == null)
            {
                return error;
            }
            string item = parts.Length > 1 ? parts[1] : string.Empty;
            foreach (Component c in go.GetComponents<Component>())
            {
                FieldInfo items = c.GetType().GetField("items");
                PropertyInfo value = ValueOf(c, typeof(string));
                if (items != null && items.FieldType == typeof(List<string>) && value != null)
                {
                    if (!((List<string>)items.GetValue(c)).Contains(item))
                    {
                        return "no item " + item + " in " + parts[0] + "\n";
                    }
                    return SetValue(go, c, value, item);
                }
            }
            return "no popup list at " + parts[0] + "\n";
        }

        /// <summary>
        /// The component's writable "value" property of the type, or null.
        /// </summary>
        private static PropertyInfo ValueOf(Component c, System.Type type)
        {
            PropertyInfo value = c.GetType().GetProperty("value");
            return value != null && value.PropertyType == type && value.CanWrite ? value : null;
        }

        /// <summary>
        /// Sets the value as the pointer on the object does, then runs a frame.
        /// </summary>
        private static string SetValue(GameObject go, Component c, PropertyInfo value, object newValue)
        {
            Input.PointAt(go);
            value.SetValue(c, newValue, null);
            Player.RunFrames(1);
            return string.Empty;
        }

        private static readonly string[] ShownMembers = new string[] { "text", "spriteName", "value" };

        /// <summary>
        /// The active hierarchy under PATH (all roots when empty), one line an object with what its
        /// components show, then the IMGUI controls of the last pass.
        /// </summary>
        private static string Show(string path)
        {
            StringBuilder sb = new StringBuilder();
            if (path.Length > 0)
            {
                string error;
                GameObject go = Target(path, out error);
                if (go == null)
                {
                    return error;
                }
                ShowObject(go, 0, sb);
            }
            else
            {
                foreach (GameObject root in Player.Roots())
                {
                    ShowObject(root, 0, sb);
                }
            }
            List<string> controls = GUI.LastPass();
            if (controls.Count > 0)
            {
                sb.Append("IMGUI:\n");
                foreach (string control in controls)
                {
                    sb.Append("  ").Append(control).Append('\n');
                }
            }
            return sb.ToString();
        }

        private static void ShowObject(GameObject go, int depth, StringBuilder sb)
        {
            // A skipped object takes its whole subtree with it, since its children are reached
            // only from here.
            if (go.destroyed || !go.activeInHierarchy || (go.hideFlags & HideFlags.HideInHierarchy) != 0)
            {
                return;
            }
            sb.Append(new string(' ', depth * 2)).Append(go.name);
            foreach (Component c in go.components)
            {
                if (c.destroyed || c is Transform)
                {
                    continue;
                }
                Behaviour b = c as Behaviour;
                List<string> shown = new List<string>();
                foreach (string member in ShownMembers)
                {
                    string value = ReadMember(c, member);
                    if (value != null)
                    {
                        shown.Add(member + "=" + value);
                    }
                }
                // A component shows only when it has a shown member or is a disabled Behaviour, so
                // the others add nothing to the line.
                if (shown.Count > 0 || (b != null && !b.enabled))
                {
                    sb.Append(" [").Append(c.GetType().Name);
                    if (b != null && !b.enabled)
                    {
                        sb.Append(" disabled");
                    }
                    foreach (string s in shown)
                    {
                        sb.Append(' ').Append(s);
                    }
                    sb.Append(']');
                }
            }
            sb.Append('\n');
            foreach (Transform child in go.transform.children.ToArray())
            {
                ShowObject(child.gameObject, depth + 1, sb);
            }
        }

        private static string ReadMember(Component c, string member)
        {
            object value = null;
            PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
            FieldInfo f = c.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.CanRead && p.GetIndexParameters().Length == 0)
            {
                value = p.GetValue(c, null);
            }
            else if (f != null)
            {
                value = f.GetValue(c);
            }
            else
            {
                return null;
            }
            if (value == null)
            {
                return null;
            }
            if (value is string)
            {
                return "\"" + ((string)value).Replace("\n", "\\n") + "\"";
            }
            if (value is bool || value is float || value is int || value is Enum)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return null;
        }
    }
}
