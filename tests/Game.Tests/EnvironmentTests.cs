/*
 * Drives scenes through the Play, EngineLoop and Contacts helpers and checks the restaurant's
 * ambient life: worker bots, diners and crowd noise, passers-by, customer animation, sound, light,
 * posters, trash trays, analytics reports and the automatic door. Each fact starts from the main
 * menu and loads its own level, so no state carries between tests. Private fields are read by name
 * through Wire.Get, so renaming such a field in the game breaks the cast in the matching helper or
 * test. The static helpers below turn hierarchy names, prefab fields and recorded analytics into
 * values the asserts compare.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Valve.VR.InteractionSystem;
using Xunit;

public class EnvironmentTests : GameTest
{
    // ---- the jobs ----

    [Fact]
    public void WorkerBotsComeOutOnTheirTimedQueueOnlyOnceTheShiftStarts()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(3);
        // Fifty idle seconds are longer than the latest first appearance after a shift starts (45
        // s). An empty result here therefore shows that the bot queue waits for StartShift, not
        // merely for time.
        EngineLoop.Run(50f, Idle);
        Assert.Empty(Object.FindObjectsOfType<EnvironmentBot>());

        Play.StartShift();
        EngineLoop.Run(50f, Idle);

        // The first bot comes out 20 to 45 seconds in; the next at least 38 seconds after it.
        EnvironmentBot bot = Assert.Single(Object.FindObjectsOfType<EnvironmentBot>());
        // The bot's animator "Action" integer must be one of these six values.
        Assert.Contains(bot.GetComponent<Animator>().GetInteger("Action"), new[] { 1, 2, 3, 4, 10, 20 });

        // In a shift each bot is used once: its animation's end removes it.
        Contacts.AnimationEvent(bot.gameObject, "SelfDestruct");
        EngineLoop.Run(0.2f, Play.Frame);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the bot
        // was destroyed. On the menu the same event only hides the bot.
        Assert.True(bot == null);
    }

    [Fact]
    public void DinersFillTheMenuTablesAndTheCrowdNoiseFollowsEachSide()
    {
        Play.EnterMainMenu();
        TableAmbiance ambiance = Object.FindObjectOfType<TableAmbiance>();
        // The casts fail if these private fields change type or name.
        List<GameObject> left = (List<GameObject>)Wire.Get(ambiance, "leftSideTables");
        List<GameObject> right = (List<GameObject>)Wire.Get(ambiance, "rightSideTables");

        int total = 0;
        foreach (EnvironmentTable table in Object.FindObjectsOfType<EnvironmentTable>())
        {
            List<Transform> seats = (List<Transform>)Wire.Get(table, "customerWaypoints");
            foreach (EnvironmentCustomer diner in table.GetComponentsInChildren<EnvironmentCustomer>())
            {
                total++;
                Assert.Same(table.transform, diner.transform.parent);
                // A diner counts as seated only if it matches one waypoint in both position and
                // rotation.
                Assert.Contains(seats, s => s.position == diner.transform.position && s.rotation == diner.transform.rotation);
                AssertLookAndHatFollowOneType(diner);
            }
        }
        // Each seat of the menu has a 30% chance of a diner: 16 seats.
        Assert.InRange(total, 1, 15);

        AudioSource leftCrowd = (AudioSource)Wire.Get(ambiance, "leftAmbiance");
        AudioSource rightCrowd = (AudioSource)Wire.Get(ambiance, "rightAmbiance");
        // Each side's crowd volume is its seated diners over 8. For example, 3 diners on the left
        // give 0.375, compared to four decimals.
        Assert.Equal(Seated(left) / 8f, leftCrowd.volume, 4);
        Assert.Equal(Seated(right) / 8f, rightCrowd.volume, 4);
        Assert.True(leftCrowd.isPlaying && rightCrowd.isPlaying);
    }

    [Fact]
    public void PassersByWalkAcrossTheStreetInTheirLanesAndReturnToThePool()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        OutsideCustomerQueue street = Object.FindObjectOfType<OutsideCustomerQueue>();
        // The pool fills over the first second; the first passer-by sets off 1 to 13.5 seconds later.
        EngineLoop.Run(16f, Play.Frame);

        // Picks the first lane slot that has a body assigned; slots without one are skipped.
        OutsideCustomer walker = Lanes(street).First(c => c.customerObject != null);
        GameObject body = walker.customerObject;
        Assert.True(body.activeSelf);
        // The body walks in one of eight lanes, 3 units apart from z 23 to 44.
        Assert.Contains(body.transform.position.z, new[] { 23f, 26f, 29f, 32f, 35f, 38f, 41f, 44f });
        float x = body.transform.position.x;
        EngineLoop.Run(0.5f, Play.Frame);
        // Half a second moves the body by half its speed, with the sign set by its direction. For
        // example, moveSpeed 4 moving left from x 2 ends near x 0.
        Assert.Equal(x + (walker.isCustomerMovingLeft ? -0.5f : 0.5f) * walker.moveSpeed, body.transform.position.x, 1);

        // Steps frame by frame until no lane holds this body, or 15 seconds pass; in the second
        // case the asserts below fail.
        for (float t = 0f; t < 15f && Lanes(street).Any(c => c.customerObject == body); t += Play.Frame)
        {
            EngineLoop.Step(Play.Frame);
        }
        Assert.False(body.activeSelf);
        // The body is put away only once it is past 15 units on the side it walked toward.
        Assert.True(walker.isCustomerMovingLeft ? body.transform.position.x < -15f : body.transform.position.x > 15f);
        Assert.Contains(body, (List<GameObject>)Wire.Get(street, "availableCustomers"));
    }

    [Fact]
    public void CustomerAnimationFollowsMovingStoppingAndWaitingAndTheDepartureTriggerRemovesThem()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        Play.StartShift();
        CustomerMovement customer = null;
        // Polls each frame until a customer exists. There is no timeout, so a level that never
        // spawns one leaves the test looping.
        while (customer == null)
        {
            EngineLoop.Step(Play.Frame);
            customer = Object.FindObjectOfType<CustomerMovement>();
        }
        // Gives the new customer one more update before its animator is read.
        EngineLoop.Step(Play.Frame);
        // The model shown for the customer's type animates.
        Animator animator = customer.GetComponentInChildren<CustomerAnimationController>().GetComponent<Animator>();
        Assert.True(customer.IsMovingToPosition());
        // While the customer walks, the animator runs at a fixed 0.35.
        Assert.Equal(0.35f, animator.speed);

        // Waiting for the order at the counter: the less time is left, the faster the animation.
        CustomerOrder order = ArrivedCustomer(0);
        Assert.Same(customer.transform, order.transform.parent);
        EngineLoop.Run(5f, Play.Frame);
        float ratio = (float)Wire.Get(order, "currentWaitTime") / (float)Wire.Get(order, "maxWaitTime");
        Assert.InRange(ratio, 0.05f, 0.95f);
        // Speed goes from 1.25 down to 0.20 as the ratio rises. A ratio of 0.5 gives 0.725,
        // checked to two decimals; the range check above keeps the ratio away from either end.
        Assert.Equal(Mathf.Lerp(1.25f, 0.20f, ratio), animator.speed, 2);

        // The level's departure trigger takes the whole customer away.
        Collider departure = GameObject.Find("Departure Trigger").GetComponent<Collider>();
        // The trigger is hit by the order's collider, which is a child of the customer, yet the
        // whole customer object is destroyed.
        Contacts.TriggerEnter(departure, order.GetComponent<Collider>());
        EngineLoop.Step(Play.Frame);
        Assert.True(customer == null);
    }

    [Fact]
    public void LightPostersTrashBinAndAmbienceDressTheRestaurant()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);

        // The street ambience fades in over five seconds to the level it was set at (0.6).
        AudioSource ambience = Object.FindObjectOfType<AmbientSound>().GetComponent<AudioSource>();
        Assert.True(ambience.isPlaying);
        float volume = ambience.volume;
        Assert.InRange(volume, 0.01f, 0.5f);
        EngineLoop.Run(1f, Play.Frame);
        // Reaching 0.6 over five seconds is 0.12 per second, so one second adds 0.12.
        Assert.Equal(volume + 0.12f, ambience.volume, 2);
        EngineLoop.Run(5f, Play.Frame);
        // After five more seconds the volume rests at 0.6 rather than rising past it.
        Assert.Equal(0.6f, ambience.volume, 2);

        Transform light = GameObject.Find("Alarm Light").transform;
        float angle = light.eulerAngles.y;
        EngineLoop.Run(0.2f, Play.Frame);
        // 50° in 0.2 s is 250° a second. The modulo matches eulerAngles, which wraps into 0 to
        // 360.
        Assert.Equal((angle + 50f) % 360f, light.eulerAngles.y, 1);

        AssertAtMostOnePosterASideNotTheSame(Children("Wall Posters", "Left Poster"), Children("Wall Posters", "Right Poster"));

        foreach (string side in new[] { "Left Tray", "Right Tray" })
        {
            List<GameObject> trays = Children("Trash Bin", side);
            int shown = trays.Count(t => t.activeSelf);
            Assert.InRange(shown, 1, trays.Count);
            // Shown trays form a prefix of the children. With 4 trays and 2 shown, the order must
            // be on, on, off, off.
            Assert.All(trays, t => Assert.Equal(trays.IndexOf(t) < shown, t.activeSelf));
        }
    }

    [Fact]
    public void FoodHittingACustomerTheDistanceThrownAPulledAndALaunchedItemAreEachReportedOnce()
    {
        // Day 5 has the grill's patties and the fryer's oil.
        Play.EnterMainMenu();
        Play.LoadLevel(5);
        Play.StartShift();
        CustomerOrder customer = ArrivedCustomer(0);

        // A patty pulled out of the grill's dispenser is reported once, however often it leaves it.
        Hand hand = Operator.GetRightHand();
        BurgerPattySpawn dispenser = GameObject.Find("Patty Dispenser").GetComponent<BurgerPattySpawn>();
        GameObject food = FrontItem(dispenser);
        hand.Grab(food);
        // Three exits, two back to back and one a second later, still count as a single pull in
        // the per-level report checked at the end.
        Contacts.TriggerExit(food.GetComponent<Collider>(), dispenser.GetComponent<Collider>());
        Contacts.TriggerExit(food.GetComponent<Collider>(), dispenser.GetComponent<Collider>());
        EngineLoop.Run(1f, Play.Frame);
        Contacts.TriggerExit(food.GetComponent<Collider>(), dispenser.GetComponent<Collider>());

        Contacts.CollisionEnter(customer.GetComponent<Collider>(), food.GetComponent<Collider>());
        Contacts.CollisionEnter(customer.GetComponent<Collider>(), food.GetComponent<Collider>());
        // Two hits by the same patty produce exactly one event, whose value joins the customer's
        // type with the food name.
        Assert.Equal(new object[] { customer.GetMyCustomerType() + " <- BURGER PATTY" }, Events("Customer hit by Food", "Customer"));

        food.transform.position = new Vector3(0f, 1f, 0f);
        hand.Release();
        food.transform.position = new Vector3(3f, 0f, 4f);
        food.GetComponent<Rigidbody>().Sleep();
        EngineLoop.Step(Play.Frame);
        hand.Grab(food);
        hand.Release();
        EngineLoop.Step(Play.Frame);
        // The patty is let go at (0,1,0) and comes to rest at (3,0,4), a distance of √(9+1+16) =
        // √26 ≈ 5.099 m. Grabbing and releasing it again at rest adds no second event.
        Assert.Equal(new object[] { "BURGER PATTY : 5.099m" }, Events("Food Thrown Distance", "Food Item"));

        // Dropped into the fryer's oil, the patty is launched straight up and removed 30 s later.
        Collider oil = Object.FindObjectOfType<FryOil>().GetComponent<Collider>();
        Contacts.TriggerEnter(food.GetComponent<Collider>(), oil);
        Contacts.TriggerEnter(food.GetComponent<Collider>(), oil);
        Assert.Equal(new Vector3(0f, 5.5f, 0f), food.GetComponent<Rigidbody>().velocity);
        Assert.False(food.GetComponent<Rigidbody>().useGravity);
        Assert.NotNull(food.transform.Find("Rocket Particles(Clone)"));
        // Entering the oil twice launches the patty once: one upward velocity, gravity off, one
        // rocket particle child and one event.
        Assert.Equal(new object[] { "BURGER PATTY" }, Events("Food Items Launched", "Food"));
        EngineLoop.Run(29.5f, 0.1f);
        // Unity's implicit bool is false once the object is destroyed, so the patty still exists
        // at 29.5 s and is gone by 30.5 s.
        Assert.True(food);
        EngineLoop.Run(1f, 0.1f);
        Assert.False(food);

        // The level's pulled and launched items are reported when it ends, here by going back to the menu.
        Play.Press("Main Menu Option");
        // Settle lets the return to the menu finish, which is when the per-level reports are
        // recorded.
        Play.Settle();
        Assert.Equal(new object[] { "4 : BURGER PATTY - 1" }, Events("Pulled Food Items Per Level", "Level"));
        Assert.Equal(new object[] { "4 : BURGER PATTY - 1" }, Events("Food Items Launched Out Per Level", "Level - Food"));
    }

    // ---- the rules those jobs rest on ----

    [Fact]
    public void EachTypeShowsItsOwnLookAndHatColour()
    {
        foreach (CustomerTypes type in new[] { CustomerTypes.DEFAULT, CustomerTypes.IMPATIENT, CustomerTypes.LAX, CustomerTypes.GENEROUS, CustomerTypes.STINGY })
        {
            // Each type is applied to a fresh copy of the diner prefab.
            EnvironmentCustomer diner = Object.Instantiate(Prefabs.Diner()).GetComponent<EnvironmentCustomer>();
            diner.UpdateCharacter(type);
            Assert.Equal(HatColour(type), Hat(diner));
            GameObject shown = Assert.Single(Looks(diner), look => look.activeSelf);
            // A stingy diner's look is not checked, only its hat colour.
            if (type != CustomerTypes.STINGY)
            {
                Assert.Equal(LookOf(type), shown.name);
            }
        }
    }

    [Fact]
    public void MenuBotsOnlyHideWhenDoneAndComeBackLater()
    {
        Play.EnterMainMenu();
        EngineLoop.Run(50f, Idle);
        EnvironmentBot bot = Assert.Single(Object.FindObjectsOfType<EnvironmentBot>());
        Contacts.AnimationEvent(bot.gameObject, "SelfDestruct");
        EngineLoop.Run(0.2f, Play.Frame);
        // The menu bot still exists (Unity null check) but is inactive, unlike the destroyed bot
        // of a shift.
        Assert.True(bot != null);
        Assert.False(bot.gameObject.activeSelf);

        // Back in the pool: each menu bot comes out again 30 to 45 seconds after the one before.
        for (int second = 0; second < 95 && !bot.gameObject.activeSelf; second++)
        {
            EngineLoop.Run(1f, Idle);
        }
        Assert.True(bot.gameObject.activeSelf);
    }

    [Fact]
    public void FirstLevelTablesStayEmptyAndTheirCrowdIsSilent()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        EngineLoop.Run(1f, Play.Frame);
        Assert.Equal(4, Object.FindObjectsOfType<EnvironmentTable>().Length);
        Assert.Empty(Object.FindObjectsOfType<EnvironmentCustomer>());
        // With no diners, both crowd sources sit at 0 out of 8.
        Assert.Equal(0f, GameObject.Find("Left Crowd").GetComponent<AudioSource>().volume);
        Assert.Equal(0f, GameObject.Find("Right Crowd").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void PosterWallsNeverShowTheSamePosterOnBothSides()
    {
        // Each restart the walls pick a poster or none per side; a quarter of the picks are the same on both.
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        // Each restart picks the posters again, so 16 restarts give 16 independent checks.
        for (int i = 0; i < 16; i++)
        {
            AssertAtMostOnePosterASideNotTheSame(Children("Wall Posters", "Left Poster"), Children("Wall Posters", "Right Poster"));
            Play.Press("Restart Option");
            Play.Settle();
        }
    }

    [Fact]
    public void OnlyCustomersOpenTheDoorAndOneStillInsideKeepsItOpen()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        AutoDoor door = Object.FindObjectOfType<AutoDoor>();
        Collider doorway = door.GetComponent<Collider>();
        Transform rightDoor = door.transform.Find("Right Door");

        Transform leftDoor = door.transform.Find("Left Door");
        Play.StartShift();
        CustomerOrder first = ArrivedCustomer(0);
        CustomerOrder second = ArrivedCustomer(1);

        // A plate in the doorway must not open the door; 0.75 is the right door's closed offset.
        Contacts.TriggerEnter(doorway, Object.FindObjectOfType<Plate>().GetComponent<Collider>());
        EngineLoop.Run(1.1f, Play.Frame);
        Assert.Equal(new Vector3(0.75f, 0f, 0f), rightDoor.localPosition);

        Contacts.TriggerEnter(doorway, first.GetComponent<Collider>());
        Contacts.TriggerEnter(doorway, second.GetComponent<Collider>());
        Assert.True(door.GetComponent<AudioSource>().isPlaying);
        EngineLoop.Run(1.1f, Play.Frame);
        // Fully open, the doors sit at ±2.25.
        Assert.Equal(new Vector3(2.25f, 0f, 0f), rightDoor.localPosition);
        Assert.Equal(new Vector3(-2.25f, 0f, 0f), leftDoor.localPosition);
        Contacts.TriggerExit(doorway, first.GetComponent<Collider>());
        // With the first customer gone, the second one still staying in the doorway keeps the door
        // open.
        Contacts.TriggerStay(doorway, second.GetComponent<Collider>());
        EngineLoop.Run(1.1f, Play.Frame);
        Assert.Equal(new Vector3(2.25f, 0f, 0f), rightDoor.localPosition);
        Contacts.TriggerExit(doorway, second.GetComponent<Collider>());
        EngineLoop.Run(1.1f, Play.Frame);
        // Only after the last customer leaves does the right door slide back to 0.75.
        Assert.Equal(new Vector3(0.75f, 0f, 0f), rightDoor.localPosition);
    }

    // ---- helpers ----

    /// <summary>Longer frames for long waits, where nothing needs the player's frame rate.</summary>
    const float Idle = 0.25f;

    /// <summary>
    /// The order here is the order Looks returns. Every diner must have a child with each of these
    /// names, or Find returns null.
    /// </summary>
    static readonly string[] LookNames = { "Guy", "Weird Guy", "Girl", "Cat" };

    /// <summary>
    /// STINGY and DEFAULT both fall through to "Guy".
    /// </summary>
    static string LookOf(CustomerTypes type)
    {
        switch (type)
        {
            case CustomerTypes.IMPATIENT: return "Cat";
            case CustomerTypes.LAX: return "Weird Guy";
            case CustomerTypes.GENEROUS: return "Girl";
            default: return "Guy";
        }
    }

    static Color HatColour(CustomerTypes type)
    {
        CustomerHat hat = Prefabs.Diner().GetComponent<CustomerHat>();
        // DEFAULT maps to "defaultCustomer"; any other type uses its lower-cased name, so
        // IMPATIENT reads "impatientCustomer". The stored Color32 is converted to Color for
        // comparison.
        string field = type == CustomerTypes.DEFAULT ? "defaultCustomer" : type.ToString().ToLower() + "Customer";
        return (Color32)Wire.Get(hat, field);
    }

    static Color Hat(EnvironmentCustomer diner)
    {
        return diner.transform.Find("Hat").GetComponent<MeshRenderer>().material.GetColor("_Color");
    }

    static IEnumerable<GameObject> Looks(EnvironmentCustomer diner)
    {
        return LookNames.Select(n => diner.transform.Find(n).gameObject);
    }

    static void AssertLookAndHatFollowOneType(EnvironmentCustomer diner)
    {
        GameObject shown = Assert.Single(Looks(diner), look => look.activeSelf);
        // Maps the shown look back to its type; STINGY is left out because it has no look of its
        // own. A diner showing "Cat" is IMPATIENT, and its hat may be impatient's colour or
        // stingy's.
        CustomerTypes type = new[] { CustomerTypes.DEFAULT, CustomerTypes.LAX, CustomerTypes.GENEROUS, CustomerTypes.IMPATIENT }
            .First(t => LookOf(t) == shown.name);
        Assert.Contains(Hat(diner), new[] { HatColour(type), HatColour(CustomerTypes.STINGY) });
    }

    static void AssertAtMostOnePosterASideNotTheSame(List<GameObject> left, List<GameObject> right)
    {
        Assert.InRange(left.Count(p => p.activeSelf), 0, 1);
        Assert.InRange(right.Count(p => p.activeSelf), 0, 1);
        int leftShown = left.FindIndex(p => p.activeSelf);
        // Posters are compared by index, so both walls must list their posters in the same order.
        // A missing left poster (−1) always passes, and a missing right poster (−1) never equals a
        // left index.
        Assert.True(leftShown < 0 || leftShown != right.FindIndex(p => p.activeSelf));
    }

    static int Seated(List<GameObject> tables)
    {
        // Counts diners under every table on the side, including nested children.
        return tables.Sum(t => t.GetComponentsInChildren<EnvironmentCustomer>().Length);
    }

    static OutsideCustomer[] Lanes(OutsideCustomerQueue street)
    {
        // The field name keeps the game's own spelling, "activecustomers".
        return (OutsideCustomer[])Wire.Get(street, "activecustomers");
    }

    /// <summary>
    /// Only direct children are scanned, in hierarchy order, which the index-based poster and tray
    /// checks rely on.
    /// </summary>
    static List<GameObject> Children(string parent, string prefix)
    {
        Transform root = GameObject.Find(parent).transform;
        List<GameObject> found = new List<GameObject>();
        for (int i = 0; i < root.childCount; i++)
        {
            if (root.GetChild(i).name.StartsWith(prefix))
            {
                found.Add(root.GetChild(i).gameObject);
            }
        }
        return found;
    }

    static List<object> Events(string name, string key)
    {
        // Values come back in recorded order, so comparing against an array checks both how many
        // events were sent and their order.
        return AnalyticsEvent.Recorded.Where(e => e.name == name).Select(e => e.parameters[key]).ToList();
    }
}
