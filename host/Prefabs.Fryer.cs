using UnityEngine;

public static partial class Prefabs
{
    public static GameObject FryStation() { return null; }
}
