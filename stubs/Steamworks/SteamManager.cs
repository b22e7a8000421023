// Stand-in for the SteamManager script of Steamworks.NET (a platform service), not Steamworks itself: Steam counts as running.
using UnityEngine;

public static class SteamManager
{
    /// <summary>True (Steam is up); a test may set it false, and EngineLoop.Reset sets it true again.</summary>
    public static bool Initialized = true;

    static SteamManager()
    {
        EngineLoop.OnReset += () => Initialized = true;
    }
}
