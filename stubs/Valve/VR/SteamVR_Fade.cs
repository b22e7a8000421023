// Stand-in for SteamVR's camera fade (a device plug-in), not SteamVR itself: keeps the fade the game asked for; nothing is drawn.
using UnityEngine;

namespace Valve.VR
{
    public static class SteamVR_Fade
    {
        // Stand-in only: the fade in progress, from fromColor to targetColor over duration seconds of game time.
        public static Color fromColor = Color.clear;
        public static Color targetColor = Color.clear;
        public static float duration;
        public static float startTime;

        static SteamVR_Fade()
        {
            EngineLoop.OnReset += () =>
            {
                fromColor = Color.clear;
                targetColor = Color.clear;
                duration = 0f;
                startTime = 0f;
            };
        }

        public static void Start(Color newColor, float duration)
        {
            fromColor = CurrentColor;
            targetColor = newColor;
            SteamVR_Fade.duration = duration;
            startTime = Time.time;
        }

        /// <summary>Stand-in only: the overlay colour now (Color.clear is no fade).</summary>
        public static Color CurrentColor
        {
            get
            {
                float t = duration > 0f ? Mathf.Clamp01((Time.time - startTime) / duration) : 1f;
                return new Color(fromColor.r + (targetColor.r - fromColor.r) * t, fromColor.g + (targetColor.g - fromColor.g) * t,
                    fromColor.b + (targetColor.b - fromColor.b) * t, fromColor.a + (targetColor.a - fromColor.a) * t);
            }
        }
    }
}
