// Plain stand-in for the Unity engine: Time (only what the game calls).
namespace UnityEngine
{
    /// <summary>Each Host.RunFrame is a 0.02 s step scaled by timeScale; timeScale 0 pauses.</summary>
    public static class Time
    {
        internal const float Step = 0.02f;
        static float scale = 1f;
        internal static double exactTime;

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        /// <summary>Scaled length of the current frame: 0.02 * timeScale, fixed when the frame starts.</summary>
        public static float deltaTime { get; internal set; } = Step;

        /// <summary>Scaled seconds since the start.</summary>
        public static float time { get { return (float)exactTime; } }

        public static float fixedDeltaTime { get; set; } = Step;

        internal static void Reset()
        {
            exactTime = 0;
            scale = 1f;
            deltaTime = Step;
            fixedDeltaTime = Step;
        }

        internal static void Advance()
        {
            deltaTime = Step * scale;
            exactTime += deltaTime;
        }
    }
}
