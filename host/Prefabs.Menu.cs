using UnityEngine;

public static partial class Prefabs
{
    /// <summary>What the startup scene holds beside the game manager and the title.</summary>
    public static void Startup() { }

    /// <summary>What the main menu scene holds beside its scene controller.</summary>
    public static void MainMenu() { }

    public static GameObject OptionsCounter() { return null; }
}
