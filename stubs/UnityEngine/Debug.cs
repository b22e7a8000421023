// Stand-in for UnityEngine (the game engine), not the engine itself: Debug logging, printed to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Whether this is a development build (the game logs more). False unless the host or a test sets it; Reset sets it false.</summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + Text(message));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
