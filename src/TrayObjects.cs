using UnityEngine;

/// <summary>
/// Inspector entry of TrayTrigger: the local scale an order item gets when placed on a tray.
/// </summary>
[System.Serializable]
public class TrayObjects
{
    public OrderType orderType;
    public Vector3 scale;
}
