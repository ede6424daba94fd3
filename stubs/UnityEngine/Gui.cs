// Stand-in for the Unity engine's immediate-mode GUI and screen: a Button is pressed when the
// host's tap lies inside its Rect; what OnGUI draws is remembered for the host's `show`.
namespace UnityEngine
{
    public class GUIStyle { }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.Drawn.Add("button " + position);
            return Engine.Tap is (float x, float y) && x >= position.x && x <= position.x + position.width
                && y >= position.y && y <= position.y + position.height;
        }

        public static void Label(Rect position, string text, GUIStyle style) => Engine.Drawn.Add("label " + text + " " + position);
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 480;
    }
}
