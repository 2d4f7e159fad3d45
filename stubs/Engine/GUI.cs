// Stand-in for the engine's immediate-mode GUI and GUI textures (UnityEngine): nothing is drawn;
// every text is recorded for the host, and the host's taps and typed text reach the buttons,
// scrollbars and text fields that the scripts draw in the next OnGUI pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight }

    public class GUIStyleState
    {
        public Color textColor = Color.white;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
        public Font font;
        public TextAnchor alignment;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            normal.textColor = other.normal.textColor;
            hover.textColor = other.hover.textColor;
            font = other.font;
            alignment = other.alignment;
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle horizontalScrollbar = new GUIStyle();
    }

    public class GUIContent
    {
        public string text;
        public Texture image;
        public string tooltip;
        public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin = new GUISkin();
        static Vector2 offset;
        static readonly Stack<Vector2> offsets = new Stack<Vector2>();

        internal static void BeginPass()
        {
            matrix = Matrix4x4.identity;
            offset = Vector2.zero;
            offsets.Clear();
        }
        static Rect on_screen(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);

        public static void Box(Rect position, string text) => EngineHost.Record(text, on_screen(position), false);
        public static void Box(Rect position, string text, GUIStyle style) => Box(position, text);
        public static void DrawTexture(Rect position, Texture image) { }

        /// <summary>True for the first button drawn under the host's pending tap.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect r = on_screen(position);
            EngineHost.Record(text, r, true);
            return EngineHost.TakeTap(r) != null;
        }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) => Button(position, content.text, style);

        /// <summary>The host's typed text goes into the next text field drawn, up to its maximum length.</summary>
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            if (EngineHost.typed != null)
            {
                text += EngineHost.typed;
                if (text.Length > maxLength) text = text.Substring(0, maxLength);
                EngineHost.typed = null;
            }
            EngineHost.Record(text, on_screen(position), false);
            return text;
        }

        /// <summary>A tap sets the value at that point; the value stays between leftValue and rightValue less size.</summary>
        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue, GUIStyle style)
        {
            Rect r = on_screen(position);
            Vector2? tap = EngineHost.TakeTap(r);
            if (tap != null) value = leftValue + (tap.Value.x - r.x) / r.width * (rightValue - leftValue);
            return Mathf.Clamp(value, leftValue, rightValue - size);
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            BeginGroup(new Rect(position.x - viewRect.x - scrollPosition.x, position.y - viewRect.y - scrollPosition.y, 0f, 0f));
            return scrollPosition;
        }
        public static void EndScrollView() => EndGroup();
        public static void BeginGroup(Rect position)
        {
            offsets.Push(offset);
            offset = offset + new Vector2(position.x, position.y);
        }
        public static void EndGroup() => offset = offsets.Count > 0 ? offsets.Pop() : Vector2.zero;
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.matrix = Matrix4x4.Rotation(angle, pivotPoint) * GUI.matrix;
    }

    /// <summary>A touch button on the screen, placed by its transform: x and y as fractions of the screen, the
    /// scale's x and y as fractions of its width and height, plus the pixel inset.</summary>
    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        public Texture texture;

        public Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = s.x * Screen.width, h = s.y * Screen.height;
            return new Rect(p.x * Screen.width - w / 2f + pixelInset.x, p.y * Screen.height - h / 2f + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
        }
        public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
    }
}
