using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's prefabs and the parts of its scenes that each area brings, built as blank
/// placeholders carrying the game's components (the art is missing). One file per area.
/// </summary>
public static partial class Prefabs
{
    /// <summary>Assets that the game loads by path through Resources.</summary>
    public static void RegisterResources()
    {
        BurgerResources();
        PlayerResources();
        MenuResources();
    }

    /// <summary>A prefab made of a root and its parts, in no scene until instantiated.</summary>
    public static GameObject Make(string name, System.Action<GameObject> build)
    {
        return EngineLoop.CreatePrefab(name, build);
    }
}
