/*
 * Reports a food item as pulled the first time it leaves a SpawnPoint trigger, then removes this
 * component 0.125 s later.
 */
using UnityEngine;

public class PulledFoodItemAnalytics : MonoBehaviour
{
    [SerializeField] private SpawnItemType myType=SpawnItemType.NONE;

    bool isPulled = false;

    private void OnTriggerExit(Collider other)
    {
        if (!isPulled)
        {
            if (other.CompareTag("SpawnPoint"))
            {
                isPulled = true;
                DataAnalyticsManager.PulledFoodItem(myType);
                Destroy(this, 0.5f / 4.0f);
            }
        }
    }
}
