// Stand-in for Unity's UnityEngine (the engine is not rebuilt): Time, advanced by Engine.Step (simulated frames, not the wall clock).
namespace UnityEngine
{
    public static class Time
    {
        internal static double scaledTime;
        internal static double unscaledTimeD;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1f;
        public static float time { get { return (float)scaledTime; } }
        public static float realtimeSinceStartup { get { return (float)unscaledTimeD; } }
        public static int frameCount { get; internal set; }
    }
}
