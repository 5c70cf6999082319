// Plain stand-in for the Unity engine: Debug (only what the game calls).
using System;

namespace UnityEngine
{
    /// <summary>Writes messages to standard output.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        /// <summary>Does nothing: there is no scene view.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }
    }
}
