using UnityEngine;

public static partial class Prefabs
{
    /// <summary>What the game level scene holds beside its controller, clock, queue and stations.</summary>
    public static void GameLevel() { }
}
