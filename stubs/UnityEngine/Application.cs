// Stand-in for UnityEngine (the game engine), not the engine itself: Application (paths, editor and play flags, loading priority) and ThreadPriority.
using System;
using System.IO;

namespace UnityEngine
{
    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public static class Application
    {
        /// <summary>False: the game runs as a player build.</summary>
        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        /// <summary>The StreamingAssets folder beside the built program.</summary>
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        /// <summary>GAME_PERSISTENT_DATA_PATH if set, else a folder under the user's local application data. Created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RestaurantGame");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        internal static void Reset()
        {
            backgroundLoadingPriority = ThreadPriority.BelowNormal;
        }
    }
}
