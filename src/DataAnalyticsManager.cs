/*
 * Tracks gameplay for one play session and reports it through Unity Analytics. Every public entry
 * point does nothing unless StartGame has set the shared started flag. StartGame resets the
 * session totals and EndGame sends them. Between those calls, StartLevel clears the per-level
 * tables, gameplay calls add to those tables, and LevelQuit, LevelCompleted or LevelFailed send
 * the tables as custom events through UpdatePerLevelItems. A separate set of fastest and slowest
 * order times works outside the started flag. DebugConsole mirrors log lines into an on-screen
 * TextMeshPro field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Holds all its state in static fields, so every caller in the game shares one session and one
/// current level.
/// </summary>
public static class DataAnalyticsManager
{
    #region Private Variables
    /// <summary>
    /// Gate for every counting and reporting method. While it is false, calls return false or do
    /// nothing, so events sent before StartGame or after EndGame are dropped.
    /// </summary>
    private static bool isGameStarted = false;

    #region Session Varables
    /// <summary>
    /// Session totals: set to zero by StartGame, grown by level and order calls, and reported once
    /// by EndGame.
    /// </summary>
    private static int totalLevelsPlayedInSession = 0;
    private static int totalLevelCompletionStarEarnedInSession = 0;

    private static float totalScoreAccumulatedInSession = 0;

    private static int totalGoodOrderCompletedInSession = 0;
    private static int totalPassingOrderCompletedInSession = 0;
    private static int totalFailedOrderInSession = 0;

    /// <summary>
    /// Counts correct orders per item type across the whole session. CorrectCompletedOrder fills it
    /// and EndGame sends one event per key.
    /// </summary>
    private static Dictionary<SpawnItemType, int> totalFoodItemServedCorrectlyInSession = new Dictionary<SpawnItemType, int>();
    #endregion

    #region Level Variables
    /// <summary>
    /// Per-level count tables keyed by item type. A key appears only after its first increment, so
    /// item types never seen in a level send no event for it.
    /// </summary>
    private static Dictionary<SpawnItemType, int> foodItemPulledPerLevel = new Dictionary<SpawnItemType, int>();
    private static Dictionary<SpawnItemType, int> foodItemDespawnedPerLevel = new Dictionary<SpawnItemType, int>();
    private static Dictionary<SpawnItemType, int> foodItemLaunchedPerLevel = new Dictionary<SpawnItemType, int>();

    /// <summary>
    /// Burnt-food counters for the current level. They are reported even when zero and are read
    /// back through the getters below.
    /// </summary>
    private static int burgerPattiesBurntPerLevel = 0;
    private static int fryBatchesBurntPerLevel = 0;

    private static Dictionary<CustomerTypes, int> customersTimedOutPerLevel = new Dictionary<CustomerTypes, int>();

    /// <summary>
    /// StartLevel seeds this with ANGRY, AVERAGE and GREAT at zero, which CompletedOrdersForLevel
    /// relies on when it indexes those three keys directly.
    /// </summary>
    private static Dictionary<CustomerHappiness, int> completedOrderHappinessPerLevel = new Dictionary<CustomerHappiness, int>();
    #endregion

    #region Temp Variables
    /// <summary>
    /// Sentinels chosen so the first SetCustomerOrderCompletion value replaces both: any float is
    /// below MaxValue and above MinValue, the most negative float.
    /// </summary>
    private static float fastestCustomerOrderCompletedCorrectly = float.MaxValue;
    private static float slowestCustomerOrderCompletedCorrectly = float.MinValue;
    #endregion 
    #endregion

    #region Session Functions
    /// <summary>
    /// Opens a session only if none is open. A second call before EndGame returns false and leaves
    /// the running totals untouched.
    /// </summary>
    public static bool StartGame()
    {
        bool results = false;
        if (isGameStarted == false)
        {
            //set the flag
            isGameStarted = true;

            //Analytics Event
            var aResult = AnalyticsEvent.GameStart(); //Start event

            // The return value reflects only the GameStart event, but the flag is set and the
            // counters are reset even when that event fails.
            if (aResult == AnalyticsResult.Ok)
                results = true;

            // Every session counter starts again from zero on a new session.
            totalFoodItemServedCorrectlyInSession = new Dictionary<SpawnItemType, int>();
            totalLevelsPlayedInSession = 0;
            totalLevelCompletionStarEarnedInSession = 0;
            totalScoreAccumulatedInSession = 0;
            totalGoodOrderCompletedInSession = 0;
            totalPassingOrderCompletedInSession = 0;
            totalFailedOrderInSession = 0;
        }

        return results;
    }

    /// <summary>
    /// Closes the session by sending every session total and then GameOver. It returns false if no
    /// session was open. Per-level tables are not cleared here; the next StartLevel does that.
    /// </summary>
    public static bool EndGame()
    {
        bool results = false;
        if (isGameStarted == true)
        {
            //Set Flag
            isGameStarted = false;
            //Analytics Event
            var aResult = AnalyticsEvent.Custom("Total Level in Session",
                new Dictionary<string, object>
                {
                    {"Level Count", totalLevelsPlayedInSession }
                });

            //Analytics Event
            aResult |= AnalyticsEvent.Custom("Total Stars Earned in Session",
                new Dictionary<string, object>
                {
                    {"Star Count", totalLevelCompletionStarEarnedInSession }
                });

            //Analytics Event
            aResult |= AnalyticsEvent.Custom("Total Score in Session",
                new Dictionary<string, object>
                {
                    {"Total Score", totalScoreAccumulatedInSession }
                });

            //Analytics Event
            aResult |= AnalyticsEvent.Custom("Total Order Completion in Session",
                new Dictionary<string, object>
                {
                    {"Total Good Orders Completed", totalGoodOrderCompletedInSession },
                    {"Total Passing Orders Completed", totalPassingOrderCompletedInSession },
                    {"Total Failed Orders ", totalFailedOrderInSession }
                });

            // Sends one event per item type served correctly, formatted as "NAME - count". An
            // empty table sends none of these events.
            foreach (var item in totalFoodItemServedCorrectlyInSession)
            {
                var tempstring = item.Key.ToString();
                tempstring = Deenumerate(tempstring);
                //Analytics Event
                aResult |= AnalyticsEvent.Custom("Total Food Item Order Completion in Session",
                    new Dictionary<string, object>
                    {
                        {"Data", string.Format("{0} - {1}", tempstring, item.Value.ToString("D0")) }
                    });
            }

            //Analytics Event
            aResult |= AnalyticsEvent.GameOver(); //Ends game

            // Each result was OR-ed into aResult, so it equals Ok only if every event in this
            // method returned Ok.
            if (aResult == AnalyticsResult.Ok)
                results = true;
        }
        return results;
    }
    #endregion

    #region Level Level Functions
    /// <summary>
    /// Counts the level toward the session and replaces every per-level table and counter. Call
    /// this before gameplay counting starts for the level. Counts made before it would be
    /// discarded.
    /// </summary>
    public static bool StartLevel(int levelid)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            //Analytics Event
            var aResult = AnalyticsEvent.LevelStart(levelid); //start level

            if (aResult == AnalyticsResult.Ok)
                results = true;

            //Level Count
            totalLevelsPlayedInSession++;

            //Reset the per level counters
            foodItemPulledPerLevel = new Dictionary<SpawnItemType, int>();
            foodItemDespawnedPerLevel = new Dictionary<SpawnItemType, int>();
            foodItemLaunchedPerLevel = new Dictionary<SpawnItemType, int>();

            customersTimedOutPerLevel = new Dictionary<CustomerTypes, int>();

            // Pre-seeding the three happiness keys keeps the direct indexing in
            // CompletedOrdersForLevel from throwing when a level ends with no completed orders.
            completedOrderHappinessPerLevel = new Dictionary<CustomerHappiness, int>();
            completedOrderHappinessPerLevel.Add(CustomerHappiness.ANGRY, 0);
            completedOrderHappinessPerLevel.Add(CustomerHappiness.AVERAGE, 0);
            completedOrderHappinessPerLevel.Add(CustomerHappiness.GREAT, 0);

            burgerPattiesBurntPerLevel = 0;
            fryBatchesBurntPerLevel = 0;
        }

        return results;
    }

    /// <summary>
    /// Reports a quit and then flushes the per-level tables, in the same way as a completion or a
    /// failure.
    /// </summary>
    public static bool LevelQuit(int levelid)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            //Analytics Event
            var aResult = AnalyticsEvent.LevelQuit(levelid);

            if (aResult == AnalyticsResult.Ok)
                results = true;

            // The bool &= operator still evaluates its right side when results is already false,
            // so the per-level events are sent even if the LevelQuit event failed.
            results &= UpdatePerLevelItems(levelid);
        }
        return results;
    }

    /// <summary>
    /// Reports completion with the state's name, flushes the per-level tables, then adds the stars
    /// for the state to the session total.
    /// </summary>
    public static bool LevelCompleted(int levelid, LevelCompletedState levelstate)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            //Analytics Event
            var aResult = AnalyticsEvent.LevelComplete(levelid,
                new Dictionary<string, object>
                {
                    {"Completion State", levelstate.ToString() }
                });

            if (aResult == AnalyticsResult.Ok)
                results = true;

            results &= UpdatePerLevelItems(levelid);

            //Update the amount of star completed
            switch (levelstate)
            {
                // States other than the three star cases add nothing. For example, a two-star
                // level followed by a three-star level gives a session total of 5.
                case LevelCompletedState.ONESTAR:
                    totalLevelCompletionStarEarnedInSession++;
                    break;
                case LevelCompletedState.TWOSTAR:
                    totalLevelCompletionStarEarnedInSession += 2;
                    break;
                case LevelCompletedState.THREESTAR:
                    totalLevelCompletionStarEarnedInSession += 3;
                    break;
            }
        }

        return results;
    }

    /// <summary>
    /// Reports a failed level and flushes the per-level tables. No stars are added.
    /// </summary>
    public static bool LevelFailed(int levelid)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            //Analytics Event
            var aResult = AnalyticsEvent.LevelFail(levelid);

            if (aResult == AnalyticsResult.Ok)
                results = true;

            results &= UpdatePerLevelItems(levelid);
        }
        return results;
    }

    /// <summary>
    /// Sends the level and its time as one string. For example, level 3 with time 12.345 becomes "3
    /// - 12.35", because N2 rounds to two decimals and adds group separators for the current
    /// culture.
    /// </summary>
    public static bool CompletionTimeForLevel(int levelid, float time)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            //Analytics Event
            var aResult = AnalyticsEvent.Custom("Time Per Level",
                new Dictionary<string, object>
                {
                    {"Level", string.Format("{0} - {1}", levelid.ToString("D0"), time.ToString("N2")) }
                });

            if (aResult == AnalyticsResult.Ok)
                results = true;
        }

        return results;
    }

    /// <summary>
    /// Sends the level's score in the same "level - value" form and adds the score to the session
    /// total that EndGame reports.
    /// </summary>
    public static bool CompletionScoreForLevel(int levelid, float score)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            //Analytics Event
            var aResult = AnalyticsEvent.Custom("Score Per Level",
                new Dictionary<string, object>
                {
                    {"Level", string.Format("{0} - {1}", levelid.ToString("D0"), score.ToString("N2")) }
                });

            if (aResult == AnalyticsResult.Ok)
                results = true;

            totalScoreAccumulatedInSession += score;
        }

        return results;
    }

    /// <summary>
    /// Reads the happiness table directly, so StartLevel must have seeded it for the current level.
    /// It sends the GREAT, AVERAGE and ANGRY counts together and then each one on its own.
    /// </summary>
    public static bool CompletedOrdersForLevel(int levelid)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            //Analytics Event
            var aResult = AnalyticsEvent.Custom("Completed Orders Per Level",
                new Dictionary<string, object>
                {
                    {"Level Total (G, P, F)", string.Format("{0} : {1}, {2}, {3}", levelid.ToString("D0"), completedOrderHappinessPerLevel[CustomerHappiness.GREAT].ToString("D0"), completedOrderHappinessPerLevel[CustomerHappiness.AVERAGE].ToString("D0"), completedOrderHappinessPerLevel[CustomerHappiness.ANGRY].ToString("D0")) },
                    {"Level Good Orders", string.Format("{0} : {1}", levelid.ToString("D0"), completedOrderHappinessPerLevel[CustomerHappiness.GREAT]) },
                    {"Level Passing Orders", string.Format("{0} : {1}", levelid.ToString("D0"), completedOrderHappinessPerLevel[CustomerHappiness.AVERAGE]) },
                    {"Level Failed Orders", string.Format("{0} : {1}", levelid.ToString("D0"), completedOrderHappinessPerLevel[CustomerHappiness.ANGRY]) }
                });

            if (aResult == AnalyticsResult.Ok)
                results = true;
        }

        return results;
    }
    #endregion

    #region Pulled Items
    /// <summary>
    /// Counts one pull of an item type for the current level. The count is sent only when the level
    /// ends.
    /// </summary>
    public static void PulledFoodItem(SpawnItemType newitem)
    {
        if (isGameStarted == true)
        {
            //Increment the count table
            if (foodItemPulledPerLevel != null)
            {
                //Food Item - Keyed
                if (foodItemPulledPerLevel.ContainsKey(newitem))
                    foodItemPulledPerLevel[newitem]++;
                else
                    foodItemPulledPerLevel.Add(newitem, 1);
            }
        }
    }

    /// <summary>
    /// Sends one event per pulled item type, formatted "level : NAME - count", for example "2 :
    /// ITEM NAME - 4".
    /// </summary>
    private static bool UpdateLevelPulledFoodItem(int levelid)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            // An enum starts at zero and Ok is compared against that start value, so a level with
            // no pulls reports success. Any event that is not Ok sets bits that make the final
            // comparison fail.
            AnalyticsResult aResult = 0;
            foreach (var a in foodItemPulledPerLevel)
            {
                var tempstring = a.Key.ToString();
                tempstring = Deenumerate(tempstring);
                //Analytics Event
                aResult |= AnalyticsEvent.Custom("Pulled Food Items Per Level",
                    new Dictionary<string, object>
                    {
                    {"Level", string.Format("{0} : {1} - {2}", levelid.ToString("D0"), tempstring, a.Value.ToString("D0")) }
                    });
            }

            if (aResult == AnalyticsResult.Ok)
                results = true;
        }

        return results;
    }
    #endregion

    #region Custom Helper Functions
    /// <summary>
    /// Turns an enum name into a display label by upper-casing it and replacing underscores with
    /// spaces, so a name like "Side_Item" becomes "SIDE ITEM".
    /// </summary>
    private static string Deenumerate(string tempstring)
    {
        var value = tempstring.ToUpper();
        value = value.Replace('_', ' ');

        return value;
    }
    #endregion

    #region Despawned Items
    /// <summary>
    /// Counts one despawn of an item type for the current level. UpdateDespawnedFoodItemPerLevel
    /// reports it when the level ends.
    /// </summary>
    public static void DespawnedFoodItem(SpawnItemType newitem)
    {
        if (isGameStarted == true)
        {
            //Increment the count table
            if (foodItemDespawnedPerLevel != null)
            {
                //Food Item - Keyed
                if (foodItemDespawnedPerLevel.ContainsKey(newitem))
                    foodItemDespawnedPerLevel[newitem]++;
                else
                    foodItemDespawnedPerLevel.Add(newitem, 1);
            }
        }
    }

    /// <summary>
    /// Sends one event per despawned item type in the same "level : NAME - count" form as the
    /// pulled items.
    /// </summary>
    private static bool UpdateDespawnedFoodItemPerLevel(int levelid)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            AnalyticsResult aResult = 0;
            foreach (var a in foodItemDespawnedPerLevel)
            {
                var tempstring = a.Key.ToString();
                tempstring = Deenumerate(tempstring);
                //Analytics Event
                aResult |= AnalyticsEvent.Custom("Despawned Food Items Per Level",
                    new Dictionary<string, object>
                    {
                    {"Level", string.Format("{0} : {1} - {2}", levelid.ToString("D0"), tempstring, a.Value.ToString("D0")) }
                    });
            }

            if (aResult == AnalyticsResult.Ok)
                results = true;
        }

        return results;
    }
    #endregion

    #region Burnt Food
    /// <summary>
    /// The burnt counters grow only while a session is open, and StartLevel resets them to zero.
    /// </summary>
    public static void BurntBurgerPatty()
    {
        if (isGameStarted == true)
        {
            burgerPattiesBurntPerLevel++;
        }
    }

    public static void BurntFryBatch()
    {
        if (isGameStarted == true)
        {
            fryBatchesBurntPerLevel++;
        }
    }

    /// <summary>
    /// Not gated by the started flag, so these getters return the last level's values even after
    /// EndGame.
    /// </summary>
    public static int GetBurntBurgersForLevel()
    {
        return burgerPattiesBurntPerLevel;
    }

    public static int GetBurntFriesForLevel()
    {
        return fryBatchesBurntPerLevel;
    }

    /// <summary>
    /// Always sends both burnt-food events, including zero counts, so every finished level reports
    /// them.
    /// </summary>
    private static bool UpdateBurntFoodItemPerLevel(int levelid)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            AnalyticsResult aResult = 0;

            //Analytics Event
            aResult |= AnalyticsEvent.Custom("Burnt Burgers Per Level",
                new Dictionary<string, object>
                {
                    {"Level", string.Format("{0} - {1}", levelid.ToString("D0"), burgerPattiesBurntPerLevel.ToString("D0")) }
                });

            //Analytics Event
            aResult |= AnalyticsEvent.Custom("Burnt Fries Per Level",
                new Dictionary<string, object>
                {
                    {"Level", string.Format("{0} - {1}", levelid.ToString("D0"), fryBatchesBurntPerLevel.ToString("D0")) }
                });

            if (aResult == AnalyticsResult.Ok)
                results = true;
        }

        return results;
    }
    #endregion

    /// <summary>
    /// Flushes every per-level table for the given level. The &amp; operator runs all six reports
    /// even after one fails, and returns true only if all of them succeeded.
    /// </summary>
    private static bool UpdatePerLevelItems(int levelid)
    {
        bool results = UpdateLevelPulledFoodItem(levelid);
        results &= UpdateDespawnedFoodItemPerLevel(levelid);
        results &= UpdateBurntFoodItemPerLevel(levelid);
        results &= UpdateCustomerTimeOutPerLevel(levelid);
        results &= CompletedOrdersForLevel(levelid);
        results &= UpdateFoodItemLaunchedPerLevel(levelid);

        return results;
    }

    #region Food Item Throws
    /// <summary>
    /// Sends one event per throw with the distance to three decimals and a metre suffix, for
    /// example "ITEM : 3.142m". Nothing is accumulated.
    /// </summary>
    public static bool FoodItemDistanceThrown(SpawnItemType newitem, float totaldistance)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            var tempstring = newitem.ToString();
            tempstring = Deenumerate(tempstring);
            //Analytics Event
            var aResult = AnalyticsEvent.Custom("Food Thrown Distance",
                new Dictionary<string, object>
                {
                    {"Food Item", string.Format("{0} : {1}m", tempstring, totaldistance.ToString("N3")) }
                });

            if (aResult == AnalyticsResult.Ok)
                results = true;
        }

        return results;
    }

    /// <summary>
    /// Sends which customer type was hit by which item, formatted "CUSTOMER &lt;- ITEM". Nothing is
    /// counted.
    /// </summary>
    public static bool CustomerHitWithFoodItem(CustomerTypes newcustomer, SpawnItemType newitem)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            var customer = newcustomer.ToString();
            customer = Deenumerate(customer);
            var fooditem = newitem.ToString();
            fooditem = Deenumerate(fooditem);
            //Analytics Event
            var aResult = AnalyticsEvent.Custom("Customer hit by Food",
                new Dictionary<string, object>
                {
                    {"Customer", string.Format("{0} <- {1}", customer, fooditem) }
                });

            if (aResult == AnalyticsResult.Ok)
                results = true;
        }
        return results;
    }

    /// <summary>
    /// Adds a correctly served item type to the session table. The table is sent only by EndGame.
    /// </summary>
    public static void CorrectCompletedOrder(SpawnItemType newitem)
    {
        if (isGameStarted == true)
        {
            if (totalFoodItemServedCorrectlyInSession != null)
            {
                if (totalFoodItemServedCorrectlyInSession.ContainsKey(newitem))
                    totalFoodItemServedCorrectlyInSession[newitem]++;
                else
                    totalFoodItemServedCorrectlyInSession.Add(newitem, 1);
            }
        }
    }

    /// <summary>
    /// Updates the session totals and the current level's happiness table, then sends a "CUSTOMER -
    /// reaction" event. The return value reflects only that event.
    /// </summary>
    public static bool CustomerOrderCompletion(CustomerTypes newcustomer, CustomerHappiness completionlevel)
    {
        bool results = false;

        if (isGameStarted == true)
        {
            var customer = newcustomer.ToString();
            customer = Deenumerate(customer);
            var reaction = "";
            switch (completionlevel)
            {
                // AVERAGE maps to Passing and GREAT maps to Good. Every other value, ANGRY
                // included, counts as Failed in the session totals.
                case CustomerHappiness.AVERAGE:
                    totalPassingOrderCompletedInSession++;

                    reaction = "Passing";
                    break;
                case CustomerHappiness.GREAT:
                    reaction = "Good";

                    totalGoodOrderCompletedInSession++;
                    break;
                default:
                    reaction = "Failed";

                    totalFailedOrderInSession++;
                    break;
            }
            //Analytics Event
            var aResult = AnalyticsEvent.Custom("Customer Order Happiness",
                new Dictionary<string, object>
                {
                    {"Customer", string.Format("{0} - {1}", customer, reaction) }
                });

            //Update for Level
            if (completedOrderHappinessPerLevel != null)
            {
                // The level table is keyed by the actual happiness value, so a value outside the
                // three seeded keys gets its own entry and is not reported by
                // CompletedOrdersForLevel.
                if (completedOrderHappinessPerLevel.ContainsKey(completionlevel))
                    completedOrderHappinessPerLevel[completionlevel]++;
                else
                    completedOrderHappinessPerLevel.Add(completionlevel, 1);
            }

            if (aResult == AnalyticsResult.Ok)
                results = true;
        }
        return results;
    }

    /// <summary>
    /// Counts a timed-out customer by type for the current level. UpdateCustomerTimeOutPerLevel
    /// reports the counts when the level ends.
    /// </summary>
    public static void CustomerTimedOut(CustomerTypes newcustomer)
    {
        if (isGameStarted == true)
        {
            if (customersTimedOutPerLevel != null)
            {
                if (customersTimedOutPerLevel.ContainsKey(newcustomer))
                    customersTimedOutPerLevel[newcustomer]++;
                else
                    customersTimedOutPerLevel.Add(newcustomer, 1);
            }
        }
    }

    /// <summary>
    /// Sends one event per customer type that timed out during the level. Types with no time-outs
    /// have no key and send nothing.
    /// </summary>
    private static bool UpdateCustomerTimeOutPerLevel(int levelid)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            AnalyticsResult aResult = 0;
            foreach (var a in customersTimedOutPerLevel)
            {
                var tempstring = a.Key.ToString();
                tempstring = Deenumerate(tempstring);

                aResult |= AnalyticsEvent.Custom("Customers Timed Out Per Level",
                new Dictionary<string, object>
                {
                    {"Level - Customer", string.Format("{0} : {1} - {2}", levelid.ToString("D0"), tempstring, a.Value.ToString("D0")) }
                });
            }

            if (aResult == AnalyticsResult.Ok)
                results = true;
        }

        return results;
    }
    #endregion

    #region Food Items Launched
    /// <summary>
    /// Sends an event for each launch right away and also counts the launch for the per-level
    /// summary sent when the level ends.
    /// </summary>
    public static bool LaunchedFoodItems(SpawnItemType newitem)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            AnalyticsResult aResult = 0;
            var foodstring = newitem.ToString();
            foodstring = Deenumerate(foodstring);

            aResult |= AnalyticsEvent.Custom("Food Items Launched",
            new Dictionary<string, object>
            {
                    {"Food", foodstring }
            });

            if (aResult == AnalyticsResult.Ok)
                results = true;

            // The counting happens even if the immediate event failed, so the level summary can
            // differ from the events that were actually accepted.
            if (foodItemLaunchedPerLevel != null)
            {
                if (foodItemLaunchedPerLevel.ContainsKey(newitem))
                    foodItemLaunchedPerLevel[newitem]++;
                else
                    foodItemLaunchedPerLevel.Add(newitem, 1);
            }
        }

        return results;
    }

    /// <summary>
    /// Sends one "level : NAME - count" event per launched item type for the current level.
    /// </summary>
    private static bool UpdateFoodItemLaunchedPerLevel(int levelid)
    {
        bool results = false;
        if (isGameStarted == true)
        {
            AnalyticsResult aResult = 0;
            foreach (var a in foodItemLaunchedPerLevel)
            {
                var tempstring = a.Key.ToString();
                tempstring = Deenumerate(tempstring);
                //Analytics Event
                aResult |= AnalyticsEvent.Custom("Food Items Launched Out Per Level",
                    new Dictionary<string, object>
                    {
                    {"Level - Food", string.Format("{0} : {1} - {2}", levelid.ToString("D0"), tempstring, a.Value.ToString("D0")) }
                    });
            }

            if (aResult == AnalyticsResult.Ok)
                results = true;
        }

        return results;
    }
    #endregion

    #region Temp Scoring
    /// <summary>
    /// Restores the sentinels. StartLevel does not do this, so the caller must reset the values for
    /// each scene.
    /// </summary>
    public static void ResetPerSceneScores()
    {
        fastestCustomerOrderCompletedCorrectly = float.MaxValue;
        slowestCustomerOrderCompletedCorrectly = float.MinValue;
    }

    /// <summary>
    /// Keeps the running minimum and maximum. For example, feeding 4.2, 2.5 and then 7 leaves
    /// fastest at 2.5 and slowest at 7. A single value becomes both.
    /// </summary>
    public static void SetCustomerOrderCompletion(float newvalue)
    {
        fastestCustomerOrderCompletedCorrectly = (newvalue < fastestCustomerOrderCompletedCorrectly) ? newvalue : fastestCustomerOrderCompletedCorrectly;
        slowestCustomerOrderCompletedCorrectly = (newvalue > slowestCustomerOrderCompletedCorrectly) ? newvalue : slowestCustomerOrderCompletedCorrectly;
    }

    /// <summary>
    /// Before any SetCustomerOrderCompletion call these return the sentinels, float.MaxValue and
    /// float.MinValue, not a real time.
    /// </summary>
    public static float GetFastestCustomerOrderCompletion()
    {
        return fastestCustomerOrderCompletedCorrectly;
    }

    public static float GetSlowestCustomerOrderCompletion()
    {
        return slowestCustomerOrderCompletedCorrectly;
    }
    #endregion
}

/// <summary>
/// On-screen log. It needs a TextMeshProUGUI on the same GameObject, and Log can be called
/// statically from anywhere.
/// </summary>
public class DebugConsole : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances. The component whose Awake ran last decides where text goes.
    /// </summary>
    public static TMPro.TextMeshProUGUI textField;

    private void Awake()
    {
        // Caches the text component so static Log calls can reach it without a reference to this
        // object.
        textField = GetComponent<TMPro.TextMeshProUGUI>();
    }

    /// <summary>
    /// Appends the message as a new line on screen and, when asked, also writes it to the Unity
    /// console. Console output happens only in debug builds.
    /// </summary>
    public static void Log(string print,  bool alsoDebugLog = true)
    {
        // Unity's object-to-bool conversion is false both when no field was assigned and when its
        // object has been destroyed.
        if (textField)
        {
            textField.text += print + "\n";
            if (alsoDebugLog)
            {
                if(Debug.isDebugBuild)
                    Debug.Log(print);
            }
        }
        else
        {
            // With no text field the message is not lost in debug builds: it goes to the Unity
            // console with a prefix. The alsoDebugLog flag is ignored on this path.
            if(Debug.isDebugBuild)
                Debug.Log("Textfield not present, printing: " + print);
        }
    }
}
