/*
 * Turns an order type the customer received correctly into the matching spawn-item type and
 * reports it through DataAnalyticsManager.CorrectCompletedOrder. CustomerPickup finds this
 * component with GetComponent on its own GameObject. It calls FoodItemServedCorrectly only after a
 * released tray's order equals the customer's order, so this component has to sit beside
 * CustomerPickup to report anything.
 */
using UnityEngine;

//<summary>
//Reports correctly served food items to the analytics manager
//</summary>
public class CustomerItemServedCorrectlyAnalytics : MonoBehaviour
{
    /// <summary>
    /// Sends at most one report per call and returns nothing, so the pickup flow does not depend on
    /// the result.
    /// </summary>
    public void FoodItemServedCorrectly(OrderType newitem)
    {
        // Order types without a case fall through the switch and send no report.
        switch (newitem)
        {
            // Single burgers map one to one; for example, CHEESE_BURGER reports
            // SINGLE_PATTY_CHEESE_BURGER.
            case OrderType.ORIGINAL_BURGER:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.SINGLE_PATTY_BURGER);
                break;
            case OrderType.DOUBLE_BURGER:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.DOUBLE_PATTY_BURGER);
                break;
            case OrderType.CHEESE_BURGER:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.SINGLE_PATTY_CHEESE_BURGER);
                break;
            // Fries map to the filled fry box of the same size; for example, FRIES_MEDIUM reports
            // FILLED_MEDIUM_FRY_BOX.
            case OrderType.FRIES_SMALL:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.FILLED_SMALL_FRY_BOX);
                break;
            case OrderType.FRIES_MEDIUM:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.FILLED_MEDIUM_FRY_BOX);
                break;
            case OrderType.FRIES_LARGE:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.FILLED_LARGE_FRY_BOX);
                break;
            // Drinks map by size, then flavor; for example, MEDIUM_GRAPE reports
            // MEDIUM_DRINK_GRAPE.
            case OrderType.SMALL_COLA:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.SMALL_DRINK_COLA);
                break;
            case OrderType.SMALL_GRAPE:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.SMALL_DRINK_GRAPE);
                break;
            case OrderType.SMALL_ORANGE:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.SMALL_DRINK_ORANE);
                break;
            case OrderType.MEDIUM_COLA:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.MEDIUM_DRINK_COLA);
                break;
            case OrderType.MEDIUM_GRAPE:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.MEDIUM_DRINK_GRAPE);
                break;
            case OrderType.MEDIUM_ORANGE:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.MEDIUM_DRINK_ORANE);
                break;
            case OrderType.LARGE_COLA:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.LARGE_DRINK_COLA);
                break;
            case OrderType.LARGE_GRAPE:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.LARGE_DRINK_GRAPE);
                break;
            case OrderType.LARGE_ORANGE:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.LARGE_DRINK_ORANE);
                break;
            // Each combo size reports a single burger paired with the fry of that size; for
            // example, DYNAMIC_DUO_LARGE reports SINGLE_BURGER_LARGE_FRY.
            case OrderType.DYNAMIC_DUO_SMALL:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.SINGLE_BURGER_SMALL_FRY);
                break;
            case OrderType.DYNAMIC_DUO_MEDIUM:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.SINGLE_BURGER_MEDIUM_FRY);
                break;
            case OrderType.DYNAMIC_DUO_LARGE:
                DataAnalyticsManager.CorrectCompletedOrder(SpawnItemType.SINGLE_BURGER_LARGE_FRY);
                break;
            case OrderType.MEAT_FLUSHER_COLA_SMALL:
                break;
            case OrderType.MEAT_FLUSHER_COLA_MEDIUM:
                break;
            case OrderType.MEAT_FLUSHER_COLA_LARGE:
                break;
            case OrderType.MEAT_FLUSHER_ORANGE_SMALL:
                break;
            case OrderType.MEAT_FLUSHER_ORANGE_MEDIUM:
                break;
            case OrderType.MEAT_FLUSHER_ORANGE_LARGE:
                break;
            case OrderType.MEAT_FLUSHER_GRAPE_SMALL:
                break;
            case OrderType.MEAT_FLUSHER_GRAPE_MEDIUM:
                break;
            case OrderType.MEAT_FLUSHER_GRAPE_LARGE:
                break;
        }
    }
}
