/*
 * Plays level-one shifts to check customer arrival and patience, tray serving and scoring, the
 * end-of-shift panel and its buttons, costs from the bun dispenser, analytics events and tray
 * respawning. Most tests start with StartLevelOneShift and take the first customer at the counter.
 * They build a finished burger with Food, which instantiates the prefab for a combination of parts
 * and marks it cooked. Serve then puts that food on the left tray, lifts the tray off its spawn
 * point and sets it in the customer's pickup area, raising the contacts in that order and stepping
 * a frame twice. RunOutTheShift ends the shift so that the results panel can be read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using TMPro;
using Valve.VR.InteractionSystem;
using Xunit;
using Object = UnityEngine.Object;

public class CustomerTests : GameTest
{
    /// <summary>
    /// Bottom bun, patty and top bun make the ORIGINAL_BURGER that level one's first customer
    /// orders.
    /// </summary>
    const ConstructedFoodTypes Burger = ConstructedFoodTypes.BOTTOM_BUN | ConstructedFoodTypes.PATTY | ConstructedFoodTypes.TOP_BUN;

    [Fact]
    public void CustomersArriveWithTheirTypeWaitAndOrder()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        CustomerActiveQueue queue = Operator.GetCurrentSceneCustomerQueue();
        List<CustomerTypes> types = new List<CustomerTypes>();
        // Before the shift starts, the queued customers are inactive. Each one's type comes from
        // the CustomerOrder on its first child.
        foreach (GameObject waiting in (Queue<GameObject>)Wire.Get(queue, "outsideWaitingCustomers"))
        {
            Assert.False(waiting.activeSelf);
            types.Add(waiting.transform.GetChild(0).GetComponent<CustomerOrder>().GetMyCustomerType());
        }
        Assert.Equal(6, types.FindAll(t => t == CustomerTypes.DEFAULT).Count);
        Assert.Equal(2, types.FindAll(t => t == CustomerTypes.LAX).Count);

        Play.StartShift();
        float start = Time.time;
        // Slot 0 at the counter is filled once the first customer arrives. The loop steps one
        // frame at a time so the arrival can be timed.
        while (!queue.GetCustomersAtCounter()[0])
        {
            EngineLoop.Step(Play.Frame);
        }
        // Level 1 spawns every 9 s (± 1) at the start of the shift.
        Assert.InRange(Time.time - start, 8f, 10.1f);
        CustomerOrder order = ArrivedCustomer(0);
        // Slot 0 stands at (-1, 0, 2), on the left side, where a tray is already waiting.
        Assert.Equal(new Vector3(-1f, 0f, 2f), order.transform.parent.position);
        Assert.Equal(OrderType.ORIGINAL_BURGER, order.GetOrderItem());
        Assert.StartsWith("Order ORIGINAL_BURGER", order.transform.Find("Order Bubble").GetChild(0).name);
        float min, max;
        LevelData.GetCustomerPatienceLevels(order.GetMyCustomerType(), out min, out max);
        float patience = (float)Wire.Get(order, "patienceLevel");
        Assert.InRange(patience, min, max);
        // maxWaitTime is the type's wait time scaled by a patience value drawn between the type's
        // bounds. For example, a wait time of 60 s and a patience of 1.2 give 72 s.
        Assert.Equal(LevelData.GetCustomerWaitTime(order.GetMyCustomerType()) * patience, (float)Wire.Get(order, "maxWaitTime"), 3);
        Assert.NotNull(TrayOn(Side.LEFT));
        // The look's skinned mesh sits on a child of the look, as on an imported model; it wears the normal material.
        Assert.Contains(" Normal", order.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);
        // Both displays still show 8 after the first arrival.
        Assert.Equal("8", Object.FindObjectOfType<ServiceCounter>().GetComponentInChildren<TextMeshPro>().text);
        Assert.Equal("Customer\nRemaining\n\n8", GameObject.Find("Customer Remaining Display").GetComponentInChildren<Text>().text);

        // With both counter sides taken, the next customer waits in line.
        List<GameObject> line = (List<GameObject>)Wire.Get(queue, "customerAtWaitingLineWaypoint");
        // The loop waits until a customer stands at line waypoint 0 and has stopped moving. The
        // null check covers the frames before anyone is sent there.
        while (!line[0] || line[0].GetComponent<CustomerMovement>().IsMovingToPosition())
        {
            EngineLoop.Step(Play.Frame);
        }
        Assert.NotNull(ArrivedCustomer(1));
        Assert.Equal(new Vector3(0f, 0f, 4f), line[0].transform.position);
    }

    [Fact]
    public void RightTrayIsAGoodOrderThatPaysSaleAndTip()
    {
        StartLevelOneShift();
        CustomerOrder customer = ArrivedCustomer(0);
        Tray tray = Serve(customer, Food(Burger));

        SceneScoreTracking score = Operator.GetActiveSceneScoreTracker();
        float sale = LevelData.GetFoodItemValue(FoodItemValues.SALE_SINGLE_BURGER);
        float tipMin, tipMax;
        LevelData.GetCustomerTippingLevels(customer.GetMyCustomerType(), out tipMin, out tipMax);
        // The tip is the sale scaled by a rate lerped between the type's tip bounds by the ratio
        // of time waited to maximum wait. For example, bounds of 0.1 and 0.3 with half the time
        // used give sale × 0.2.
        float waitRatio = (float)Wire.Get(customer, "currentWaitTime") / (float)Wire.Get(customer, "maxWaitTime");
        Assert.Equal(sale, score.GetSceneTotalSale());
        Assert.Equal(sale * Mathf.Lerp(tipMin, tipMax, waitRatio), score.GetSceneTotalTip(), 4);
        Assert.Equal(1, Operator.GetActiveSceneController().GetComponent<SceneCustomerOrderTracking>().GetCustomerHappiness().greatCustomers);
        Assert.Same(customer.transform.Find("Pickup Area"), tray.transform.parent);

        ServiceCounter counter = Object.FindObjectOfType<ServiceCounter>();
        // One good order fills the counter's score bar to 0.2 and lights only the first star.
        Assert.Equal(0.2f, ((Image)Wire.Get(counter, "scoreBar")).fillAmount, 4);
        Assert.True(((GameObject)Wire.Get(counter, "oneStar")).activeSelf);
        Assert.False(((GameObject)Wire.Get(counter, "twoStar")).activeSelf);
        // One frame passes before the sale popup text is read and found to have its constraints
        // released.
        EngineLoop.Step(Play.Frame);
        Assert.Equal(sale.ToString("C2"), customer.transform.Find("Score Popup/Sale").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(RigidbodyConstraints2D.None, customer.transform.Find("Score Popup/Sale").GetComponent<Rigidbody2D>().constraints);

        // The happy customer leaves for the departing spot on their side; a new tray stands ready there.
        EngineLoop.Run(2.1f, Play.Frame);
        Assert.DoesNotContain(customer.transform.parent.gameObject, Operator.GetCurrentSceneCustomerQueue().GetCustomersAtCounter());
        EngineLoop.Run(15f, Play.Frame);
        Assert.Equal(new Vector3(-6f, 0f, 3f), customer.transform.parent.position);
        Tray next = TrayOn(Side.LEFT);
        Assert.NotNull(next);
        Assert.NotSame(tray, next);
        // The new tray on the left side carries no order yet.
        Assert.Equal(OrderType.NONE, next.orderCarrying);
    }

    [Fact]
    public void CustomerSentToTheCounterAgainHasTheTrayForTheirNextOrderJudged()
    {
        StartLevelOneShift();
        CustomerOrder customer = ArrivedCustomer(0);
        Serve(customer, Food(Burger));
        EngineLoop.Run(2.1f, Play.Frame);

        // On their way out the customer is sent to the counter spot again, as the queue sends a customer there, and orders anew.
        customer.transform.parent.GetComponent<CustomerMovement>().TranslateToPosition(new Vector3(-1f, 0f, 2f), true, Side.LEFT, 1f);
        // 1.1 s at the counter spot is enough for a new ORIGINAL_BURGER order.
        EngineLoop.Run(1.1f, Play.Frame);
        Assert.Equal(OrderType.ORIGINAL_BURGER, customer.GetOrderItem());
        Tray tray = Serve(customer, Food(Burger));
        // The second tray is accepted and ends up parented to the pickup area, just like the
        // first.
        Assert.True(tray.isAccepted);
        Assert.Same(customer.transform.Find("Pickup Area"), tray.transform.parent);
    }

    [Fact]
    public void WrongTrayIsABadOrder()
    {
        StartLevelOneShift();
        CustomerOrder customer = ArrivedCustomer(0);
        Tray tray = Serve(customer, Food(Burger | ConstructedFoodTypes.CHEESE));
        // Adding cheese makes the tray carry CHEESE_BURGER instead of the ORIGINAL_BURGER that was
        // ordered.
        Assert.Equal(OrderType.CHEESE_BURGER, tray.orderCarrying);
        EngineLoop.Step(Play.Frame);

        Assert.Equal(0f, Operator.GetActiveSceneScoreTracker().GetSceneTotalSale());
        Assert.True(customer.transform.Find("Score Popup/Bad Order").GetComponent<Image>().enabled);
        Assert.Equal(RigidbodyConstraints2D.None, customer.transform.Find("Score Popup/Bad Order").GetComponent<Rigidbody2D>().constraints);
        SceneController controller = Operator.GetActiveSceneController();
        Assert.Equal(1, controller.GetComponent<SceneCustomerOrderTracking>().GetCustomerHappiness().angryCustomers);
        Assert.Equal(1, controller.GetFailedOrderStreak());
        Assert.True(customer.transform.Find("Anger Smoke").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(0f, Object.FindObjectOfType<ServiceCounter>().GetCurrentScore());
        Assert.Contains("Angry", customer.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);
        // The refused tray is set free of any parent and its collider is turned off.
        Assert.Null(tray.transform.parent);
        Assert.False(tray.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void CustomerWhoWaitsTooLongLeavesAngry()
    {
        StartLevelOneShift();
        CustomerOrder customer = ArrivedCustomer(0);
        // The run goes 0.1 s past the maximum wait time. The order bubble is emptied and the
        // failure shows as it does for a wrong tray.
        EngineLoop.Run((float)Wire.Get(customer, "maxWaitTime") + 0.1f, Play.Frame);

        Assert.Equal(0, customer.transform.Find("Order Bubble").childCount);
        Assert.True(customer.transform.Find("Anger Smoke").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(customer.transform.Find("Score Popup/Bad Order").GetComponent<Image>().enabled);
        Assert.Equal(1, Operator.GetActiveSceneController().GetComponent<SceneCustomerOrderTracking>().GetCustomerHappiness().angryCustomers);
        // The analytics entry names the customer's type followed by " - Failed".
        Assert.Contains(AnalyticsEvent.Recorded, e => e.name == "Customer Order Happiness"
            && (string)e.parameters["Customer"] == customer.GetMyCustomerType() + " - Failed");
        EngineLoop.Run(2.1f, Play.Frame);
        Assert.True(customer.transform.parent.GetComponent<CustomerMovement>().IsMovingToPosition());
        Assert.DoesNotContain(customer.transform.parent.gameObject, Operator.GetCurrentSceneCustomerQueue().GetCustomersAtCounter());
    }

    [Fact]
    public void EndOfShiftPanelShowsTheResultsAndTheNextLevelButtonLoadsIt()
    {
        StartLevelOneShift();
        Serve(ArrivedCustomer(0), Food(Burger));
        SceneScoreTracking score = Operator.GetActiveSceneScoreTracker();
        float sale = score.GetSceneTotalSale();
        float tip = score.GetSceneTotalTip();
        RunOutTheShift();

        GameObject panel = GameObject.Find("End Of Game Panel");
        Assert.NotNull(panel);
        // The result text starts with the sale, the tip, expenses of −$0.00 and their total, each
        // on its own line after a leading space, in the current culture's currency format.
        Assert.StartsWith(string.Format(" {0}\n {1}\n -$0.00\n {2}\n", sale.ToString("C2"), tip.ToString("C2"), (sale + tip).ToString("C2")),
            panel.transform.Find("finalScoreText").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("x 1", panel.transform.Find("greatCustomerCountText").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("x 0", panel.transform.Find("averageCustomerCountText").GetComponent<TextMeshProUGUI>().text);
        // Of the eight customers, one was served well and the other 7 are counted angry.
        Assert.Equal("x 7", panel.transform.Find("angryCustomerCountText").GetComponent<TextMeshProUGUI>().text);
        Assert.True(panel.transform.Find("oneStar").gameObject.activeSelf);
        Assert.False(panel.transform.Find("twoStar").gameObject.activeSelf);
        // One great order earns one star, saved as ONESTAR for level 0.
        Assert.Equal(LevelCompletedState.ONESTAR, LevelData.GetLevelCompletionState(0));

        Transform ticker = panel.transform.Find("Ticker Tape");
        List<string> lines = new List<string>();
        for (int i = 0; i < ticker.childCount; i++)
        {
            lines.Add(ticker.GetChild(i).GetComponent<TextMeshProUGUI>().text);
        }
        Assert.Contains("Longest Correct Order Streak: 1 orders.", lines);
        // With a single order, the largest sale is that order's sale plus tip, written in N2
        // format after a dollar sign.
        Assert.Contains(string.Format("Largest Single Sale: ${0}.", (sale + tip).ToString("N2")), lines);
        EngineLoop.Run(12f, Play.Frame);
        bool scrolled = false;
        for (int i = 0; i < ticker.childCount; i++)
        {
            // After 12 s at least one ticker line has moved left of x = 3, which shows the tape is
            // scrolling.
            scrolled |= ticker.GetChild(i).localPosition.x < 3f;
        }
        Assert.True(scrolled);

        Assert.True(panel.transform.Find("nextLevelButton").gameObject.activeSelf);
        Play.Press("nextLevelButton");
        EngineLoop.Run(3f, Play.Frame);
        Assert.Equal(1, Operator.GetActiveSceneController().GetCurrentLevelDataNumber());
        // The next-level button loads level data 1, whose queue holds 9 waiting customers.
        Assert.Equal(9, ((Queue<GameObject>)Wire.Get(Operator.GetCurrentSceneCustomerQueue(), "outsideWaitingCustomers")).Count);
    }

    [Fact]
    public void BunTakenFromTheCounterDispenserCostsMoneyAndStartsABurger()
    {
        StartLevelOneShift();
        BurgerPattySpawn dispenser = GameObject.Find("Bun Dispenser").GetComponent<BurgerPattySpawn>();
        GameObject bun = FrontItem(dispenser);
        Hand hand = Operator.GetRightHand();
        hand.Grab(bun);
        // The bun's cost is charged once the held bun leaves the dispenser's trigger.
        Contacts.TriggerExit(dispenser.GetComponent<Collider>(), bun.GetComponent<Collider>());
        EngineLoop.Step(Play.Frame);

        // Let go on the ingredient station's construction spot, it starts a burger there.
        Collider spot = GameObject.Find("Construction Spot").GetComponent<Collider>();
        Contacts.TriggerEnter(spot, bun.GetComponent<Collider>());
        hand.Release(bun);
        // After release, the stay contact on the construction spot starts the burger.
        Contacts.TriggerStay(spot, bun.GetComponent<Collider>());
        Assert.Equal(ConstructedFoodTypes.BOTTOM_BUN, Object.FindObjectOfType<Burger>().GetComponent<BurgerType>().GetConstructedFoodType());

        // The cost is stored as a negative value, and Abs gives its size for the formatted checks
        // that follow.
        float cost = Mathf.Abs(LevelData.GetFoodItemValue(FoodItemValues.COST_BURGER_BOTTOM_BUN));
        TextMeshProUGUI popup = dispenser.transform.Find("Cost UI").GetComponentInChildren<TextMeshProUGUI>();
        Assert.Equal((-cost).ToString("C2"), popup.text);
        Assert.Equal(-cost, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses());
        EngineLoop.Run(2.1f, Play.Frame);
        // The cost popup's text is gone within 2.1 s.
        Assert.Null(dispenser.transform.Find("Cost UI").GetComponentInChildren<TextMeshProUGUI>());

        RunOutTheShift();
        string result = GameObject.Find("End Of Game Panel").transform.Find("finalScoreText").GetComponent<TextMeshProUGUI>().text;
        // With nothing sold, sale and tip show $0.00, and both the expenses line and the total
        // show minus the bun's cost.
        Assert.StartsWith(string.Format(" $0.00\n $0.00\n -${0}\n -${0}\n", cost.ToString("N2")), result);
        // The bun, hidden once the burger took its place, was cleared away by the shift's cleanup sweeps.
        Assert.False(bun);
    }

    [Fact]
    public void AnalyticsReportTheShiftsFigures()
    {
        // A fresh session: the player quits the game and starts it again.
        Object.Destroy(Operator.GetGameManager().gameObject);
        // One frame lets the destroy finish before Boot starts a new session.
        EngineLoop.Step(Play.Frame);
        Play.Boot();
        Assert.Contains(AnalyticsEvent.Recorded, e => e.name == "game_start");
        StartLevelOneShift();
        // level_index is 0 for level 1.
        Assert.Contains(AnalyticsEvent.Recorded, e => e.name == "level_start" && (int)e.parameters["level_index"] == 0);
        Serve(ArrivedCustomer(0), Food(Burger));
        Assert.Contains(AnalyticsEvent.Recorded, e => e.name == "Customer Order Happiness" && ((string)e.parameters["Customer"]).EndsWith(" - Good"));

        // A burger rests on the floor past five seconds.
        GameObject floor = GameObject.Find("Floor");
        GameObject dropped = Food(Burger);
        Contacts.CollisionEnter(dropped.GetComponent<Collider>(), floor.GetComponent<Collider>());
        // The burger gets at most 300 frames of stay contact with the floor. The loop stops early
        // once the burger has been removed.
        for (int i = 0; i < 300 && dropped; i++)
        {
            Contacts.CollisionStay(dropped.GetComponent<Collider>(), floor.GetComponent<Collider>());
            EngineLoop.Step(Play.Frame);
        }
        Assert.False(dropped);

        RunOutTheShift();
        Assert.Contains(AnalyticsEvent.Recorded, e => e.name == "level_complete" && (string)e.parameters["Completion State"] == "ONESTAR");
        // The totals string for level 0, with the counts 1, 0 and 7.
        Assert.Contains(AnalyticsEvent.Recorded, e => e.name == "Completed Orders Per Level" && (string)e.parameters["Level Total (G, P, F)"] == "0 : 1, 0, 7");
        int timedOut = 0;
        foreach ((string name, Dictionary<string, object> parameters) e in AnalyticsEvent.Recorded)
        {
            if (e.name == "Customers Timed Out Per Level")
            {
                // Each entry's value ends with " - " and a count, and the counts add up to 7,
                // which matches the seven customers counted angry.
                timedOut += int.Parse(((string)e.parameters["Level - Customer"]).Split(" - ")[1]);
            }
        }
        Assert.Equal(7, timedOut);
        Assert.Contains(AnalyticsEvent.Recorded, e => e.name == "Despawned Food Items Per Level" && (string)e.parameters["Level"] == "0 : SINGLE PATTY BURGER - 1");

        // Destroying the GameManager ends the session, which records the session totals and
        // game_over.
        Object.Destroy(Operator.GetGameManager().gameObject);
        EngineLoop.Step(Play.Frame);
        Assert.Contains(AnalyticsEvent.Recorded, e => e.name == "Total Food Item Order Completion in Session" && (string)e.parameters["Data"] == "SINGLE PATTY BURGER - 1");
        Assert.Contains(AnalyticsEvent.Recorded, e => e.name == "game_over");
    }

    [Fact]
    public void PickupJudgesOnlyAReleasedTrayThatCarriesFood()
    {
        StartLevelOneShift();
        CustomerOrder customer = ArrivedCustomer(0);
        Tray tray = TrayOn(Side.LEFT);
        Collider pickup = customer.transform.Find("Pickup Area").GetComponent<Collider>();

        // An empty tray is not judged.
        Contacts.TriggerStay(tray.GetComponent<Collider>(), pickup);
        EngineLoop.Step(Play.Frame);
        Assert.False(tray.isAccepted);

        // A tray still in the player's hand only lights the pickup area; let go, it is judged.
        GameObject food = Food(Burger);
        // The food enters the trigger on the tray's first child, which is how the tray takes food
        // on.
        Contacts.TriggerEnter(tray.transform.GetChild(0).GetComponent<Collider>(), food.GetComponent<Collider>());
        Hand hand = Operator.GetRightHand();
        hand.Grab(tray.gameObject);
        Contacts.TriggerStay(tray.GetComponent<Collider>(), pickup);
        EngineLoop.Step(Play.Frame);
        Assert.False(tray.isAccepted);
        // While the tray is held, the pickup area only starts its particle effect.
        Assert.True(pickup.GetComponent<ParticleSystem>().isPlaying);
        hand.Release(tray.gameObject);
        Contacts.TriggerStay(tray.GetComponent<Collider>(), pickup);
        EngineLoop.Step(Play.Frame);
        // Once released, the next stay contact is judged: the tray is accepted and counted as a
        // great customer.
        Assert.True(tray.isAccepted);
        Assert.Equal(1, Operator.GetActiveSceneController().GetComponent<SceneCustomerOrderTracking>().GetCustomerHappiness().greatCustomers);
    }

    [Fact]
    public void TrayTakenAwayRespawnsWhileThatSidesCustomerWaits()
    {
        StartLevelOneShift();
        ArrivedCustomer(0);
        // The right counter slot is empty, so only the left side has a waiting customer.
        Assert.Null(Operator.GetCurrentSceneCustomerQueue().GetCustomersAtCounter()[1]);
        Tray tray = TrayOn(Side.LEFT);
        TraySpawnPoint point = Array.Find(Object.FindObjectsOfType<TraySpawnPoint>(), p => p.GetMySide() == Side.LEFT);
        // Lifting the tray off its spot and destroying it leaves the left side with no tray.
        Contacts.TriggerExit(point.GetComponent<Collider>(), tray.GetComponent<Collider>());
        Object.Destroy(tray.gameObject);

        // There is no tray after 9.5 s, and there is one by 10.1 s.
        EngineLoop.Run(9.5f, Play.Frame);
        Assert.Null(TrayOn(Side.LEFT));
        EngineLoop.Run(0.6f, Play.Frame);
        Assert.NotNull(TrayOn(Side.LEFT));
    }

    [Fact]
    public void FailedShiftOffersNoNextLevelButRestartAndMainMenu()
    {
        StartLevelOneShift();
        RunOutTheShift();
        GameObject panel = GameObject.Find("End Of Game Panel");
        // With no customer served, all 8 leave angry, no star is earned and there is no next-level
        // button.
        Assert.Equal("x 8", panel.transform.Find("angryCustomerCountText").GetComponent<TextMeshProUGUI>().text);
        Assert.False(panel.transform.Find("oneStar").gameObject.activeSelf);
        Assert.False(panel.transform.Find("nextLevelButton").gameObject.activeSelf);
        Assert.True(panel.transform.Find("restartLevelButton").gameObject.activeSelf);

        // Restart reloads level data 0 without the panel. The shift is then run out again so that
        // the panel's main-menu button can be pressed.
        Play.Press("restartLevelButton");
        EngineLoop.Run(3f, Play.Frame);
        Assert.Equal(0, Operator.GetActiveSceneController().GetCurrentLevelDataNumber());
        Assert.Null(GameObject.Find("End Of Game Panel"));
        Play.StartShift();
        RunOutTheShift();

        Play.Press("mainMenuButton");
        EngineLoop.Run(3f, Play.Frame);
        Assert.Equal(BuildSceneIndex.MAIN_MENU, Operator.GetGameManager().GetCurrentLevel());
    }

    /// <summary>Runs the clock out, in frames of a tenth of a second to keep the tests fast.</summary>
    static void RunOutTheShift()
    {
        // 451 s at frames of 0.1 s is 4510 frames, ending 1 s past the 450 s clock.
        EngineLoop.Run(451f, 0.1f);
    }

    static void StartLevelOneShift()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        Play.StartShift();
    }

    /// <summary>A finished burger with these parts, cooked: the prefab of that combination, as Burger puts it in place of the last.</summary>
    static GameObject Food(ConstructedFoodTypes parts)
    {
        // The flags enum formats as comma-separated names. Burger therefore loads
        // Prefabs/Food/Burger/BOTTOM_BUN, PATTY, TOP_BUN, the same name BurgerTests sees with
        // (Clone) appended.
        GameObject food = Object.Instantiate(Resources.Load("Prefabs/Food/Burger/" + parts) as GameObject);
        // The new instance is set to COOKED before it is returned.
        food.GetComponent<BurgerType>().SetCookedType(CookedType.COOKED);
        return food;
    }

    /// <summary>
    /// The player puts the food on the customer's side tray, lifts the tray off its spot and sets
    /// it down in the customer's pickup area.
    /// </summary>
    static Tray Serve(CustomerOrder customer, GameObject food)
    {
        // This is always the left tray, which matches the first customer, who stands at counter
        // slot 0.
        Tray tray = TrayOn(Side.LEFT);
        Contacts.TriggerEnter(tray.transform.GetChild(0).GetComponent<Collider>(), food.GetComponent<Collider>());
        // One frame after the food lands, the tray carries its order, such as the CHEESE_BURGER
        // that the wrong-tray test reads.
        EngineLoop.Step(Play.Frame);
        TraySpawnPoint point = Array.Find(Object.FindObjectsOfType<TraySpawnPoint>(), p => p.GetMySide() == Side.LEFT);
        // Leaving the spawn point's trigger counts as lifting the tray. In the respawn test, this
        // exit with no pickup is what starts a new tray.
        Contacts.TriggerExit(point.GetComponent<Collider>(), tray.GetComponent<Collider>());
        Contacts.TriggerStay(tray.GetComponent<Collider>(), customer.transform.Find("Pickup Area").GetComponent<Collider>());
        // The stay contact in the pickup area is judged on the following frame.
        EngineLoop.Step(Play.Frame);
        return tray;
    }
}
