using UnityEngine;

/// <summary>
/// Inspector entry of Tray: the preview mesh drawn for a missing order item.
/// </summary>
[System.Serializable]
public class TrayMeshes
{
    public OrderType orderType;
    public Mesh mesh;
}
