// Stand-in for the Unity 4 engine (UnityEngine): immediate-mode GUI. Each OnGUI pass records the
// controls drawn (kind, text, enabled); a button the host pressed returns true in the next pass
// when it is drawn enabled, and a text field the host typed into returns that text.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The look of a control: the stand-in keeps no style.
    /// </summary>
    [System.Serializable]
    public class GUIStyle
    {
    }

    /// <summary>
    /// A layout option: ignored.
    /// </summary>
    public sealed class GUILayoutOption
    {
    }

    /// <summary>
    /// Immediate-mode controls at given rectangles.
    /// </summary>
    public static class GUI
    {
        private static bool _enabled = true;
        private static Color _color = Color.white;
        private static List<string> _pass = new List<string>();
        private static List<string> _lastPass = new List<string>();
        private static string _pressed;
        private static readonly Dictionary<int, string> _typed = new Dictionary<int, string>();
        private static int _fieldIndex;

        internal static void Reset()
        {
            _enabled = true;
            _color = Color.white;
            _pass = new List<string>();
            _lastPass = new List<string>();
            _pressed = null;
            _typed.Clear();
        }

        internal static void Press(string text)
        {
            _pressed = text;
        }

        internal static void TypeInto(int field, string text)
        {
            _typed[field] = text;
        }

        internal static void BeginPass()
        {
            _pass = new List<string>();
            _fieldIndex = 0;
            _enabled = true;
        }

        internal static void EndPass()
        {
            _lastPass = _pass;
            _pressed = null;
            _typed.Clear();
        }

        internal static List<string> LastPass()
        {
            return _lastPass;
        }

        private static void Record(string kind, string text)
        {
            _pass.Add(kind + " \"" + (text == null ? string.Empty : text.Replace("\n", "\\n")) + "\"" + (_enabled ? string.Empty : " disabled"));
        }

        /// <summary>
        /// The host's lines are trimmed, so a button's text matches without its outer spaces.
        /// </summary>
        internal static bool DoButton(string text)
        {
            Record("Button", text);
            if (_enabled && _pressed != null && text != null && _pressed == text.Trim())
            {
                _pressed = null;
                return true;
            }
            return false;
        }

        internal static string DoTextField(string text)
        {
            int index = _fieldIndex++;
            string typed;
            if (_enabled && _typed.TryGetValue(index, out typed))
            {
                text = typed;
            }
            Record("TextField#" + index, text);
            return text;
        }

        public static bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public static Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public static void Label(Rect position, string text)
        {
            Record("Label", text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("Label", text);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return DoButton(text);
        }

        /// <summary>
        /// A button showing a texture is pressed by the texture's name.
        /// </summary>
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return DoButton(image == null ? string.Empty : image.name);
        }

        public static string TextField(Rect position, string text, GUIStyle style)
        {
            return DoTextField(text);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            Record("Texture", image == null ? string.Empty : image.name);
        }

        public static void BeginGroup(Rect position)
        {
        }

        public static void EndGroup()
        {
        }
    }

    /// <summary>
    /// Immediate-mode controls laid out one after another.
    /// </summary>
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.DoButton(text);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Label(new Rect(), text);
        }

        public static void Space(float pixels)
        {
        }
    }
}
