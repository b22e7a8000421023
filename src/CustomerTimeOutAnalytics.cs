/*
 * Logs a timed-out customer as both a timeout and an angry completion, then removes this component
 * after 0.125 seconds.
 */
using UnityEngine;

public class CustomerTimeOutAnalytics : MonoBehaviour
{
    public void SignalTimeOut(CustomerTypes newcustomer)
    {
        DataAnalyticsManager.CustomerTimedOut(newcustomer);
        DataAnalyticsManager.CustomerOrderCompletion(newcustomer, CustomerHappiness.ANGRY);
        Destroy(this, 0.125f);
    }
}
