using UnityEngine;

/// <summary>
/// One lane of passers-by in OutsideCustomerQueue. A struct, so an empty lane has a null
/// customerObject and the queue copies it out and writes it back.
/// </summary>
public struct OutsideCustomer
{
    public GameObject customerObject;
    public bool isCustomerMovingLeft;
    public float moveSpeed;
}
