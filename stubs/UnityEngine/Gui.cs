// Stand-in for the Unity engine: immediate-mode GUI. Text fields take the player's typed text in
// the order they are drawn; a label prints once when its text changes; a button fires on the
// player's "click" with its text, or, with no text, with its object's name.
using System;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    [Serializable]
    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public GUIStyleState focused = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle;
            alignment = other.alignment; wordWrap = other.wordWrap; normal = other.normal;
        }
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(), box = new GUIStyle();
    }

    public class GUIContent
    {
        public string text;
        public Texture image;
        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static int depth;
        public static bool enabled = true;

        public static string TextField(Rect position, string text) { return Field(text, -1); }
        public static string TextField(Rect position, string text, int maxLength) { return Field(text, maxLength); }
        public static string TextField(Rect position, string text, GUIStyle style) { return Field(text, -1); }
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field(text, maxLength); }
        public static string PasswordField(Rect position, string password, char maskChar) { return Field(password, -1); }
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { return Field(password, maxLength); }
        public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { return Field(password, -1); }
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) { return Field(password, maxLength); }
        public static string TextArea(Rect position, string text) { return Field(text, -1); }
        public static string TextArea(Rect position, string text, int maxLength) { return Field(text, maxLength); }
        public static string TextArea(Rect position, string text, GUIStyle style) { return Field(text, -1); }
        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { return Field(text, maxLength); }

        static string Field(string text, int maxLength)
        {
            string typed = Engine.TypedText();
            if (typed == null) return text;
            return maxLength > 0 && typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
        }

        public static void Label(Rect position, string text) { Engine.Label(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Engine.Label(text); }
        public static void Label(Rect position, GUIContent content) { Engine.Label(content.text); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Engine.Label(content.text); }
        public static void Label(Rect position, Texture image) { }
        public static void Box(Rect position, string text) { Engine.Label(text); }
        public static void DrawTexture(Rect position, Texture image) { }

        public static bool Button(Rect position, string text) { return Engine.GuiButton(text); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Engine.GuiButton(text); }
        public static bool Button(Rect position, Texture image) { return Engine.GuiButton(""); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Engine.GuiButton(""); }
        public static bool Button(Rect position, GUIContent content) { return Engine.GuiButton(content.text); }
    }
}
