using UnityEngine;

public static partial class Prefabs
{
    public static GameObject DrinkStation() { return null; }
}
