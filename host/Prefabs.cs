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

    /// <summary>
    /// A BurgerPattySpawn dispenser: a trigger keeping a queue of items, the first at its spawn point
    /// and the rest behind it, spacing apart, each charged through its cost popup when taken.
    /// </summary>
    static BurgerPattySpawn Dispenser(GameObject parent, string name, GameObject item, BurgerIngredientTypes type, float spacing, GameObject costDisplay)
    {
        GameObject dispenser = Wire.Child(parent, name, typeof(BoxCollider), typeof(BurgerPattySpawn));
        dispenser.tag = "SpawnPoint";
        dispenser.GetComponent<BoxCollider>().isTrigger = true;
        BurgerPattySpawn spawn = dispenser.GetComponent<BurgerPattySpawn>();
        List<Transform> backPoints = new List<Transform>();
        for (int i = 0; i < 5; i++)
        {
            backPoints.Add(Wire.Child(dispenser, "Back Spawn Point " + i).transform);
            backPoints[i].localPosition = new Vector3(0f, 0f, -spacing * (i + 1));
        }
        Wire.Set(spawn, "spawnCount", 5u);
        Wire.Set(spawn, "burgerPattyPrefab", item);
        Wire.Set(spawn, "initialSpawnPoint", Wire.Child(dispenser, "Spawn Point").transform);
        Wire.Set(spawn, "backSpawnPoints", backPoints);
        Wire.Set(spawn, "mySpawnType", type);
        Wire.Set(spawn, "spawnDelay", 0.5f);
        Wire.Set(spawn, "myCostUI", CostUI(dispenser, costDisplay));
        return spawn;
    }

    /// <summary>
    /// What food the player makes and serves carries: the floor's five-second rule, and the despawn,
    /// launch and throw reports under its type, with the pull report for an item taken from a spawn point.
    /// </summary>
    static void FoodAnalytics(GameObject food, SpawnItemType type, bool pulled)
    {
        food.AddComponent<FiveSecondRule>();
        Wire.Set(food.AddComponent<DespawnedFoodItemAnalytics>(), "myType", type);
        Wire.Set(food.AddComponent<RocketedFoodItemAnalytics>(), "myType", type);
        Wire.Set(food.AddComponent<DistanceThrownAnalytics>(), "myType", type);
        if (pulled)
        {
            Wire.Set(food.AddComponent<PulledFoodItemAnalytics>(), "myType", type);
        }
    }

    static SpawnCostUI CostUI(GameObject parent, GameObject costDisplay)
    {
        SpawnCostUI costUI = Wire.Child(parent, "Cost UI", typeof(SpawnCostUI)).GetComponent<SpawnCostUI>();
        Wire.Set(costUI, "costDisplayPrefab", costDisplay);
        return costUI;
    }
}
