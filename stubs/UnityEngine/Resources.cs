// Stand-in for UnityEngine (the game engine), not the engine itself: Resources, serving what the host or a test registered.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The asset registered under path, or null (as for a missing asset).</summary>
        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        /// <summary>Stand-in only: makes asset loadable under path (a prefab from EngineLoop.CreatePrefab, a clip, a material ...).</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }

        internal static void Clear()
        {
            assets.Clear();
        }
    }
}
