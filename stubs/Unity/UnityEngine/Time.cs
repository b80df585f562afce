// Stand-in for the Unity engine: Time, simulated: each EngineLoop frame lasts 1/60 s.
namespace UnityEngine
{
    public class Time
    {
        internal const double Frame = 1.0 / 60;
        internal static double now, real;
        internal static int frameCount;

        public static float deltaTime { get { return (float)(Frame * timeScale); } }

        /// <summary>
        /// Counts 1/60 s per frame here; Unity's follows the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)real; } }

        public static float timeScale { get; set; } = 1;

        internal static void Advance() { frameCount++; now += Frame * timeScale; real += Frame; }

        internal static void Reset() { now = real = 0; frameCount = 0; timeScale = 1; }
    }
}
