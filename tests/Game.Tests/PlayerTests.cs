/*
 * Tests the VR player rig by driving scene state and stepping the engine loop. They cover which
 * hand model is shown, hover haptics and grabbing, the tutorial bots that type pages while looked
 * at and turn pages when a hand stays in a button, the highlight pool, the wrist watch, the
 * overlay pause and the fallback rig. Tests act through the Operator and Play helpers, advance
 * time with EngineLoop.Step or Run, then read back objects found by name. The helpers at the end
 * turn scene state into plain values: a hand's active model names, the texts a box showed over a
 * span, and whether a watch hand matches the wall clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Valve.VR;
using Valve.VR.InteractionSystem;
using Xunit;

public class PlayerTests : GameTest
{
    // The tutorial waits are long (0.75 s a letter, 10 s a page, 12 s away), so those tests step coarser frames.
    const float Step = 0.05f;

    [Fact]
    public void HandsRegisterBySideShowOneModelEachAndClearWhenDestroyed()
    {
        // At rest the left hand carries the watch model and the right is bare, both in the open
        // pose.
        Hand left = Operator.GetLeftHand();
        Hand right = Operator.GetRightHand();
        Assert.Equal(SteamVR_Input_Sources.LeftHand, left.handType);
        Assert.Equal(SteamVR_Input_Sources.RightHand, right.handType);
        Assert.Equal(new[] { "LeftHand Watch Open" }, ShownModels(left));
        Assert.Equal(new[] { "RightHand Bare Open" }, ShownModels(right));
        // The hover sphere is the Tip child, which is why ShownModels leaves Tip out of its list.
        Assert.Equal("Tip", left.hoverSphereTransform.name);

        // Each controller switches its own model between Open and Point, so turning the left
        // pointer off returns only the left hand to Open.
        left.GetComponentInChildren<HandController>().TogglePointer(true);
        right.GetComponentInChildren<HandController>().TogglePointer(true);
        Assert.Equal(new[] { "LeftHand Watch Point" }, ShownModels(left));
        Assert.Equal(new[] { "RightHand Bare Point" }, ShownModels(right));
        left.GetComponentInChildren<HandController>().TogglePointer(false);
        Assert.Equal(new[] { "LeftHand Watch Open" }, ShownModels(left));

        // Unity destroys objects at the end of a frame, so one step is needed before the right
        // slot reads null; the left registration stays the same object.
        UnityEngine.Object.Destroy(right.gameObject);
        EngineLoop.Step(Play.Frame);
        Assert.Null(Operator.GetRightHand());
        Assert.Same(left, Operator.GetLeftHand());
    }

    [Fact]
    public void SwappingHandednessMovesTheWatchAndPointingShowsOneModel()
    {
        HandController left = Operator.GetLeftHand().GetComponentInChildren<HandController>();
        HandController right = Operator.GetRightHand().GetComponentInChildren<HandController>();
        // Both controllers are swapped, so the watch ends up on the right hand's model and the
        // bare model on the left.
        left.SwapHands(true);
        right.SwapHands(true);
        Assert.Equal(new[] { "LeftHand Bare Open" }, ShownModels(Operator.GetLeftHand()));
        Assert.Equal(new[] { "RightHand Watch Open" }, ShownModels(Operator.GetRightHand()));

        right.TogglePointer(true);
        left.TogglePointer(true);
        Assert.Equal(new[] { "RightHand Watch Point" }, ShownModels(Operator.GetRightHand()));
        Assert.Equal(new[] { "LeftHand Bare Point" }, ShownModels(Operator.GetLeftHand()));

        // Swapping while pointing keeps the pose.
        right.SwapHands(false);
        // Only the right controller is swapped back here, and it takes the bare model without
        // leaving the Point pose.
        Assert.Equal(new[] { "RightHand Bare Point" }, ShownModels(Operator.GetRightHand()));
    }

    [Fact]
    public void HeldObjectKnowsItIsHeldAndEachHoverPulsesThatHandOnce()
    {
        Play.EnterMainMenu();
        Tablet tablet = GameObject.Find("Tablet").GetComponent<Tablet>();
        Hand left = Operator.GetLeftHand();
        Hand right = Operator.GetRightHand();
        // The right hand's count is read first so the test can check that a left hover adds
        // nothing to it, whatever it held before.
        int rightPulses = right.hapticAction.Executed.Count;

        left.HoverOn(tablet.GetComponent<Interactable>());
        // Assert.Single also shows the left hand had no pulse before this hover.
        Assert.Equal(SteamVR_Input_Sources.LeftHand, Assert.Single(left.hapticAction.Executed).inputSource);
        Assert.Equal(rightPulses, right.hapticAction.Executed.Count);

        // The hand moves off and hovers it again: a new hover, a new pulse.
        left.HoverOn(null);
        left.HoverOn(tablet.GetComponent<Interactable>());
        // A null hover ends the first hover, so hovering the tablet again counts as a second,
        // separate pulse.
        Assert.Equal(2, left.hapticAction.Executed.Count);

        // Grabbing sets isHeld and turns gravity off; only isHeld is checked after release.
        left.Grab(tablet.gameObject);
        Assert.True(tablet.isHeld);
        Assert.False(tablet.GetComponent<Rigidbody>().useGravity);
        left.Release();
        Assert.False(tablet.isHeld);
    }

    [Fact]
    public void LookingAtATutorialPointMakesItsBotTypeItsPagesUntilTheLookStaysAway()
    {
        Play.EnterMainMenu();
        GameObject head = Operator.GetPlayerHead();
        TextMeshProUGUI box = BotText("Left");
        // Before anyone looks at the bot, a second of frames leaves its box unchanged, so the list
        // holds only the starting text.
        Assert.Equal(new[] { "" }, Typed(box, 1f));

        head.transform.LookAt(GameObject.Find("Tutorial Point Left").transform.position);
        // Over 28 s (560 frames) the bot types a letter at a time, clears between pages, and
        // begins another; Take(11) ignores anything after the eleventh text.
        Assert.Equal(new[] { "", "H", "Hi", "Hi.", "", "B", "By", "Bye", "Bye.", "", "H" }, Typed(box, 28f).Take(11));

        // Looking away freezes the text: it is unchanged after 11 s, and by 12.5 s, past the 12 s
        // limit, the box is emptied and disabled and its Next button hidden.
        head.transform.rotation = Quaternion.identity;
        string shown = box.text;
        EngineLoop.Run(11f, Step);
        Assert.Equal(shown, box.text);
        EngineLoop.Run(1.5f, Step);
        Assert.Equal("", box.text);
        Assert.False(box.enabled);
        Assert.False(GameObject.Find("Tutorial Bot Left").transform.Find("Next Button").gameObject.activeSelf);
    }

    [Fact]
    public void LookingBackInTimeResumesThePageAndLookingElsewhereStartsTheOtherBot()
    {
        Play.EnterMainMenu();
        GameObject head = Operator.GetPlayerHead();
        head.transform.LookAt(GameObject.Find("Tutorial Point Left").transform.position);
        // At 0.75 s a letter, two letters are out after 2 s, with the full stop due at 2.25 s.
        Assert.Equal("Hi", Typed(BotText("Left"), 2f).Last());

        head.transform.rotation = Quaternion.identity;
        // Five seconds away is under the 12 s limit, so the text holds at "Hi" and is not reset.
        Assert.Equal(new[] { "Hi" }, Typed(BotText("Left"), 5f));
        head.transform.LookAt(GameObject.Find("Tutorial Point Left").transform.position);
        // Looking back continues the same page: the next text is "Hi.", not a restart from "".
        Assert.Equal(new[] { "Hi", "Hi." }, Typed(BotText("Left"), 1f));

        // The right bot starts from an empty box when looked at.
        head.transform.LookAt(GameObject.Find("Tutorial Point Right").transform.position);
        Assert.Equal(new[] { "", "O" }, Typed(BotText("Right"), 1.5f));
        // With the 1.5 s above, 12.5 s have passed since the left bot was looked at, so it clears
        // and hides its button while the right bot's button is shown.
        EngineLoop.Run(11f, Step);
        Assert.Equal("", BotText("Left").text);
        Assert.False(GameObject.Find("Tutorial Bot Left").transform.Find("Next Button").gameObject.activeSelf);
        Assert.True(GameObject.Find("Tutorial Bot Right").transform.Find("Next Button").gameObject.activeSelf);
    }

    [Fact]
    public void HoldingAHandInTheNextButtonFillsItAndTurnsThePage()
    {
        Play.EnterMainMenu();
        Operator.GetPlayerHead().transform.LookAt(GameObject.Find("Tutorial Point Left").transform.position);
        EngineLoop.Run(3f, Step);
        Assert.Equal("Hi.", BotText("Left").text);

        GameObject next = GameObject.Find("Tutorial Bot Left").transform.Find("Next Button").gameObject;
        // TriggerStay keeps the right hand inside the Next button until an exit is raised.
        UnityEngine.Contacts.TriggerStay(next.GetComponent<BoxCollider>(), Operator.GetRightHand().GetComponent<BoxCollider>());
        EngineLoop.Run(1.25f, Step);
        // Half full after 1.25 s (checked to one decimal), so a full button takes about 2.5 s; by
        // 3.25 s the page has turned and the fill is back at zero.
        Assert.Equal(0.5f, next.GetComponent<Image>().fillAmount, 1);
        EngineLoop.Run(2f, Step);
        Assert.Equal(0f, next.GetComponent<Image>().fillAmount);
        Assert.Equal(new[] { "", "B" }, Typed(BotText("Left"), 0.5f));
    }

    [Fact]
    public void AHandInTheOtherButtonBlocksFillingAndLeavingStartsOver()
    {
        Play.EnterMainMenu();
        Operator.GetPlayerHead().transform.LookAt(GameObject.Find("Tutorial Point Left").transform.position);
        EngineLoop.Run(3f, Step);
        Transform bot = GameObject.Find("Tutorial Bot Left").transform;
        BoxCollider next = bot.Find("Next Button").GetComponent<BoxCollider>();
        BoxCollider previous = bot.Find("Previous Button").GetComponent<BoxCollider>();
        BoxCollider leftHand = Operator.GetLeftHand().GetComponent<BoxCollider>();
        BoxCollider rightHand = Operator.GetRightHand().GetComponent<BoxCollider>();

        // With one hand in each button, neither button fills over 4 s.
        UnityEngine.Contacts.TriggerStay(next, rightHand);
        UnityEngine.Contacts.TriggerStay(previous, leftHand);
        EngineLoop.Run(4f, Step);
        Assert.Equal(0f, next.GetComponent<Image>().fillAmount);
        Assert.Equal(0f, previous.GetComponent<Image>().fillAmount);

        // Taking the left hand out of Previous lets Next fill again.
        UnityEngine.Contacts.TriggerExit(previous, leftHand);
        EngineLoop.Run(1f, Step);
        Assert.True(next.GetComponent<Image>().fillAmount > 0.3f);
        // Leaving a button resets its fill to zero within one frame rather than draining it.
        UnityEngine.Contacts.TriggerExit(next, rightHand);
        EngineLoop.Step(Step);
        Assert.Equal(0f, next.GetComponent<Image>().fillAmount);
        // The reset fill never completed, so the page did not turn.
        EngineLoop.Run(3f, Step);
        Assert.Equal("Hi.", BotText("Left").text);

        // Tracking is lost: the hand is hidden inside the button and no exit comes, so it stops
        // filling that button and blocks the other no longer.
        UnityEngine.Contacts.TriggerStay(next, rightHand);
        EngineLoop.Run(1f, Step);
        // Deactivating the right hand stands in for lost tracking: no TriggerExit is raised for
        // Next.
        Operator.GetRightHand().gameObject.SetActive(false);
        UnityEngine.Contacts.TriggerStay(previous, leftHand);
        EngineLoop.Run(2f, Step);
        Assert.Equal(0f, next.GetComponent<Image>().fillAmount);
        Assert.True(previous.GetComponent<Image>().fillAmount > 0.5f);
    }

    [Fact]
    public void AFadedBotStaysFadedWhileStillAndAfterABlink()
    {
        Play.EnterMainMenu();
        GameObject bot = GameObject.Find("Tutorial Bot Left");
        TutorialBotBodyFlicker flicker = bot.GetComponent<TutorialBotBodyFlicker>();
        EngineLoop.Step(Play.Frame);
        // Alpha 0.5 is expected on every material of the bot's renderer.
        flicker.AdjustMeshTransparency(0.5f);
        EngineLoop.Run(0.5f, Step);
        Assert.All(bot.GetComponent<MeshRenderer>().materials, m => Assert.Equal(0.5f, m.GetColor("_Color").a));

        // The first blink comes a second after flickering starts and lasts a sixteenth of a second.
        flicker.StartFlicker();
        // 1.5 s covers the first blink at one second and its sixteenth of a second; afterwards
        // alpha is back at 0.5, not fully opaque.
        EngineLoop.Run(1.5f, Step);
        Assert.All(bot.GetComponent<MeshRenderer>().materials, m => Assert.Equal(0.5f, m.GetColor("_Color").a));
    }

    [Fact]
    public void HighlighterHandsOutAndTakesBackHighlightsByIndex()
    {
        HighlighterSystem highlighter = HighlighterSystem.Instance;
        Mesh patty = new Mesh();
        Transform place = Operator.GetRightHand().transform;

        // Indices are handed out from 0 in order, and each highlight uses the given mesh and the
        // place's position.
        int first = highlighter.CreateNewHighlight(patty, place);
        int second = highlighter.CreateNewHighlight(patty, place);
        Assert.Equal(new[] { 0, 1 }, new[] { first, second });
        GameObject[] shown = GameObject.FindGameObjectsWithTag("Highlighter");
        Assert.Equal(2, shown.Length);
        Assert.Same(patty, shown[0].GetComponent<MeshFilter>().mesh);
        Assert.Equal(place.position, shown[0].transform.position);

        // FindGameObjectsWithTag finds only active objects, so the freed highlight drops out of
        // the count.
        highlighter.SetInactiveHighlight(first);
        Assert.Single(GameObject.FindGameObjectsWithTag("Highlighter"));
        Mesh bun = new Mesh();
        // The freed index 0 is given out again before any new one; with 0 and 1 both in use, the
        // next call gives 2.
        Assert.Equal(first, highlighter.CreateNewHighlight(bun, place));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Highlighter").Length);
        Assert.Equal(2, highlighter.CreateNewHighlight(bun, place));
    }

    [Fact]
    public void GrabPinchClearsTheShownHighlights()
    {
        Transform place = Operator.GetRightHand().transform;
        HighlighterSystem.Instance.CreateNewHighlight(new Mesh(), place);
        EngineLoop.Step(Play.Frame);
        Assert.Single(GameObject.FindGameObjectsWithTag("Highlighter"));

        // Pressing GrabPinch on the right hand removes every shown highlight within one frame.
        SteamVR_Input._default.inActions.GrabPinch.SetState(SteamVR_Input_Sources.RightHand, true);
        EngineLoop.Step(Play.Frame);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Highlighter"));
    }

    [Fact]
    public void WatchShowsTheRealTimeUntilTheShiftClockRunsThenItsRemainingTime()
    {
        Transform minute = Operator.GetLeftHand().transform.Find("LeftHand Model/LeftHand Watch Open/Watch/Minute Hand");
        // Before a shift runs, the watch follows the wall clock; the helpers also accept the
        // previous minute in case the minute turns over during the check.
        Assert.True(ShowsRealMinute(minute));
        Assert.True(ShowsRealHour(minute.parent.Find("Hour Hand")));

        Play.EnterMainMenu();
        Play.LoadLevel(1);
        EngineLoop.Run(2f, Play.Frame);
        Assert.True(ShowsRealMinute(minute));

        // Once the shift starts, the minute hand turns 0.25 degrees per second remaining, so 440 s
        // left puts it at 110 degrees.
        Play.StartShift();
        EngineLoop.Run(2f, Play.Frame);
        float remaining = Operator.GetSceneGameClock().GetTimeRemaining();
        Assert.True(remaining < 449f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0f, 0f, remaining * 0.25f), minute.localRotation) < 0.1f);
    }

    [Fact]
    public void AchievementIsSetAndTheSteamOverlayPausesTheShiftUntilClosed()
    {
        bool achieved;
        // The achievement is expected to be set already when the test runs.
        SteamUserStats.GetAchievement("TEST_01", out achieved);
        Assert.True(achieved);

        Play.EnterMainMenu();
        Play.LoadLevel(1);
        Play.StartShift();
        // Raising the overlay callback with m_bActive 1 pauses the game manager, and 0 resumes it.
        Callback<GameOverlayActivated_t>.Raise(new GameOverlayActivated_t { m_bActive = 1 });
        Assert.True(Operator.GetGameManager().Paused());

        Callback<GameOverlayActivated_t>.Raise(new GameOverlayActivated_t { m_bActive = 0 });
        Assert.False(Operator.GetGameManager().Paused());
    }

    [Fact]
    public void EditorOnlyFallbackTurnsItselfOffInThePlayerBuild()
    {
        // The fallback rig is a child of the head's parent and must be inactive.
        Transform player = Operator.GetPlayerHead().transform.parent;
        Assert.False(player.Find("No VR Fallback").gameObject.activeSelf);
    }

    static string[] ShownModels(Hand hand)
    {
        // Collects the names of the active children of the hand's model root, in child order,
        // leaving out Tip.
        Transform models = hand.GetComponentInChildren<HandController>().transform;
        List<string> shown = new List<string>();
        for (int i = 0; i < models.childCount; i++)
        {
            if (models.GetChild(i).gameObject.activeSelf && models.GetChild(i).name != "Tip")
            {
                shown.Add(models.GetChild(i).name);
            }
        }
        return shown.ToArray();
    }

    /// <summary>Runs frames for that long and gives each text the box showed, in order.</summary>
    static List<string> Typed(TextMeshProUGUI box, float seconds)
    {
        // The list starts with the current text, so a box that never changes yields one entry.
        List<string> seen = new List<string> { box.text };
        // The frame count is rounded from seconds over Step, e.g. 28 s gives 560 frames of 0.05 s.
        for (int frame = 0; frame < Math.Round(seconds / Step); frame++)
        {
            EngineLoop.Step(Step);
            // Only changes are recorded, so a text held for many frames appears once, while an
            // empty box between pages appears again each time.
            if (box.text != seen[seen.Count - 1])
            {
                seen.Add(box.text);
            }
        }
        return seen;
    }

    static TextMeshProUGUI BotText(string side)
    {
        // Bots and their text boxes are found by name, so renaming them in the scene breaks these
        // tests.
        return GameObject.Find("Tutorial Bot " + side).transform.Find("Text Box").GetComponent<TextMeshProUGUI>();
    }

    static bool ShowsRealMinute(Transform minute)
    {
        // Six degrees per minute: minute 15 is 90 degrees, within a 0.1 degree tolerance.
        return Quaternion.Angle(Quaternion.Euler(0f, 0f, DateTime.Now.Minute * 6f), minute.localRotation) < 0.1f
            || Quaternion.Angle(Quaternion.Euler(0f, 0f, DateTime.Now.AddMinutes(-1).Minute * 6f), minute.localRotation) < 0.1f;
    }

    /// <summary>30 degrees an hour on a twelve-hour face, plus half a degree a minute.</summary>
    static bool ShowsRealHour(Transform hour)
    {
        // For example 15:30 and 3:30 both give 90 + 15 = 105 degrees, since the hour is taken
        // modulo 12.
        return new[] { DateTime.Now, DateTime.Now.AddMinutes(-1) }.Any(t =>
            Quaternion.Angle(Quaternion.Euler(0f, 0f, t.Hour % 12 * 30f + t.Minute * 0.5f), hour.localRotation) < 0.1f);
    }
}
