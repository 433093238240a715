// Stand-in for Unity's screen, touch input and immediate-mode GUI. Nothing is rendered: GUI keeps
// the list of what a frame drew, and a button is pressed by the frame's click inside its rect.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width, height;
    }

    public enum KeyCode
    {
        Escape
    }

    public struct Touch
    {
        /// <summary>In screen pixels, y up from the bottom.</summary>
        public Vector2 position;
    }

    public static class Input
    {
        public static List<KeyCode> keysDown = new List<KeyCode>();
        public static List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public enum ScaleMode
    {
        StretchToFill
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public float fixedWidth, fixedHeight;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
        public GUIStyle horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
    }

    /// <summary>One texture, button or label that a frame drew: the texture's name, the button's
    /// normal background or the label's text.</summary>
    public record Drawn(string kind, string what, Rect rect)
    {
        public override string ToString() => $"{kind} {what} {rect}";
    }

    public static class GUI
    {
        public static GUISkin skin;
        /// <summary>The frame's click, in GUI pixels, y down from the top.</summary>
        public static Vector2? click;
        public static List<Drawn> drawn = new List<Drawn>();

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add(new Drawn("texture", image?.name, position));
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            DrawTexture(position, image);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add(new Drawn("button", style.normal.background?.name, position));
            return click.HasValue && position.Contains(click.Value);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            drawn.Add(new Drawn("label", text, position));
        }
    }
}
