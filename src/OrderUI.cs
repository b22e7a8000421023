using UnityEngine;

/// <summary>
/// Inspector entry of CustomerUI: the bubble prefab shown for an order.
/// </summary>
[System.Serializable]
public class OrderUI
{
    public OrderType orderNumber;
    public GameObject prefab;
}
