// Stand-in for UnityEngine.Time: advances by a fixed step each frame, not by the wall clock, so
// runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 1f / 30f;
        static float timeScaleValue = 1f, levelLoadTime;

        public static float time { get; private set; }
        public static float deltaTime { get { return Step * timeScaleValue; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedDeltaTime { get; set; } = Step;
        public static float fixedTime { get { return time; } }
        /// <summary>
        /// Equals deltaTime here; Unity returns a smoothed average over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static int frameCount { get { return EngineHost.FrameCount; } }
        public static float timeScale { get { return timeScaleValue; } set { timeScaleValue = value < 0f ? 0f : value; } }

        internal static void Advance()
        {
            time += deltaTime;
            unscaledTime += Step;
        }
        internal static void LevelLoaded() { levelLoadTime = time; }
        internal static void Reset() { time = 0f; unscaledTime = 0f; timeScaleValue = 1f; levelLoadTime = 0f; }
    }
}
