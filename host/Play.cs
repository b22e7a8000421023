using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Valve.VR.InteractionSystem;

/// <summary>
/// The few player actions that take the game from the title to a running shift and its end, as
/// the engine and the player would do them. The host runs them in order; tests run them too.
/// </summary>
public static class Play
{
    public const float Frame = 0.02f;

    /// <summary>
    /// Starts the game: the startup scene plays its splash (the splash images turn the game manager
    /// on, the 3D logos end in the dissolve), and the dissolve's animation ends in the GameTitle
    /// event, which shows the title.
    /// </summary>
    public static void Boot()
    {
        // The game writes its prices with the currency format and a literal "$".
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        EngineLoop.Reset();
        Random.InitState(1);
        Scenes.Register();
        SceneManager.LoadSceneAsync(Scenes.Startup, LoadSceneMode.Single);
        EngineLoop.Run(SplashTime, Frame);
        Contacts.AnimationEvent(GameObject.Find("Dissolve Splash"), "GameTitle");
        EngineLoop.Step(Frame);
    }

    /// <summary>Game time until the last splash logo (the dissolve) is up.</summary>
    public const float SplashTime = 12.5f;

    /// <summary>
    /// The player's hand hovers the title and presses it; once its animator has the Start trigger,
    /// the animation ends in the EnterGame event, which loads the main menu.
    /// </summary>
    public static void EnterMainMenu()
    {
        GameObject title = GameObject.Find("Title Logo");
        Hand hand = Operator.GetRightHand();
        hand.HoverOn(title.GetComponent<Interactable>());
        title.GetComponent<HoverButton>().Press(hand);
        title.GetComponent<HoverButton>().Release(hand);
        EngineLoop.Step(Frame);
        if (title.GetComponent<Animator>().GetBool("Start"))
        {
            Contacts.AnimationEvent(title, "EnterGame");
        }
        Settle();
    }

    /// <summary>
    /// Loads level number n (1 to 12) through the main menu's tablet: the player picks it up, opens
    /// the level select, steps the arrows to the level's tile, presses start (the tutorial plays),
    /// skips the video and puts the tablet down. A level the save has not opened yet is opened
    /// first (the host plays a save that has reached it), as a locked tile cannot be started.
    /// </summary>
    public static void LoadLevel(int level)
    {
        if (LevelData.GetLevelCompletionState(level - 1) == LevelCompletedState.CLOSED)
        {
            LevelData.UpdateLevelCompletionState(level - 1, LevelCompletedState.OPENED);
        }
        Hand hand = Operator.GetRightHand();
        GameObject tablet = GameObject.Find("Tablet");
        hand.Grab(tablet);
        Press("Level Select Button");
        while (LevelSelectArrow.levelNumber != level)
        {
            Press(LevelSelectArrow.levelNumber < level ? "Right Arrow" : "Left Arrow");
        }
        Press("Start Button");
        Press("Skip Video");
        hand.Release(tablet);
        Settle();
    }

    /// <summary>
    /// Starts the shift as the player does: the start panel's pull handle on the options counter is
    /// yanked up against its ceiling stop.
    /// </summary>
    public static void StartShift()
    {
        StartPanelPullHandle handle = Object.FindObjectOfType<StartPanelPullHandle>();
        Contacts.CollisionEnter(handle.GetComponent<Collider>(), handle.transform.parent.Find("Ceiling").GetComponent<Collider>());
        EngineLoop.Step(Frame);
    }

    /// <summary>
    /// Runs three seconds, and on while the game manager is still loading (it fades the lights in
    /// over the scene's root objects, a frame each), so the next step finds the scene set up.
    /// </summary>
    public static void Settle()
    {
        EngineLoop.Run(3f, Frame);
        while ((bool)Wire.Get(Operator.GetGameManager(), "isLoading"))
        {
            EngineLoop.Step(Frame);
        }
    }

    /// <summary>The player clicks the active button of that name, then a frame runs.</summary>
    public static void Press(string name)
    {
        GameObject.Find(name).GetComponent<Button>().Press();
        EngineLoop.Step(Frame);
    }
}
