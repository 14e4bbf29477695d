// Stand-in for the Unity engine's immediate-mode GUI (not Unity's code): draws nothing, records
// each OnGUI pass so the host can print the screen, and answers the host's clicks, slider value
// and toolbar picks in the next pass.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GUIStyle
    {
        public string name = "";
        public static GUIStyle none => new GUIStyle { name = "none" };
        /// <summary>
        /// Makes a new style that carries only the name, where Unity looks the name up in the
        /// current skin.
        /// </summary>
        public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
    }

    public sealed class GUILayoutOption
    {
        internal bool isWidth;
        internal float value;
    }

    public sealed class GUIControl
    {
        public string kind, text, style;
        public float width, height;
        public int number;
        public override string ToString() =>
            (number > 0 ? "[" + number + "] " : "    ") + kind + " \"" + text + "\"" + (style != "" ? " (" + style + ")" : "") +
            (width > 0 || height > 0 ? " " + width + "x" + height : "");
    }

    public static class GUI
    {
        public static int depth;
        /// <summary>
        /// Only stored. Nothing is drawn, so unlike Unity's GUI.matrix it scales nothing.
        /// </summary>
        public static Matrix4x4 matrix = Matrix4x4.identity;
        static List<GUIControl> pass = new List<GUIControl>();
        internal static List<GUIControl> screen = new List<GUIControl>();
        internal static int pendingClick;
        internal static float? pendingSlider;
        static int buttons;

        internal static void BeginFrame() { pass = new List<GUIControl>(); buttons = 0; }
        internal static void EndFrame()
        {
            screen = pass;
            pendingClick = 0;
            pendingSlider = null;
        }
        internal static void Reset() { screen = new List<GUIControl>(); pendingClick = 0; pendingSlider = null; matrix = Matrix4x4.identity; }

        internal static GUIControl Record(string kind, string text, GUIStyle style, GUILayoutOption[] options, bool clickable)
        {
            var c = new GUIControl { kind = kind, text = text ?? "", style = style?.name ?? "" };
            foreach (GUILayoutOption o in options) { if (o.isWidth) c.width = o.value; else c.height = o.value; }
            if (clickable) c.number = ++buttons;
            pass.Add(c);
            return c;
        }
        internal static bool Clicked(GUIControl c) => c.number == pendingClick;

        /// <summary>
        /// Draws nothing and ignores texCoords. It only records the size of the position as a
        /// control.
        /// </summary>
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) =>
            Record("tiled", image?.name, null, new[] { GUILayout.Width(position.width), GUILayout.Height(position.height) }, false);
    }

    public static class GUILayout
    {
        static readonly GUILayoutOption[] None = new GUILayoutOption[0];
        public static GUILayoutOption Width(float w) => new GUILayoutOption { isWidth = true, value = w };
        public static GUILayoutOption Height(float h) => new GUILayoutOption { value = h };

        /// <summary>
        /// These layout calls are empty. No area, group or spacing is kept, and unmatched Begin and
        /// End calls go unnoticed, where Unity reports them as errors.
        /// </summary>
        public static void BeginArea(Rect area) { }
        public static void BeginArea(Rect area, string text, GUIStyle style) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Record("label", text, style, options, false);
        public static void Box(string text, params GUILayoutOption[] options) => Box(text, null, options);
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Record("box", text, style, options, false);
        public static void Box(Texture image, params GUILayoutOption[] options) => Box(image, null, options);
        public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options) => GUI.Record("box", image?.name, style, options, false);
        public static bool Button(string text, params GUILayoutOption[] options) => Button(text, null, options);
        /// <summary>
        /// Gives true only when the host's pending click names this button's number, not on a mouse
        /// release over the button as in Unity.
        /// </summary>
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Clicked(GUI.Record("button", text, style, options, true));
        public static bool Button(Texture image, params GUILayoutOption[] options) => Button(image, null, options);
        public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) => GUI.Clicked(GUI.Record("button", image?.name, style, options, true));

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            if (GUI.pendingSlider.HasValue) value = Mathf.Clamp01((GUI.pendingSlider.Value - leftValue) / (rightValue - leftValue)) * (rightValue - leftValue) + leftValue;
            GUI.Record("slider", value.ToString("0.##"), null, options, false);
            return value;
        }

        public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] options)
        {
            var items = texts.Select(t => GUI.Record("toolbar", t, style, None, true)).ToList();
            int clicked = items.FindIndex(GUI.Clicked);
            if (clicked >= 0) selected = clicked;
            if (selected >= 0 && selected < items.Count) items[selected].kind = "toolbar*";
            return selected;
        }
    }
}
