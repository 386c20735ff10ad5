// Stand-in for the Unity engine: immediate-mode GUI drawn as text on the Frame, with queued clicks.
namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold
    }

    public class Texture2D : Object
    {
        public static Texture2D blackTexture { get; } = new Texture2D();
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public FontStyle fontStyle { get; set; }
        public GUIStyleState focused { get; set; } = new GUIStyleState();

        public GUIStyle()
        {
        }

        /// <summary>
        /// Copies only fontStyle; Unity's copy constructor copies every setting of the other style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            fontStyle = other.fontStyle;
        }
    }

    public class GUISkin
    {
        public GUIStyle box { get; } = new GUIStyle();
        public GUIStyle label { get; } = new GUIStyle();
    }

    public class GUILayoutOption
    {
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin { get; } = new GUISkin();

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Frame.Draw("Window", text);
            func(id);
            return clientRect;
        }

        /// <summary>
        /// An empty body here; in Unity this brings the window with that id to the front.
        /// </summary>
        public static void FocusWindow(int windowID)
        {
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options)
        {
            Label(text, GUI.skin.label, options);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            Frame.Draw(style.fontStyle == FontStyle.Bold ? "Bold" : "Label", text);
        }

        /// <summary>
        /// True once when the host has asked to click a button with this text.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Frame.Draw("Button", text);
            return Frame.TakeClick(text);
        }

        public static GUILayoutOption MaxWidth(float maxWidth) => new GUILayoutOption();

        public static void BeginHorizontal()
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical()
        {
        }

        public static void EndVertical()
        {
        }

        public static void FlexibleSpace()
        {
        }
    }
}
