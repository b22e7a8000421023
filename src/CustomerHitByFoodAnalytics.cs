using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reports each food object only the first time it hits this customer.
/// </summary>
public class CustomerHitByFoodAnalytics : MonoBehaviour
{
    // building out multiple times is a waste, one colission trigger is only needed
    private List<GameObject> foodItemThatHaveHit = new List<GameObject>();

    /// <summary>
    /// The type is looked up lazily on the first hit, because CustomerOrder may set it only after
    /// Awake.
    /// </summary>
    private CustomerTypes myType = CustomerTypes.NONE;

    private void Awake()
    {
        // boiler plate code to prevent null references
        foodItemThatHaveHit = new List<GameObject>();
        myType = CustomerTypes.NONE;
    }

    // copy non-essential code, we're going to live with 2 seperate signals for analytics and gameplay due to performance
    private void OnCollisionEnter(Collision collision)
    {
        // boiler plate
        if (foodItemThatHaveHit != null)
        {
            // ignore duplicates since we don't need to test this twice on the same id
            if (!foodItemThatHaveHit.Contains(collision.gameObject))
            {
                // grab the food type then inform the tracker how many times we've hit this food off 1.
                DespawnedFoodItemAnalytics tempscript = collision.gameObject.GetComponent<DespawnedFoodItemAnalytics>();
                if (tempscript)
                {
                    // If the lookup still gives NONE, it is tried again on the next hit.
                    if (myType == CustomerTypes.NONE)
                    {
                        CustomerOrder tempconsumerscript = GetComponent<CustomerOrder>();
                        if (tempconsumerscript)
                        {
                            myType = tempconsumerscript.GetMyCustomerType();
                        }
                    }
                    DataAnalyticsManager.CustomerHitWithFoodItem(myType, tempscript.GetMyFoodType());
                    // Objects are kept in the list once recorded; destroyed ones stay in it as
                    // null entries.
                    foodItemThatHaveHit.Add(collision.gameObject);
                }
            }
        }
    }
}
