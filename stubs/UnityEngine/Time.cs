// Stand-in for the engine (UnityEngine): Time. Game time advances only with EngineLoop.Tick(), by whole
// frames, so runs repeat exactly; realtimeSinceStartup is the same clock without timeScale.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_Time;
        private static float s_UnscaledTime;
        private static float s_DeltaTime;
        private static float s_UnscaledDeltaTime;
        private static float s_TimeScale = 1f;
        private static int s_FrameCount;

        public static float time
        {
            get { return s_Time; }
        }

        public static float deltaTime
        {
            get { return s_DeltaTime; }
        }

        public static float unscaledTime
        {
            get { return s_UnscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDeltaTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return s_UnscaledTime; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }

        internal static void Advance(float seconds)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = seconds;
            s_UnscaledTime += seconds;
            // Unity clamps deltaTime by maximumDeltaTime, but this stub does not: a 2 s step at
            // timeScale 0.5 gives deltaTime 1.
            s_DeltaTime = seconds * s_TimeScale;
            s_Time += s_DeltaTime;
        }
    }
}
