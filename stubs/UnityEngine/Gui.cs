// Stand-in for the Unity engine: immediate-mode GUI. Text fields take the player's typed text in
// the order they are drawn; a label prints once when its text changes; a button fires on the
// player's "click" with its text, or, with no text, with its object's name.
using System;

namespace UnityEngine
{
    [Serializable]
    public class GUIStyle
    {
        public Font font;
    }

    public class GUISkin : Object { }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static string TextField(Rect position, string text) { return Field(text, -1); }
        public static string TextArea(Rect position, string text) { return Field(text, -1); }
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field(text, maxLength); }
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) { return Field(password, maxLength); }
        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { return Field(text, maxLength); }

        static string Field(string text, int maxLength)
        {
            string typed = Engine.TypedText();
            if (typed == null) return text;
            return maxLength > 0 && typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
        }

        public static void Label(Rect position, string text) { Engine.Label(text); }
        public static void Label(Rect position, GUIContent content) { Engine.Label(content.text); }

        public static bool Button(Rect position, string text) { return Engine.GuiButton(text); }
    }
}
