using System.Collections.Generic;
using UnityEngine;
using Valve.VR.InteractionSystem;
using Xunit;

public class DrinkTests : GameTest
{
    private readonly Hand hand;
    private readonly DrinkFountain fountain;
    private readonly ParticleSystem stream;
    private readonly Collider slot;

    public DrinkTests()
    {
        // Level 6 places the drink station at the north-west waypoint and starts its spawn points.
        Play.EnterMainMenu();
        Play.LoadLevel(6);
        hand = Operator.GetRightHand();
        fountain = Object.FindObjectOfType<DrinkFountain>();
        stream = fountain.GetComponent<ParticleSystem>();
        slot = Object.FindObjectOfType<DrinkMachine>().GetComponent<Collider>();
    }

    [Fact]
    public void EachSpawnPointKeepsOneCupOfItsSizeAndChargesTheCupTakenAway()
    {
        Assert.Equal(3, Object.FindObjectsOfType<DrinkCup>().Length);

        GameObject cup = TakeCup("Medium Cup Spawn");

        GameObject point = GameObject.Find("Medium Cup Spawn");
        Assert.Equal("-$0.60", point.GetComponentInChildren<CostDisplay>().GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(-0.6f, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses(), 3);

        // A new cup of the same size stands there 1.5 s later, and costs nothing until taken.
        EngineLoop.Run(1.6f, Play.Frame);
        GameObject next = SpawnedCup("Medium Cup Spawn");
        Assert.NotSame(cup, next);
        Assert.Equal(point.transform.position, next.transform.position);
        Assert.Equal(4, Object.FindObjectsOfType<DrinkCup>().Length);
        Assert.Equal(-0.6f, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses(), 3);
    }

    [Fact]
    public void ChosenFlavourFillsTheCupInTheMachineUntilFullAndChargesEachSecond()
    {
        GameObject cup = TakeCup("Large Cup Spawn");
        PutInMachine(cup);
        Assert.Equal(slot.transform.GetChild(0).position, cup.transform.position);

        float sent = 0f;
        fountain.DrinkFillUpdate += delta => sent += delta;
        Play.Press("Grape Button");
        Assert.True(stream.isPlaying);
        Assert.Equal((Color)GlobalConstants.GRAPE, stream.main.startColor.color);

        // Half full: the liquid stands halfway up, and the cup is not yet a drink (that takes 80%).
        // The fountain is still pouring and has sent fill updates since its first second.
        Assert.Equal(5, Pour(cup, 2f));
        Assert.True(fountain.IsPouring());
        Assert.InRange(sent, 0.9f, 1f);
        MeshRenderer liquid = cup.GetComponentInChildren<DrinkFill>().GetComponent<MeshRenderer>();
        Assert.Equal(0.5f, liquid.transform.localScale.y, 3);
        Assert.Equal(ConstructedFoodTypes.UNFILLED_DRINK, cup.GetComponent<DrinkType>().GetConstructedFoodType());
        Assert.True(stream.isPlaying);

        // Full after five more hits: the stream stops, the cup is a grape drink.
        Assert.Equal(5, Pour(cup, 3f));
        Assert.True(stream.isStopped);
        Assert.Equal(ConstructedFoodTypes.GRAPE, cup.GetComponent<DrinkType>().GetConstructedFoodType());
        Assert.True(liquid.enabled);
        Assert.Equal((Color)GlobalConstants.GRAPE, liquid.material.GetColor("_Color"));
        Assert.Equal(cup.transform.Find("Full Level").localScale, liquid.transform.localScale);
        // The large cup (0.90) and three whole seconds of pouring (0.10 each).
        Assert.Equal(-1.2f, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses(), 3);

        // Taken out after its pour has ended, the cup leaves the fountain sending no more updates.
        hand.Grab(cup);
        Contacts.TriggerExit(slot, cup.GetComponent<Collider>());
        sent = 0f;
        EngineLoop.Run(1f, Play.Frame);
        Assert.Equal(0f, sent);
    }

    [Fact]
    public void FilledCupCountsAsItsOrderOnATray()
    {
        GameObject cup = TakeCup("Small Cup Spawn");
        PutInMachine(cup);
        Play.Press("Cola Button");
        Pour(cup, 3f);
        Assert.Equal(OrderType.SMALL_COLA, cup.GetComponent<DrinkType>().GetOrder());

        Tray tray = CounterTray();
        hand.Grab(cup);
        Contacts.TriggerExit(slot, cup.GetComponent<Collider>());
        hand.Release();
        Contacts.TriggerEnter(tray.transform.GetChild(0).GetComponent<Collider>(), cup.GetComponent<Collider>());
        EngineLoop.Step(Play.Frame);

        Assert.Equal(OrderType.SMALL_COLA, tray.orderCarrying);
        Assert.Same(tray.transform, cup.transform.parent);
        Assert.Null(cup.GetComponent<PickupObject>());
    }

    [Fact]
    public void CupPulledOutHalfFullStaysUnfilledKeepsItsFirstFlavourAndATrayRefusesIt()
    {
        GameObject cup = TakeCup("Small Cup Spawn");
        PutInMachine(cup);
        Play.Press("Orange Button");
        Assert.Equal(3, Pour(cup, 1.2f));

        // Taking the cup out stops the stream at once.
        hand.Grab(cup);
        Contacts.TriggerExit(slot, cup.GetComponent<Collider>());
        Pour(null, 0.1f);
        Assert.True(stream.isStopped);
        Assert.Equal(ConstructedFoodTypes.UNFILLED_DRINK, cup.GetComponent<DrinkType>().GetConstructedFoodType());

        // Tilted in the hand, the cup keeps its liquid level.
        cup.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
        EngineLoop.Step(Play.Frame);
        Assert.True(cup.GetComponentInChildren<DrinkFill>().transform.rotation == Quaternion.identity);

        Tray tray = CounterTray();
        hand.Release();
        Contacts.TriggerEnter(tray.transform.GetChild(0).GetComponent<Collider>(), cup.GetComponent<Collider>());
        Assert.Equal(OrderType.NONE, tray.orderCarrying);
        Assert.NotNull(cup.GetComponent<PickupObject>());

        // Topped up with another flavour, the cup keeps the one it was first given.
        PutInMachine(cup);
        Play.Press("Cola Button");
        Pour(cup, 3f);
        Assert.Equal(OrderType.SMALL_ORANGE, cup.GetComponent<DrinkType>().GetOrder());
        Assert.True(stream.isStopped);
    }

    [Fact]
    public void SecondCupSetIntoAnOccupiedSlotStaysWhereItWasLetGoAndTheFirstStillFills()
    {
        GameObject first = TakeCup("Small Cup Spawn");
        PutInMachine(first);
        GameObject second = TakeCup("Medium Cup Spawn");
        Vector3 dropped = second.transform.position;
        PutInMachine(second);
        Assert.Equal(dropped, second.transform.position);

        Play.Press("Cola Button");
        Pour(first, 3f);
        Assert.Equal(OrderType.SMALL_COLA, first.GetComponent<DrinkType>().GetOrder());
        Assert.True(stream.isStopped);
    }

    [Fact]
    public void StreamWithNoCupEndsByItselfAndTheNextPourStillStarts()
    {
        Play.Press("Cola Button");
        Assert.True(stream.isPlaying);
        Assert.False(stream.main.loop);
        Pour(null, 1.5f);
        Assert.True(stream.isStopped);

        GameObject cup = TakeCup("Small Cup Spawn");
        PutInMachine(cup);
        Play.Press("Cola Button");
        Pour(cup, 3f);
        Assert.Equal(OrderType.SMALL_COLA, cup.GetComponent<DrinkType>().GetOrder());
    }

    [Fact]
    public void PauseHoldsTheStreamAndItsChargingUntilUnpaused()
    {
        GameManager manager = Operator.GetGameManager();
        GameObject cup = TakeCup("Large Cup Spawn");
        PutInMachine(cup);
        Play.Press("Orange Button");
        Pour(cup, 0.5f);
        float expenses = Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses();

        manager.PauseGame();
        Assert.Equal(0, Pour(cup, 3f));
        Assert.False(stream.isPlaying);
        Assert.False(stream.isStopped);
        Assert.Equal(expenses, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses());

        manager.UnPauseGame();
        Assert.True(stream.isPlaying);
        Pour(cup, 1f);
        Assert.Equal(expenses - 0.1f, Operator.GetActiveSceneScoreTracker().GetSceneTotalExpenses(), 3);
    }

    private GameObject SpawnedCup(string point)
    {
        return (GameObject)Wire.Get(GameObject.Find(point).GetComponent<DrinkSpawnPoint>(), "currentSpawn");
    }

    /// <summary>The player picks the cup up and carries it out of its spawn point.</summary>
    private GameObject TakeCup(string point)
    {
        GameObject cup = SpawnedCup(point);
        hand.Grab(cup);
        Contacts.TriggerExit(GameObject.Find(point).GetComponent<Collider>(), cup.GetComponent<Collider>());
        EngineLoop.Step(Play.Frame);
        return cup;
    }

    /// <summary>The player sets the held cup into the machine's slot and lets go of it there.</summary>
    private void PutInMachine(GameObject cup)
    {
        if (!hand.IsHolding(cup))
        {
            hand.Grab(cup);
        }
        Contacts.TriggerEnter(slot, cup.GetComponent<Collider>());
        hand.Release();
        Contacts.TriggerStay(slot, cup.GetComponent<Collider>());
        EngineLoop.Step(Play.Frame);
    }

    /// <summary>
    /// Runs the frames of a pour as the engine would: while the stream plays, a particle hits the
    /// cup's fill every 0.4 s; a stream that stops raises the stop callback, and a stream that does
    /// not loop stops by itself once its duration has played. Returns the hits delivered.
    /// </summary>
    private int Pour(GameObject cup, float seconds)
    {
        int hits = 0;
        float played = 0f;
        int frames = Mathf.RoundToInt(seconds / Play.Frame);
        for (int i = 0; i < frames; i++)
        {
            if (stream.isPlaying && cup != null && i % 20 == 0)
            {
                Contacts.ParticleCollision(stream.gameObject, cup.GetComponentInChildren<DrinkFill>().gameObject);
                hits++;
            }
            bool wasRunning = !stream.isStopped;
            EngineLoop.Step(Play.Frame);
            played = stream.isPlaying ? played + Play.Frame : played;
            if (wasRunning && (stream.isStopped || (!stream.main.loop && played >= stream.main.duration)))
            {
                Contacts.ParticleSystemStopped(stream);
                played = 0f;
            }
        }
        return hits;
    }
}
