using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
    public static GameObject ServiceCounter() { return null; }

    public static List<CustomerPrefab> Customers() { return new List<CustomerPrefab>(); }
}
