// Part of a plain stand-in for the Unity engine (assembly UnityEngine): Time, advanced by EngineHost
// one frame at a time, and Screen, sized by the host.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>Follows time (no separate physics step in the stand-in).</summary>
        public static float fixedTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            deltaTime = frameTime * scale;
            time += deltaTime;
            fixedTime = time;
            realtimeSinceStartup += frameTime;
        }

        internal static void Clear() { time = deltaTime = fixedTime = realtimeSinceStartup = 0; frameCount = 0; scale = 1f; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }
}
