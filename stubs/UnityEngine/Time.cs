// Stand-in for UnityEngine (the game engine), not the engine itself: Time, advanced by EngineLoop.Step.
namespace UnityEngine
{
    /// <summary>Frame timing (the run is simulated).</summary>
    public static class Time
    {
        internal static double timeDouble;

        public static float deltaTime { get; private set; }

        public static float smoothDeltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float time
        {
            get { return (float)timeDouble; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; private set; }

        internal static void BeginFrame(float unscaledDelta)
        {
            frameCount++;
            unscaledDeltaTime = unscaledDelta;
            deltaTime = unscaledDelta;
            smoothDeltaTime = deltaTime;
            timeDouble += deltaTime;
        }

        // Inside FixedUpdate the engine reports the fixed step as deltaTime.
        internal static float SwapDeltaTime(float value)
        {
            float old = deltaTime;
            deltaTime = value;
            return old;
        }

        internal static void Reset()
        {
            timeDouble = 0;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            deltaTime = 0f;
            smoothDeltaTime = 0f;
            unscaledDeltaTime = 0f;
        }
    }
}
