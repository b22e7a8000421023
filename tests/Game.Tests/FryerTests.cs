/*
 * Drives the day 4 fry station through its whole chain: a basket loaded at the fry spawn, cooked
 * in the oil by game time, tipped into the hopper, then fry boxes bought at their spawns, filled
 * from the pile and set on a tray. Contacts are reported by hand through Contacts, and time is
 * advanced through EngineLoop, so each test fixes its own order of enters, stays, exits and steps.
 * Private state is read by field name through Wire.Get. Expenses are checked as the scene's
 * running total, so every charge made within a test adds to the expected figure.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valve.VR.InteractionSystem;
using Xunit;

/// <summary>
/// Each test gets a fresh boot from GameTest and then this constructor's level load, so no basket,
/// hopper count or expense carries over from another test.
/// </summary>
public class FryerTests : GameTest
{
    // Day 4 places the fry station at the west waypoint.
    public FryerTests()
    {
        // The level is loaded from the main menu, the same order MenuTests follows before each
        // LoadLevel.
        Play.EnterMainMenu();
        Play.LoadLevel(4);
    }

    static CookingState State(FryBasket basket)
    {
        // Reads the basket's private cooking state by field name, so renaming that field breaks
        // every state assertion at run time rather than at compile time.
        return (CookingState)Wire.Get(basket, "currentCookingState");
    }

    static Collider Col(Component c)
    {
        // Used on components and also on a box's transform, which stands for its GameObject; the
        // collider is looked up on that GameObject.
        return c.GetComponent<Collider>();
    }

    // Cooking goes by game time, not frames, so longer spans run in coarser frames.
    const float Coarse = 0.1f;

    /// <summary>Frames of game time with the basket resting in the oil, as the physics step reports it.</summary>
    static void Fry(FryBasket basket, FryOil oil, float seconds)
    {
        // Each pass reports the basket as still touching the oil and then advances 0.1 s of game
        // time, so a 5 s call is about fifty report-and-step pairs.
        for (float t = 0f; t < seconds; t += Coarse)
        {
            Contacts.TriggerStay(Col(basket), Col(oil));
            EngineLoop.Step(Coarse);
        }
    }

    /// <summary>The station's basket, loaded at the fry spawn and put into the oil.</summary>
    static FryBasket LoadAndDrop(FryOil oil)
    {
        // FindObjectOfType gives one basket; calling this twice, as the spill test does, reloads
        // and charges that same basket again, -0.4 each time and -0.8 in all.
        FryBasket basket = Object.FindObjectOfType<FryBasket>();
        // The spawn comes before the oil so the basket is already loaded when it enters; an empty
        // basket in the oil stays in the NONE state.
        Contacts.TriggerEnter(Col(basket), Col(Object.FindObjectOfType<FrySpawn>()));
        Contacts.TriggerEnter(Col(basket), Col(oil));
        return basket;
    }

    [Fact]
    public void PlacedStationSpawnsABasketThatTheFrySpawnLoadsForItsCost()
    {
        FryStation station = Object.FindObjectOfType<FryStation>();
        // The station counts as placed when its GameObject is in the scene controller's private
        // sceneObjects list.
        Assert.Contains(station.gameObject, (List<GameObject>)Wire.Get(Operator.GetActiveSceneController(), "sceneObjects"));
        FryBasket basket = Object.FindObjectOfType<FryBasket>();
        Assert.NotNull(basket);
        // A fresh basket sits at the station's Basket Spawn Point child and starts empty.
        Assert.Equal(station.transform.Find("Fryer/Basket Spawn Point").position, basket.transform.position);
        Assert.False(basket.isBasketFilled());

        FrySpawn spawn = Object.FindObjectOfType<FrySpawn>();
        // Entering the fry spawn's trigger is enough to load the basket; no stay or frame step is
        // needed.
        Contacts.TriggerEnter(Col(basket), Col(spawn));

        Assert.True(basket.isBasketFilled());
        Assert.Equal(CookingState.UNCOOKED, State(basket));
        // One load costs 0.4, booked as a negative expense; the 3 is the decimal precision of the
        // comparison.
        Assert.Equal(-0.4f, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses(), 3);
        // The spawn's label shows the same amount in currency format, so the expected text follows
        // the current culture.
        Assert.Equal((-0.4f).ToString("C2"), spawn.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
    }

    [Fact]
    public void BasketInTheOilCooksWithGameTimeBurnsAndPausesWithTheGame()
    {
        FryOil oil = Object.FindObjectOfType<FryOil>();
        FryBasket basket = LoadAndDrop(oil);
        // The material name on Fries A tracks the cooking state: Uncooked, Cooked, then Burnt
        // Fries.
        MeshRenderer fries = basket.transform.Find("Fries A").GetComponent<MeshRenderer>();
        Assert.Equal("Uncooked Fries", fries.sharedMaterial.name);

        // 5 s in the oil starts cooking but is short of done, and the oil's sound plays while a
        // loaded basket cooks.
        Fry(basket, oil, 5f);
        Assert.Equal(CookingState.COOKING, State(basket));
        Assert.True(oil.GetComponent<AudioSource>().isPlaying);

        // While paused, 30 s of reported contact adds nothing: the state stays COOKING and the
        // sound stops.
        Operator.GetGameManager().PauseGame();
        Fry(basket, oil, 30f);
        Assert.Equal(CookingState.COOKING, State(basket));
        Assert.False(oil.GetComponent<AudioSource>().isPlaying);
        Operator.GetGameManager().UnPauseGame();

        // After unpausing, 6 s more makes 11 s of cooking time, enough for GOOD_FINISH; the hopper
        // tests use a fresh 11 s for the same result.
        Fry(basket, oil, 6f);
        Assert.Equal(CookingState.GOOD_FINISH, State(basket));
        Assert.Equal("Cooked Fries", fries.sharedMaterial.name);
        Assert.Equal(0, DataAnalyticsManager.GetBurntFriesForLevel());

        // 10 s more, 21 s in all, burns the fries and fills the fail timer image to 1.
        Fry(basket, oil, 10f);
        Assert.Equal(CookingState.BAD_FINISH, State(basket));
        Assert.Equal("Burnt Fries", fries.sharedMaterial.name);
        Assert.Equal(1f, basket.transform.Find("Fail Cook Timer").GetComponent<Image>().fillAmount);
        // After a further 5 s in the oil the burnt count reads exactly one, so a basket that stays
        // burnt is counted once.
        Fry(basket, oil, 5f);
        Assert.Equal(1, DataAnalyticsManager.GetBurntFriesForLevel());
    }

    [Fact]
    public void CookedFriesTippedIntoTheHopperFillItUpToItsMaximumWithPilesByThreshold()
    {
        FryOil oil = Object.FindObjectOfType<FryOil>();
        FryHopper hopper = Object.FindObjectOfType<FryHopper>();
        FryBasket basket = LoadAndDrop(oil);
        // 11 s cooks the load to GOOD_FINISH, and the basket is lifted out before it is tipped
        // over the hopper.
        Fry(basket, oil, 11f);
        Contacts.TriggerExit(Col(basket), Col(oil));

        // Tipped about 120 degrees over the hopper: far enough to pour, not far enough to spill.
        basket.transform.rotation = Quaternion.Euler(120f, 0f, 0f);
        // One stay over the hopper plus one frame pours the load: a basket holds 20 fries, and the
        // basket is left empty.
        Contacts.TriggerStay(Col(basket), Col(hopper));
        EngineLoop.Step(Play.Frame);

        Assert.Equal(20u, hopper.GetCurrentFries());
        Assert.False(basket.isBasketFilled());
        Assert.True(hopper.transform.Find("Small Fry Pile").gameObject.activeSelf);
        // At 20 fries the medium box prompt shows and the large one does not.
        Assert.True(hopper.transform.Find("Medium Box Prompt").gameObject.activeSelf);
        Assert.False(hopper.transform.Find("Large Box Prompt").gameObject.activeSelf);

        // 20 more make 40, and the large pile replaces the small one.
        hopper.AddFries(20);
        Assert.True(hopper.transform.Find("Large Fry Pile").gameObject.activeSelf);
        Assert.False(hopper.transform.Find("Small Fry Pile").gameObject.activeSelf);
        // 40 + 50 would be 90, but the count stops at 60, the hopper's maximum.
        hopper.AddFries(50);
        Assert.Equal(60u, hopper.GetCurrentFries());
    }

    [Fact]
    public void FryBoxIsChargedFillsFromThePileAndCountsAsSmallFriesOnATray()
    {
        // A box spawn puts out a box about a second after the level starts, so 1.1 s is run first.
        EngineLoop.Run(1.1f, Play.Frame);
        FryBoxSpawn spawn = GameObject.Find("Small Fry Box Spawn").GetComponent<FryBoxSpawn>();
        // The box waiting at the spawn is read from the spawn's private field.
        GameObject box = (GameObject)Wire.Get(spawn, "currentPickupObject");
        Assert.NotNull(box);
        Hand hand = Operator.GetRightHand();

        hand.Grab(box);
        // Taking the box out of its spawn's trigger charges for it: 0.25 for a small box.
        Contacts.TriggerExit(Col(box.transform), Col(spawn));
        Assert.Equal(-0.25f, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses(), 3);

        FryHopper hopper = Object.FindObjectOfType<FryHopper>();
        hopper.AddFries(20);
        FryPile pile = Object.FindObjectOfType<FryPile>();
        // Held still off the pile's centre the box stays empty; dragged 0.3 through the pile it fills.
        box.transform.position = pile.transform.position + new Vector3(0.2f, 0f, 0f);
        // An enter and two stays with the box not moving leave it empty.
        Contacts.TriggerEnter(Col(box.transform), Col(pile));
        Contacts.TriggerStay(Col(box.transform), Col(pile));
        Contacts.TriggerStay(Col(box.transform), Col(pile));
        Assert.False(box.GetComponent<FryBox>().IsFilled());
        // Moving from +0.2 to -0.1 along x is the 0.3 drag through the pile; one stay then fills
        // the box.
        box.transform.position = pile.transform.position - new Vector3(0.1f, 0f, 0f);
        Contacts.TriggerStay(Col(box.transform), Col(pile));

        Assert.True(box.GetComponent<FryBox>().IsFilled());
        // A small box takes 10 of the hopper's 20 fries and shows its Fries mesh.
        Assert.Equal(10u, hopper.GetCurrentFries());
        Assert.True(box.transform.Find("Fries").GetComponent<MeshRenderer>().enabled);

        // CounterTray starts the shift and waits for the first customer, which is when the left
        // tray is set out.
        Tray tray = CounterTray();
        Collider slot = tray.transform.Find("Tray Trigger 1").GetComponent<Collider>();
        Contacts.TriggerEnter(Col(box.transform), slot);
        // While the hand still holds the box, entering the tray slot places nothing.
        Assert.Equal(OrderType.NONE, tray.orderCarrying);
        hand.Release(box);
        // Once released and staying in the slot, the box is taken as a small fries order and
        // parented to the tray.
        Contacts.TriggerStay(Col(box.transform), slot);

        Assert.Equal(OrderType.FRIES_SMALL, tray.orderCarrying);
        Assert.Same(tray.transform, box.transform.parent);
    }

    [Fact]
    public void OilCooksOnlyALoadedBasketAndStopsWhenItIsLiftedOut()
    {
        FryOil oil = Object.FindObjectOfType<FryOil>();
        FrySpawn spawn = Object.FindObjectOfType<FrySpawn>();
        FryBasket basket = Object.FindObjectOfType<FryBasket>();

        // An empty basket set down in the oil is snapped into place but never cooks.
        Contacts.TriggerEnter(Col(basket), Col(oil));
        // 12 s is past the 11 s that cooks a load, yet the empty basket stays NONE and the oil
        // stays silent.
        Fry(basket, oil, 12f);
        Assert.Equal(CookingState.NONE, State(basket));
        Assert.False(oil.GetComponent<AudioSource>().isPlaying);
        // The empty basket is still snapped to the oil's Basket Attach Point.
        Assert.Equal(oil.transform.Find("Basket Attach Point").position, basket.transform.position);
        Contacts.TriggerExit(Col(basket), Col(oil));

        // A loaded basket passes through the fry spawn again without a reload or a second charge.
        Contacts.TriggerEnter(Col(basket), Col(spawn));
        // The second entry finds the basket already loaded, so the total stays at one load's 0.4.
        Contacts.TriggerEnter(Col(basket), Col(spawn));
        Assert.Equal(-0.4f, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses(), 3);

        Contacts.TriggerEnter(Col(basket), Col(oil));
        Fry(basket, oil, 5f);
        Contacts.TriggerExit(Col(basket), Col(oil));
        // With the basket out of the oil, 20 s more would make 25 s, past the 21 s that burns a
        // load, yet it stays COOKING and the sound is off.
        EngineLoop.Run(20f, Coarse);
        Assert.Equal(CookingState.COOKING, State(basket));
        Assert.False(oil.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void OnlyCookedFriesReachTheHopperAndATurnedOverBasketSpills()
    {
        FryOil oil = Object.FindObjectOfType<FryOil>();
        FryHopper hopper = Object.FindObjectOfType<FryHopper>();
        FryBasket basket = LoadAndDrop(oil);
        // Lifted out at once, so the fries are still UNCOOKED.
        Contacts.TriggerExit(Col(basket), Col(oil));

        // Uncooked fries poured over the hopper are thrown away.
        basket.transform.rotation = Quaternion.Euler(120f, 0f, 0f);
        // Poured uncooked, the basket empties but the hopper count stays 0.
        Contacts.TriggerStay(Col(basket), Col(hopper));
        Assert.False(basket.isBasketFilled());
        Assert.Equal(0u, hopper.GetCurrentFries());

        // Cooked fries held on their side over the hopper stay in the basket; turned over anywhere they spill.
        basket.transform.rotation = Quaternion.identity;
        // The basket is set upright first; it is the same basket as before, loaded and charged a
        // second time.
        LoadAndDrop(oil);
        Fry(basket, oil, 11f);
        Contacts.TriggerExit(Col(basket), Col(oil));
        // On its side at 90 degrees over the hopper, with a frame run, nothing pours and the fries
        // stay GOOD_FINISH.
        basket.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Contacts.TriggerStay(Col(basket), Col(hopper));
        EngineLoop.Step(Play.Frame);
        Assert.Equal(CookingState.GOOD_FINISH, State(basket));
        // At 180 degrees the load spills with no hopper contact reported, and the hopper still
        // holds 0.
        basket.transform.rotation = Quaternion.Euler(180f, 0f, 0f);
        EngineLoop.Step(Play.Frame);
        Assert.False(basket.isBasketFilled());
        Assert.Equal(0u, hopper.GetCurrentFries());
        // Two loads at 0.4 each make -0.8; neither the discarded nor the spilled load is refunded.
        Assert.Equal(-0.8f, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses(), 3);
    }

    [Fact]
    public void BoxesWaitForEnoughFriesForTheirSizeAndLargeFriesGoOnATray()
    {
        EngineLoop.Run(1.1f, Play.Frame);
        FryHopper hopper = Object.FindObjectOfType<FryHopper>();
        FryPile pile = Object.FindObjectOfType<FryPile>();
        // Ten fries to start, fewer than either box needs.
        hopper.AddFries(10);
        Dictionary<string, GameObject> boxes = new Dictionary<string, GameObject>();
        foreach (string size in new[] { "Medium", "Large" })
        {
            FryBoxSpawn spawn = GameObject.Find(size + " Fry Box Spawn").GetComponent<FryBoxSpawn>();
            boxes[size] = (GameObject)Wire.Get(spawn, "currentPickupObject");
            // Leaving each spawn's trigger charges for the box; the medium and large boxes
            // together cost 1.45.
            Contacts.TriggerExit(Col(boxes[size].transform), Col(spawn));
            // Each box enters the pile 0.5 off centre and is then moved to the centre, so the move
            // is already made before the stays come.
            boxes[size].transform.position = pile.transform.position + new Vector3(0.5f, 0f, 0f);
            Contacts.TriggerEnter(Col(boxes[size].transform), Col(pile));
            boxes[size].transform.position = pile.transform.position;
        }
        Assert.Equal(-1.45f, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses(), 3);

        // Ten fries are too few for either box; once there are enough, the next step fills it.
        Contacts.TriggerStay(Col(boxes["Medium"].transform), Col(pile));
        Assert.False(boxes["Medium"].GetComponent<FryBox>().IsFilled());
        hopper.AddFries(10);
        // With 20 fries the large box stays empty, while the medium one then takes all 20.
        Contacts.TriggerStay(Col(boxes["Large"].transform), Col(pile));
        Contacts.TriggerStay(Col(boxes["Medium"].transform), Col(pile));
        Assert.False(boxes["Large"].GetComponent<FryBox>().IsFilled());
        Assert.True(boxes["Medium"].GetComponent<FryBox>().IsFilled());
        Assert.Equal(0u, hopper.GetCurrentFries());
        // 30 more, and the large box fills, taking all 30.
        hopper.AddFries(30);
        Contacts.TriggerStay(Col(boxes["Large"].transform), Col(pile));
        Assert.True(boxes["Large"].GetComponent<FryBox>().IsFilled());
        Assert.Equal(0u, hopper.GetCurrentFries());

        Tray tray = CounterTray();
        // The large box is not held, so the trigger enter alone places it on the tray.
        Contacts.TriggerEnter(Col(boxes["Large"].transform), tray.transform.Find("Tray Trigger 1").GetComponent<Collider>());
        Assert.Equal(OrderType.FRIES_LARGE, tray.orderCarrying);
        // The test expects this exact local scale for a large box on the tray.
        Assert.Equal(new Vector3(2.22f, 80f, 2.85f), boxes["Large"].transform.localScale);

        // Each spawn puts out its next box a second after the last one was taken.
        EngineLoop.Run(1.1f, Play.Frame);
        // The medium spawn, emptied at the start, has a box again after 1.1 s.
        Assert.NotNull(Wire.Get(GameObject.Find("Medium Fry Box Spawn").GetComponent<FryBoxSpawn>(), "currentPickupObject"));
    }
}
