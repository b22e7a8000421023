using UnityEngine;

/// <summary>
/// Inspector entry of CustomerActiveQueue: the prefab spawned for a customer type.
/// </summary>
[System.Serializable]
public class CustomerPrefab
{
    public CustomerTypes customerID;
    public GameObject prefab;
}
