// Stand-in for Steamworks.NET (a platform service), not Steamworks itself: achievements kept in memory, the persona name, and callbacks the host or a test raises.
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private static readonly HashSet<string> achieved = new HashSet<string>();

        static SteamUserStats()
        {
            EngineLoop.OnReset += () => achieved.Clear();
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            achieved.Add(pchName);
            return true;
        }
    }

    public static class SteamFriends
    {
        public static string GetPersonaName()
        {
            return "Player";
        }
    }

    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }

    /// <summary>A registered handler for callbacks of type T; it stays registered until EngineLoop.Reset.</summary>
    public sealed class Callback<T> where T : struct
    {
        public delegate void DispatchDelegate(T param);

        private static readonly List<Callback<T>> registered = new List<Callback<T>>();
        private DispatchDelegate func;

        static Callback()
        {
            EngineLoop.OnReset += () => registered.Clear();
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            Callback<T> callback = new Callback<T>();
            callback.func = func;
            registered.Add(callback);
            return callback;
        }

        /// <summary>Stand-in only: Steam delivers this callback to every registered handler, oldest first.</summary>
        public static void Raise(T value)
        {
            foreach (Callback<T> callback in registered.ToArray())
            {
                callback.func(value);
            }
        }
    }
}
