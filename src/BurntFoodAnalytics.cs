/*
 * Sends one burn event to the analytics manager per burn, choosing patty or fry batch by the
 * serialized item type; other types send nothing.
 */
using UnityEngine;

public class BurntFoodAnalytics : MonoBehaviour
{
    #region Analytics Hooks
    [SerializeField] SpawnItemType myType = SpawnItemType.NONE;

    bool isBurnt = false;
    public void BurntCookingFood()
    {
        // Latch so repeated burn calls send a single event until ResetBurntTracker clears it.
        if (!isBurnt)
        {
            isBurnt = true;
            if (myType == SpawnItemType.BURGER_PATTY)
            {
                DataAnalyticsManager.BurntBurgerPatty();
            }
            else if(myType == SpawnItemType.UNCOOKED_FRIES)
            {
                DataAnalyticsManager.BurntFryBatch();
            }
        }
    }
    public void ResetBurntTracker()
    {
        isBurnt = false;
    }
    #endregion
}
