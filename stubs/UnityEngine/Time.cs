// Stand-in for UnityEngine.Time (headless engine stand-in): every clock is stepped by the frame loop at a
// fixed step of game time, never by the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_Delta, s_UnscaledDelta, s_TimeScale = 1f, s_FixedTime, s_Realtime;
        internal static float s_FixedAccumulator;
        internal static bool s_InFixed;

        internal static void Reset()
        {
            s_Time = s_Delta = s_UnscaledDelta = s_FixedTime = s_Realtime = s_FixedAccumulator = 0f;
            s_TimeScale = 1f;
            frameCount = 0;
            s_InFixed = false;
        }

        internal static void BeginFrame(float step)
        {
            frameCount++;
            s_UnscaledDelta = step;
            s_Delta = step * s_TimeScale;
            s_Time += s_Delta;
            s_Realtime += step;
        }

        public static float time { get { return s_InFixed ? s_FixedTime : s_Time; } }
        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_Delta; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
        public static float realtimeSinceStartup { get { return s_Realtime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0 ? 0 : value; }
        }

        internal static void FixedStep() { s_FixedTime += fixedDeltaTime; }
    }
}
