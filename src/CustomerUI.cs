using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one spinning order bubble per customer, built from a lookup that all instances share.
/// </summary>
public class CustomerUI : MonoBehaviour
{
    [SerializeField]
    private float orderRotateSpeed; // how fast the UI spins [min 0, max 10]
    [SerializeField]
    private List<OrderUI> orders; // holder for all possible orders
    /// <summary>
    /// Static, so it outlives this component: the first instance fills it and later ones only add
    /// order types it lacks.
    /// </summary>
    static Dictionary<OrderType, GameObject> allOrdersUI;

    // build the shared order lookup
    void Awake()
    {
        // build out the dictionary if it's not done yet
        if (allOrdersUI == null)
        {
            // Built only once; after that each Awake just adds keys from its own list.
            allOrdersUI = new Dictionary<OrderType, GameObject>();
        }
        FillDictionary();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // if we have something in our UI
        if (transform.childCount > 0)
        {
            // adjust the spin based off the delta time
            transform.GetChild(0).transform.Rotate(0.0f, Time.smoothDeltaTime * orderRotateSpeed, 0.0f);
        }
    }

    // change the order type in the UI
    public void SetOrder(OrderType neworder)
    {
        // Here's a little magic to cut down on load-times
        // First, check the order is at least relevent, since we're using an int, no need to shove a random as a parameter
        if ((int)neworder > -1)
        {
            // What this is doing is checking if the dictionary is filled for the key that matches off this value
            // Keys are useful as we can use any value as the key as long as it's unique
            // This allows us to grab the value with the key (which is an *instant* delay free grab)
            // Otherwise, we would have to seach through the dictionary (O(n) time) to find our value by testing the value based off the key itself
            if (allOrdersUI.ContainsKey(neworder))
            {
                // once we have the full object, spit it out in the game and match on our world transformations
                GameObject neworderui = Instantiate(allOrdersUI[neworder]);
                // Parenting after Instantiate keeps the prefab's world rotation and scale; only
                // the position is reset to this object's origin.
                neworderui.transform.parent = transform;
                neworderui.transform.localPosition = Vector3.zero;
            }
        }
    }

    // reset the order back to nothing
    public void ClearOrder()
    {
        // There's just the 1 order being shown, so why not just delete anything we find
        ClearChildren();
    }

    // destroy every child object
    void ClearChildren()
    {
        // Destroy is deferred to the end of the frame, so the child count and indices stay stable
        // during this loop.
        int childcount = transform.childCount;
        for (int i = 0; i < childcount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    // Converts the list by the inspector into an actual dictionary for less computational power used
    void FillDictionary()
    {
        // When an order type appears twice, the first entry wins, whether in this list or in an
        // earlier instance's.
        for (int i = 0; i < orders.Count; i++)
        {
            // Ignore duplicates or bad settings as they won't load
            if (!allOrdersUI.ContainsKey(orders[i].orderNumber))
            {
                allOrdersUI.Add(orders[i].orderNumber, orders[i].prefab);
            }
        }
    }
}
