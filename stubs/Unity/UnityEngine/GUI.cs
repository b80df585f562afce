// Stand-in for the Unity engine: the immediate-mode GUI (GUI.Label draws nothing; GUIStyle keeps its settings).
namespace UnityEngine
{
    public enum FontStyle { Normal }

    public sealed class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public sealed class GUIStyle
    {
        public int fontSize { get; set; }

        public FontStyle fontStyle { get; set; }

        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; }

        public Texture2D background { get; set; }
    }
}
