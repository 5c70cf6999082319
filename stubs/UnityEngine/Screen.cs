// Plain stand-in for the Unity engine: Screen (only what the game calls).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }
}
