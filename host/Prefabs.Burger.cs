using UnityEngine;

public static partial class Prefabs
{
    public static GameObject BurgerStation() { return null; }

    public static GameObject BurgerIngredientStation() { return null; }

    static void BurgerResources() { }
}
