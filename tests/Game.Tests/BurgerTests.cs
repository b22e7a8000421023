/*
 * Drives the level-one kitchen through simulated hands and contacts to check grilling, fire and
 * its alarm, the extinguisher, dispensers, pooled sounds and burger assembly. Each test starts
 * from the constructor's state: the Fire statics are reset, the main menu is entered and level 1
 * is loaded, with no shift started. The static helpers act for the player. They call Hand.Grab and
 * Release and raise trigger, collision and particle contacts through Contacts, then move time on
 * with EngineLoop.Step for one frame or EngineLoop.Run for a span of seconds. The assembly helpers
 * look the Burger up again after each addition, because an accepted item leaves a different Burger
 * object in the scene.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Valve.VR.InteractionSystem;
using Xunit;

public class BurgerTests : GameTest
{
    // Day 1 places the grill station at the east waypoint and the ingredient station at the south-east.
    public BurgerTests()
    {
        // A fresh run of the game has no fire burning; Fire counts them in statics the engine reset keeps.
        typeof(Fire).GetField("firesCurrently", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        // Reset together with the counter and before LoadLevel, so the level is built with both
        // Fire statics in their fresh-run state.
        Fire.intensities = null;
        Play.EnterMainMenu();
        // Level numbers here start at 1. CoreTests shows LoadLevel(3) giving level data number 2,
        // so this is level data 0.
        Play.LoadLevel(1);
    }

    static Collider Col(Component c)
    {
        return c.GetComponent<Collider>();
    }

    static Collider Col(GameObject g)
    {
        return g.GetComponent<Collider>();
    }

    static Hand RightHand()
    {
        return Operator.GetRightHand();
    }

    /// <summary>The button on the fire extinguisher, which the hand holds in to spray.</summary>
    static HoverButton ExtinguisherButton()
    {
        // The button is the extinguisher's child named Button. Presses and releases go to its
        // HoverButton, with the pressing hand as the argument.
        return Object.FindObjectOfType<FireExtinguisher>().transform.Find("Button").GetComponent<HoverButton>();
    }

    static NewBurgerGrill Grill()
    {
        return Object.FindObjectOfType<NewBurgerGrill>();
    }

    static float Expenses()
    {
        // Expenses build up as a negative total. In the dispenser test one patty taken makes it
        // −0.45, and a bottom bun after that makes it −0.75.
        return Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses();
    }

    static BurgerPattySpawn PattyDispenser()
    {
        return GameObject.Find("Patty Dispenser").GetComponent<BurgerPattySpawn>();
    }

    static GameObject FrontPatty()
    {
        return FrontItem(PattyDispenser());
    }

    static GameObject Spawned(string point)
    {
        // The spawn point's current item. It reads null from the moment the item is carried off
        // until a replacement appears, which is within 1.1 s in the dispenser test.
        return (GameObject)Wire.Get(GameObject.Find(point).GetComponent<IngredientSpawnPoint>(), "currentSpawn");
    }

    static GameObject StackTop(string stack)
    {
        // Index 0 is the slice a hand may take. Index 1 lies below it and only becomes index 0
        // once the top slice has left, as the dispenser test checks.
        return ((List<GameObject>)Wire.Get(GameObject.Find(stack).GetComponent<IngredientSpawn>(), "spawnStack"))[0];
    }

    /// <summary>The player takes the front patty out of the dispenser and lays it on the grill.</summary>
    static GameObject PattyOnGrill()
    {
        GameObject patty = FrontPatty();
        Hand hand = RightHand();
        hand.Grab(patty);
        // Leaving the dispenser's trigger is what counts as taking the patty. It charges the
        // patty's cost and makes the dispenser put a new patty at its spawn point.
        Contacts.TriggerExit(Col(PattyDispenser()), Col(patty));
        hand.Release(patty);
        // The grill reacts to the collider of the GrillableItem child, not the patty's own
        // collider, so both the enter here and the exit in LiftOff must use that child.
        Contacts.TriggerEnter(Col(Grill()), Col(patty.GetComponentInChildren<GrillableItem>()));
        return patty;
    }

    static void LiftOff(GameObject patty)
    {
        // Cooking stops once this exit is raised. The lifting test shows the good-cook state
        // holding at 0.5 through 5 s off the grill.
        Contacts.TriggerExit(Col(Grill()), Col(patty.GetComponentInChildren<GrillableItem>()));
    }

    /// <summary>A bottom bun from its spawn point dropped on a plate lying on the counter top.</summary>
    static Burger BunOnPlate()
    {
        GameObject plate = Object.FindObjectOfType<Plate>().gameObject;
        // The plate must touch the counter top before the bun lands on it. A bun dropped on a
        // plate that is not on the counter stays a loose bun and starts no burger.
        Contacts.CollisionEnter(Col(plate), Col(GameObject.Find("Counter Top")));
        Contacts.CollisionEnter(Col(Spawned("Bottom Bun Spawn Point")), Col(plate));
        // One frame lets the new Burger appear before FindObjectOfType looks for it.
        EngineLoop.Step(Play.Frame);
        return Object.FindObjectOfType<Burger>();
    }

    /// <summary>The item lands on the burger; returns the burger now on the counter.</summary>
    static Burger Add(GameObject item, Burger burger)
    {
        Contacts.CollisionEnter(Col(item), Col(burger));
        EngineLoop.Step(Play.Frame);
        // The burger is looked up again rather than returning the argument. An accepted item
        // leaves a new burger named after all its parts plus (Clone), while a refused one leaves
        // the same object, which the tests check with Assert.Same.
        return Object.FindObjectOfType<Burger>();
    }

    static ConstructedFoodTypes Parts(Burger burger)
    {
        return burger.GetComponent<BurgerType>().GetConstructedFoodType();
    }

    static List<GameObject> CookedPatties(int count)
    {
        List<GameObject> patties = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            patties.Add(PattyOnGrill());
            EngineLoop.Run(0.6f, Play.Frame);
        }
        // Worked timing for a count of 3: patty 0 lies on the grill 3 × 0.6 + 11 = 12.8 s, patty 1
        // lies 12.2 s and patty 2 lies 11.6 s. All three fall after the 10.5 s at which the first
        // test sees COOKED and before the 21 s at which it sees BURNT.
        EngineLoop.Run(11f, Play.Frame);
        // Each patty is lifted off so that it stops cooking and cannot reach the burnt stage while
        // a test builds its burger.
        patties.ForEach(LiftOff);
        return patties;
    }

    /// <summary>A fire where the grill is, as a patty left burning makes it.</summary>
    static Fire LightFire()
    {
        // The Group Fire prefab is placed at the grill's position. It is the same prefab a burnt
        // patty turns into, which the first test sees as Group Fire(Clone).
        Object.Instantiate(Resources.Load("Prefabs/Group Fire") as GameObject, Grill().transform.position, Quaternion.identity);
        // One frame lets the fire start, so the alarm is already sounding when the extinguisher
        // test checks it.
        EngineLoop.Step(Play.Frame);
        return Object.FindObjectOfType<Fire>();
    }

    static void Spray(FireExtinguisher extinguisher, Fire fire, int hits)
    {
        GameObject spray = extinguisher.transform.Find("Spray").gameObject;
        for (int i = 0; i < hits; i++)
        {
            // Each call is one particle hit on the fire. The extinguisher test needs 10 hits plus
            // 1 s to shrink flame 0 to about 0.05, and 20 hits in all to put the fire out.
            Contacts.ParticleCollision(spray, fire.gameObject);
        }
    }

    static AudioSource Alarm()
    {
        return Object.FindObjectOfType<FireAlarm>().GetComponent<AudioSource>();
    }

    [Fact]
    public void PattyLeftOnTheGrillCooksBurnsAndCatchesFireWithTheAlarm()
    {
        GameObject patty = PattyOnGrill();
        FoodItem food = patty.GetComponent<FoodItem>();
        Image good = patty.transform.Find("Cook UI/topGoodCook").GetComponent<Image>();
        Image fail = patty.transform.Find("Cook UI/topFailCook").GetComponent<Image>();

        // After 5 s of grill time the patty is still raw and the good bar is half full.
        EngineLoop.Run(5f, Play.Frame);
        Assert.Equal(CookedType.RAW, food.myFoodType.myCookedType);
        Assert.Equal(0.5f, good.fillAmount, 2);
        Assert.Equal("Raw Burger Material", patty.GetComponent<MeshRenderer>().sharedMaterial.name);

        // At 10.5 s in total the patty is cooked, the good bar is full and at least one of the
        // grill station's audio channels is playing.
        EngineLoop.Run(5.5f, Play.Frame);
        Assert.Equal(CookedType.COOKED, food.myFoodType.myCookedType);
        Assert.Equal("Cooked Burger Material", patty.GetComponent<MeshRenderer>().sharedMaterial.name);
        Assert.Equal(1f, good.fillAmount);
        Assert.Contains((List<AudioSource>)Wire.Get(Object.FindObjectOfType<GrillStation>(), "myAudioChannels"), s => s.isPlaying);
        // At 15 s the fail bar is half full.
        EngineLoop.Run(4.5f, Play.Frame);
        Assert.Equal(0.5f, fail.fillAmount, 2);

        // At 21 s the patty is burnt, but there is no fire yet and no alarm.
        EngineLoop.Run(6f, Play.Frame);
        Assert.Equal(CookedType.BURNT, food.myFoodType.myCookedType);
        Assert.Equal("Burnt Burger Material", patty.GetComponent<MeshRenderer>().sharedMaterial.name);
        Assert.Null(Object.FindObjectOfType<Fire>());
        Assert.False(Alarm().isPlaying);

        EngineLoop.Run(10f, Play.Frame);
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null on the plain
        // reference would not detect. At 31 s the patty is gone and a Group Fire has taken its
        // place, with the alarm sound and its light on.
        Assert.True(patty == null);
        Fire fire = Object.FindObjectOfType<Fire>();
        Assert.NotNull(fire);
        Assert.Equal("Group Fire(Clone)", fire.name);
        Assert.True(Alarm().isPlaying);
        Assert.True(Alarm().GetComponent<Light>().enabled);
    }

    [Fact]
    public void ExtinguisherSprayShrinksTheFireUntilItIsGoneAndTheAlarmStops()
    {
        Fire fire = LightFire();
        Assert.True(Alarm().isPlaying);
        FireExtinguisher extinguisher = Object.FindObjectOfType<FireExtinguisher>();
        Hand hand = RightHand();
        hand.Grab(extinguisher.gameObject);

        // Holding the button in sprays, with a pulse in the hand.
        int pulses = hand.hapticAction.Executed.Count;
        ExtinguisherButton().Press(hand);
        Assert.True(extinguisher.transform.Find("Spray").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(pulses + 1, hand.hapticAction.Executed.Count);
        // The first 10 hits, then 1 s for the flames to react.
        Spray(extinguisher, fire, 10);
        EngineLoop.Run(1f, Play.Frame);
        Transform flame = fire.transform.Find("Flames/Flame 0");
        // Flame 0's x scale lies between 0.04 and 0.06, and the fire is still lit, so the alarm
        // keeps sounding.
        Assert.InRange(flame.localScale.x, 0.04f, 0.06f);
        Assert.True(Alarm().isPlaying);

        // Another 10 hits put the fire out: the fire is destroyed and the alarm and its light turn
        // off.
        Spray(extinguisher, fire, 10);
        EngineLoop.Run(1f, Play.Frame);
        Assert.True(fire == null);
        Assert.False(Alarm().isPlaying);
        Assert.False(Alarm().GetComponent<Light>().enabled);

        // Letting go of the button stops the spray's particle system.
        ExtinguisherButton().Release(hand);
        Assert.False(extinguisher.transform.Find("Spray").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void BunCookedPattyCheeseAndTopBunOnAPlateMakeTheCheeseBurgerOrder()
    {
        // One patty, on the grill for 0.6 + 11 = 11.6 s and then lifted off, so it is cooked.
        List<GameObject> patties = CookedPatties(1);
        Burger burger = BunOnPlate();
        Assert.Equal(ConstructedFoodTypes.BOTTOM_BUN, Parts(burger));

        // An accepted patty is hidden (made inactive), and the burger is replaced by one whose
        // name lists its parts.
        burger = Add(patties[0], burger);
        Assert.Equal("BOTTOM_BUN, PATTY(Clone)", burger.name);
        Assert.False(patties[0].activeSelf);
        burger = Add(StackTop("Cheese Stack"), burger);
        burger = Add(Spawned("Top Bun Spawn Point"), burger);

        Assert.Equal("BOTTOM_BUN, PATTY, CHEESE, TOP_BUN(Clone)", burger.name);
        Assert.Equal(CookedType.COOKED, burger.GetComponent<BurgerType>().GetCookedType());
        Assert.Equal(OrderType.CHEESE_BURGER, burger.GetComponent<ConstructedFoodType>().GetOrder());
        Assert.Equal("Cooked Burger Material", burger.GetComponent<MeshRenderer>().sharedMaterial.name);
        // Only one Burger is left after four additions, so each burger that was replaced has been
        // removed.
        Assert.Single(Object.FindObjectsOfType<Burger>());
    }

    [Fact]
    public void DispensersKeepAnItemReadyReplaceATakenOneAndChargeItsCost()
    {
        Hand hand = RightHand();
        BurgerPattySpawn dispenser = PattyDispenser();
        GameObject patty = FrontPatty();
        hand.Grab(patty);
        Contacts.TriggerExit(Col(dispenser), Col(patty));
        // Expenses go from 0 to −0.45 once the grabbed patty leaves the dispenser's trigger.
        Assert.Equal(-0.45f, Expenses(), 3);
        EngineLoop.Run(1f, Play.Frame);
        GameObject next = FrontPatty();
        Assert.NotSame(patty, next);
        // The replacement patty stands at the dispenser's Spawn Point within 1e-4, with its
        // collider enabled.
        Assert.True(Vector3.Distance(dispenser.transform.Find("Spawn Point").position, next.transform.position) < 1e-4f);
        Assert.True(Col(next).enabled);
        hand.Release(patty);

        GameObject bun = Spawned("Bottom Bun Spawn Point");
        Assert.Equal(GameObject.Find("Bottom Bun Spawn Point").transform.position, bun.transform.position);
        hand.Grab(bun);
        Contacts.TriggerExit(Col(GameObject.Find("Bottom Bun Spawn Point")), Col(bun));
        // The bottom bun adds its cost: −0.45 − 0.30 = −0.75.
        Assert.Equal(-0.75f, Expenses(), 3);
        Assert.Null(Spawned("Bottom Bun Spawn Point"));
        // 1.1 s later the spawn point holds a new bun, which is a different object from the one
        // carried off.
        EngineLoop.Run(1.1f, Play.Frame);
        Assert.NotNull(Spawned("Bottom Bun Spawn Point"));
        Assert.NotSame(bun, Spawned("Bottom Bun Spawn Point"));
        hand.Release(bun);

        // The cheese stack moves up a slice after the top slice is carried off, and makes a new one.
        GameObject slice = StackTop("Cheese Stack");
        GameObject below = ((List<GameObject>)Wire.Get(GameObject.Find("Cheese Stack").GetComponent<IngredientSpawn>(), "spawnStack"))[1];
        Assert.False(below.GetComponent<Interactable>().enabled);
        hand.Grab(slice);
        // The top slice counts as carried off when its collision with the slice below ends.
        Contacts.CollisionExit(Col(slice), Col(below));
        EngineLoop.Run(1.2f, Play.Frame);
        Assert.Same(below, StackTop("Cheese Stack"));
        Assert.True(below.GetComponent<Interactable>().enabled);
        // The four cheese FoodItems are the carried slice plus the slices in the stack, including
        // the one made to refill it.
        Assert.Equal(4, System.Array.FindAll(Object.FindObjectsOfType<FoodItem>(), f => f.myFoodType.myFoodIngredientType == BurgerIngredientTypes.CHEESE).Length);

        // A plate carried out of the plate spawn is replaced.
        GameObject plate = Object.FindObjectOfType<Plate>().gameObject;
        // The plate leaves through the collider of its Plate Trigger child, not through the
        // plate's own collider.
        Contacts.TriggerExit(Col(GameObject.Find("Plate Spawn")), Col(plate.transform.Find("Plate Trigger").gameObject));
        EngineLoop.Step(Play.Frame);
        Assert.Equal(2, Object.FindObjectsOfType<Plate>().Length);
    }

    [Fact]
    public void OneShotSoundsReuseThePoolObjectsOnceTheirClipEnds()
    {
        // A copy of the 10 pooled objects, so that after the loop the queue can be checked to hold
        // these same objects rather than new ones.
        List<GameObject> pool = new List<GameObject>(AudioPool.AudioQueue);
        Assert.Equal(10, pool.Count);
        FireExtinguisher extinguisher = Object.FindObjectOfType<FireExtinguisher>();
        Hand hand = RightHand();

        for (int i = 0; i < 6; i++)
        {
            ExtinguisherButton().Press(hand);
            // The object handed out is the only active one in the copy, and the queue drops to 9
            // while it plays.
            GameObject playing = pool.Find(o => o.activeSelf);
            Assert.Equal("FIN_Fire_Ext_Start_01", playing.GetComponent<AudioSource>().clip.name);
            Assert.True(playing.GetComponent<AudioSource>().isPlaying);
            Assert.Equal(9, AudioPool.AudioQueue.Count);
            // Within 0.6 s the start clip has ended and the object is deactivated.
            EngineLoop.Run(0.6f, Play.Frame);
            Assert.False(playing.activeSelf);
            ExtinguisherButton().Release(hand);
            // A release and a further 0.6 s pass before the next press, and this repeats for six
            // rounds.
            EngineLoop.Run(0.6f, Play.Frame);
        }

        Assert.Equal(10, AudioPool.AudioQueue.Count);
        // Every object in the queue at the end is one of the original ten.
        Assert.All(AudioPool.AudioQueue, o => Assert.Contains(o, pool));
    }

    [Fact]
    public void LiftingOrPausingStopsTheCookingAndABurnIsReportedOnce()
    {
        GameObject patty = PattyOnGrill();
        GrillableItem grillable = patty.GetComponentInChildren<GrillableItem>();
        EngineLoop.Run(5f, Play.Frame);

        // Picked up off the grill: the bars clear and the cook time holds.
        Hand hand = RightHand();
        hand.Grab(patty);
        // A stay contact comes while the hand holds the patty, before the exit. Even so, the bars
        // clear and cooking holds.
        Contacts.TriggerStay(Col(Grill()), Col(grillable));
        LiftOff(patty);
        EngineLoop.Run(5f, Play.Frame);
        // The state is still 0.5 after 5 s on the grill and 5 s off it, so only time on the grill
        // counts.
        Assert.Equal(0.5f, grillable.GetGoodCookState(), 2);
        Assert.Equal(0f, patty.transform.Find("Cook UI/topGoodCook").GetComponent<Image>().fillAmount);

        hand.Release(patty);
        Contacts.TriggerEnter(Col(Grill()), Col(grillable));
        // The patty is back on the grill but the game is paused, and 5 more seconds leave the
        // state at 0.5.
        Operator.GetGameManager().PauseGame();
        EngineLoop.Run(5f, Play.Frame);
        Assert.Equal(0.5f, grillable.GetGoodCookState(), 2);
        Operator.GetGameManager().UnPauseGame();

        // 5 s before plus 16 s after unpausing make 21 s of grill time, the same total at which
        // the first test sees BURNT.
        EngineLoop.Run(16f, Play.Frame);
        Assert.True(grillable.IsFailedCook());
        // The burn is counted once for the level, and the grillable carries no BurntFoodAnalytics
        // component afterwards.
        Assert.Equal(1, DataAnalyticsManager.GetBurntBurgersForLevel());
        Assert.Null(grillable.GetComponent<BurntFoodAnalytics>());
    }

    [Fact]
    public void RawPattiesWrongPartsAThirdPattyAndAnythingOnATopBunDoNotJoin()
    {
        // Three cooked patties: two that join the burger and a third that must be refused.
        List<GameObject> cooked = CookedPatties(3);
        // The dispenser's front patty has never been on the grill, so it is raw.
        GameObject raw = FrontPatty();

        // A plate that does not lie on the counter takes no bun.
        GameObject plate = Object.FindObjectOfType<Plate>().gameObject;
        GameObject bun = Spawned("Bottom Bun Spawn Point");
        Contacts.CollisionEnter(Col(bun), Col(plate));
        Assert.True(bun.activeSelf);
        Assert.Null(Object.FindObjectOfType<Burger>());

        Burger burger = BunOnPlate();
        // A raw patty is turned away with an upward push and stays a separate, active object.
        Assert.Same(burger, Add(raw, burger));
        Assert.True(raw.activeSelf);
        Assert.True(raw.GetComponent<Rigidbody>().velocity.y > 0f);
        // Cheese and a top bun are also refused on a bare bottom bun, which keeps only its
        // BOTTOM_BUN part.
        Assert.Same(burger, Add(StackTop("Cheese Stack"), burger));
        Assert.Same(burger, Add(Spawned("Top Bun Spawn Point"), burger));
        Assert.Equal(ConstructedFoodTypes.BOTTOM_BUN, Parts(burger));

        burger = Add(cooked[0], burger);
        burger = Add(cooked[1], burger);
        // Two cooked patties add PATTY and then SECOND_PATTY. A third patty is refused and left
        // active.
        Assert.Equal(ConstructedFoodTypes.BOTTOM_BUN | ConstructedFoodTypes.PATTY | ConstructedFoodTypes.SECOND_PATTY, Parts(burger));
        Assert.Same(burger, Add(cooked[2], burger));
        Assert.True(cooked[2].activeSelf);

        burger = Add(Spawned("Top Bun Spawn Point"), burger);
        Assert.Equal(OrderType.DOUBLE_BURGER, burger.GetComponent<ConstructedFoodType>().GetOrder());
        // Once the top bun closes the burger as a DOUBLE_BURGER, a tomato slice is refused and the
        // order stays the same.
        Assert.Same(burger, Add(StackTop("Tomato Stack"), burger));
        Assert.Equal(OrderType.DOUBLE_BURGER, burger.GetComponent<ConstructedFoodType>().GetOrder());
    }

    [Fact]
    public void ConstructionSpotStartsOneBurgerUntilItIsCarriedOff()
    {
        Collider spot = Col(GameObject.Find("Construction Spot"));
        Hand hand = RightHand();
        GameObject bun = Spawned("Bottom Bun Spawn Point");
        hand.Grab(bun);
        // A bun that enters the spot while still held stays a bun.
        Contacts.TriggerEnter(spot, Col(bun));
        Assert.True(bun.activeSelf);
        hand.Release(bun);
        // After release, the next stay contact turns the bun into a Burger at the spot's position
        // and hides the bun.
        Contacts.TriggerStay(spot, Col(bun));
        Assert.False(bun.activeSelf);
        Burger burger = Object.FindObjectOfType<Burger>();
        Assert.Equal(ConstructedFoodTypes.BOTTOM_BUN, Parts(burger));
        Assert.Equal(spot.transform.position, burger.transform.position);

        // The 1.1 s wait lets the spawn point make a second bun, which no hand holds.
        EngineLoop.Run(1.1f, Play.Frame);
        GameObject second = Spawned("Bottom Bun Spawn Point");
        // While a burger is still on the spot, the second bun changes nothing.
        Contacts.TriggerEnter(spot, Col(second));
        Assert.True(second.activeSelf);
        Assert.Single(Object.FindObjectsOfType<Burger>());

        // Once the burger's collider has left the spot, the same bun starts a second burger as it
        // enters.
        Contacts.TriggerExit(spot, Col(burger));
        Contacts.TriggerEnter(spot, Col(second));
        Assert.False(second.activeSelf);
        Assert.Equal(2, Object.FindObjectsOfType<Burger>().Length);
    }

    [Fact]
    public void ShakenBottleSaucesABurgerRightAfterItsPattyAndOnlyOnce()
    {
        List<GameObject> cooked = CookedPatties(1);
        Burger burger = BunOnPlate();
        KetchupBottle ketchup = GameObject.Find("Ketchup").GetComponent<KetchupBottle>();
        Rigidbody body = ketchup.GetComponent<Rigidbody>();
        ParticleSystem squirt = ketchup.GetComponent<ParticleSystem>();
        RightHand().Grab(ketchup.gameObject);

        // Shaken upright nothing comes out; upside down, a push toward the nozzle that stops squirts once.
        body.velocity = new Vector3(0f, 2f, 0f);
        EngineLoop.Run(0.2f, Play.Frame);
        body.velocity = Vector3.zero;
        EngineLoop.Run(0.1f, Play.Frame);
        Assert.Equal(0, squirt.particleCount);
        // Rotated 180° about x, the bottle is upside down, and the velocity now points toward its
        // nozzle.
        ketchup.transform.rotation = Quaternion.Euler(180f, 0f, 0f);
        body.velocity = new Vector3(0f, -2f, 0f);
        EngineLoop.Run(0.2f, Play.Frame);
        Assert.Equal(0, squirt.particleCount);
        // Stopping after the downward push is what squirts: 5 particles within 0.1 s.
        body.velocity = Vector3.zero;
        EngineLoop.Run(0.1f, Play.Frame);
        Assert.Equal(5, squirt.particleCount);

        // On a bare bun the sauce does not stick; on the patty it does, and a second sauce does not.
        Contacts.ParticleCollision(ketchup.gameObject, burger.gameObject);
        Assert.Same(burger, Object.FindObjectOfType<Burger>());
        burger = Add(cooked[0], burger);
        Contacts.ParticleCollision(ketchup.gameObject, burger.gameObject);
        burger = Object.FindObjectOfType<Burger>();
        // The name shows KETCHUP joined straight after PATTY.
        Assert.Equal("BOTTOM_BUN, PATTY, KETCHUP(Clone)", burger.name);
        // Mustard on a burger that already has a sauce leaves the same object.
        Contacts.ParticleCollision(GameObject.Find("Mustard"), burger.gameObject);
        Assert.Same(burger, Object.FindObjectOfType<Burger>());

        burger = Add(Spawned("Top Bun Spawn Point"), burger);
        // The sauced burger, closed with a top bun, becomes the KETCHUP_BURGER order.
        Assert.Equal(OrderType.KETCHUP_BURGER, burger.GetComponent<ConstructedFoodType>().GetOrder());
    }

    [Fact]
    public void PausedSprayMissesAndFiresAfterARestartOrAPutOutFireStillRingAndDim()
    {
        Fire fire = LightFire();
        FireExtinguisher extinguisher = Object.FindObjectOfType<FireExtinguisher>();
        // With the spray on and the game paused, the 20 hits that would otherwise put out a fire
        // leave it burning.
        ExtinguisherButton().Press(RightHand());
        Operator.GetGameManager().PauseGame();
        Spray(extinguisher, fire, 20);
        Operator.GetGameManager().UnPauseGame();
        EngineLoop.Run(1f, Play.Frame);
        Assert.False(fire == null);

        // The level is restarted from the pause menu with the fire burning.
        Play.Press("Restart Option");
        Play.Settle();
        // After the restart has settled, the fire from before the restart reads as destroyed.
        Assert.True(fire == null);

        // The room light is one of the scene's lights that fires dim.
        Light room = GameObject.Find("Room Light").GetComponent<Light>();
        // The restarted level has its own extinguisher, so it and its button are found and pressed
        // again.
        extinguisher = Object.FindObjectOfType<FireExtinguisher>();
        ExtinguisherButton().Press(RightHand());
        // Two rounds check that the light dims again and is restored again for a second fire in
        // the same level.
        for (int i = 0; i < 2; i++)
        {
            fire = LightFire();
            // A burning fire sets the room light to 0.2, and once it is out the light returns to
            // 1.
            Assert.Equal(0.2f, room.intensity);
            Spray(extinguisher, fire, 20);
            EngineLoop.Run(1f, Play.Frame);
            Assert.True(fire == null);
            Assert.False(Alarm().isPlaying);
            Assert.Equal(1f, room.intensity);
        }
    }
}
