// Stand-in of the Unity engine's immediate-mode GUI (not the engine): a text field takes what the host typed;
// labels and buttons are recorded in Host.Drawn, and a button is pressed when the host clicks its line.
using System;

namespace UnityEngine
{
    public enum TextAnchor { MiddleCenter }
    public class GUIStyleState { public Texture2D background; }
    public class GUIStyle { public Font font; public TextAnchor alignment; public GUIStyleState normal = new GUIStyleState(); }
    public class GUISkin { public Font font; }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        // The text with what the host typed this frame ('\b' erases a character), cut to maxLength.
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            foreach (char c in Host.typed)
                text = c == '\b' ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + c;
            Host.typed = "";
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void Label(string text) { Host.Drawn.Add(text); }

        public static bool Button(string text)
        {
            Host.Drawn.Add(text);
            return Host.Drawn.Count - 1 == Host.clicked;
        }
    }
}
