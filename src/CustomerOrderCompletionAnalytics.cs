using UnityEngine;

// records the outcome of a customer's order for analytics
public class CustomerOrderCompletionAnalytics : MonoBehaviour
{
    // user told us we're done, so tally it up!
    public void CompleteOrder(CustomerTypes newcustomer, CustomerHappiness newhappiness)
    {
        // The component removes itself after reporting, so a second call after that reports
        // nothing.
        DataAnalyticsManager.CustomerOrderCompletion(newcustomer, newhappiness);

        // self-destruct when we're done
        Destroy(this, 0.125f);
    }
}
