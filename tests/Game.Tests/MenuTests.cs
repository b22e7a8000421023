/*
 * Covers the game's menus and in-level controls as a player uses them: the splash and title at
 * startup, the tablet's level select and tutorials, the lever panel's level grid, the pull handle
 * that starts and pauses a shift, the pause menu's options, the volume knobs and sliders, the main
 * menu lever, and the tablet's screens. Presses, grabs, hovers, collisions and animation events
 * are sent by hand, and Play.Settle or an EngineLoop run lets scene loads and animations finish
 * before the asserts. Saved progress is written through LevelData before Play.EnterMainMenu, so
 * the menu builds its tiles and buttons from it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Valve.VR.InteractionSystem;
using TMPro;
using Xunit;

public class MenuTests : GameTest
{
    public MenuTests()
    {
        // The selected tile is a static of the game; a fresh start of the game has it at the first.
        LevelSelectArrow.levelNumber = 1;
    }

    /// <summary>
    /// Finds a direct child by name; for a missing child transform.Find returns null and the
    /// .gameObject access throws, failing the test at that point.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        return parent.transform.Find(name).gameObject;
    }

    static Hand PlayerHand()
    {
        // Returns whichever Hand FindObjectOfType finds first; tests that need a particular hand
        // use Operator.GetRightHand instead.
        return Object.FindObjectOfType<Hand>();
    }

    static AudioMixer Mixer()
    {
        // The mixer is read from a private field of the scene's LoadAudioSettings, so the asserts
        // see the same mixer that component holds.
        return (AudioMixer)Wire.Get(Object.FindObjectOfType<LoadAudioSettings>(), "audioMixer");
    }

    static float Volume(string name)
    {
        // Exposed mixer values are decibels: 0 is full volume and lower values are quieter, as the
        // asserts below expect. The bool that GetFloat returns is ignored.
        Mixer().GetFloat(name, out float value);
        return value;
    }

    [Fact]
    public void SplashShowsTheLogosInTurnThenTurnsTheManagerOnAndTheTitleEntersTheMainMenuOnce()
    {
        // A second start, watched from its first frame.
        EngineLoop.Reset();
        // After Reset the scenes have to be registered again before the startup scene can be
        // loaded.
        Scenes.Register();
        SceneManager.LoadSceneAsync(Scenes.Startup, LoadSceneMode.Single);
        // One second in, the studio logo shows while the team logo and the game manager object are
        // still off.
        EngineLoop.Run(1f, Play.Frame);
        GameObject canvas = GameObject.Find("Splash Canvas");
        // The manager object is reached through the splash controller's private field, because
        // GameObject.Find does not return inactive objects.
        GameObject manager = (GameObject)Wire.Get(canvas.GetComponent<SplashController>(), "gameManagerReference");
        Assert.True(Child(canvas, "Studio Logo").activeSelf);
        Assert.False(Child(canvas, "Team Logo").activeSelf);
        Assert.False(manager.activeSelf);
        Assert.NotNull(GameObject.Find("Engine Logo"));
        Assert.Null(GameObject.Find("School Logo"));
        // The logos stand at the height of the player's head.
        Assert.Equal(1.7f, GameObject.Find("Splash Logos").transform.position.y, 3);

        // At 3 s the team logo has replaced the studio logo.
        EngineLoop.Run(2f, Play.Frame);
        Assert.False(Child(canvas, "Studio Logo").activeSelf);
        Assert.True(Child(canvas, "Team Logo").activeSelf);
        Assert.False(manager.activeSelf);

        // At 4.5 s the manager is active and is the GameManager that Operator hands out.
        EngineLoop.Run(1.5f, Play.Frame);
        Assert.False(Child(canvas, "Team Logo").activeSelf);
        Assert.True(manager.activeSelf);
        Assert.Same(manager.GetComponent<GameManager>(), Operator.GetGameManager());
        // The first 3D logo has flown off, the second is fading in.
        Assert.False(GameObject.Find("Engine Logo").GetComponent<Rigidbody>().isKinematic);
        Assert.NotNull(GameObject.Find("School Logo"));

        // Runs out the rest of Play.SplashTime, since 1 + 2 + 1.5 = 4.5 s have already run; the
        // title still waits for the GameTitle animation event.
        EngineLoop.Run(Play.SplashTime - 4.5f, Play.Frame);
        Assert.Null(GameObject.Find("Title Logo"));
        GameObject dissolve = GameObject.Find("Dissolve Splash");
        Contacts.AnimationEvent(dissolve, "GameTitle");
        GameObject title = GameObject.Find("Title Logo");
        Assert.NotNull(title);

        // The player's hand hovers the title and presses it; a second press starts nothing.
        Animator animator = title.GetComponent<Animator>();
        HoverButton button = title.GetComponent<HoverButton>();
        Hand hand = Operator.GetRightHand();
        EngineLoop.Step(Play.Frame);
        hand.HoverOn(title.GetComponent<Interactable>());
        Assert.True(animator.GetBool("Hover"));
        // A press and release sets the Start trigger and clears Hover.
        button.Press(hand);
        button.Release(hand);
        Assert.True(animator.GetBool("Start"));
        Assert.False(animator.GetBool("Hover"));
        // Start is cleared so the next press can show that it sets nothing.
        animator.ResetTrigger("Start");
        button.Press(hand);
        Assert.False(animator.GetBool("Start"));
        hand.HoverOn(null);

        // The EnterGame event loads the main menu, and Settle waits for the load.
        Contacts.AnimationEvent(title, "EnterGame");
        Play.Settle();
        Assert.Equal(BuildSceneIndex.MAIN_MENU, Operator.GetGameManager().GetCurrentLevel());
        Assert.True(SceneManager.GetSceneByBuildIndex((int)BuildSceneIndex.MAIN_MENU).isLoaded);
    }

    [Fact]
    public void LevelSelectShowsATilePerLevelAndStartsOnlyAnOpenOne()
    {
        // Data index 0 is the tile labelled 1: two stars and a high score of 6.5. Index 1 is open
        // but unplayed, and later levels are left locked.
        LevelData.UpdateLevelCompletionState(0, LevelCompletedState.TWOSTAR);
        LevelData.UpdateLevelCompletionScore(0, 6.5f);
        LevelData.UpdateLevelCompletionState(1, LevelCompletedState.OPENED);
        Play.EnterMainMenu();

        GameObject tiles = GameObject.Find("Level Tiles");
        Assert.Equal(12, tiles.transform.childCount);
        GameObject first = GameObject.Find("Level Tile 1");
        Assert.StartsWith("There's only one way", Child(first, "Story").GetComponent<TextMeshPro>().text);
        // The score shows with a dollar sign exactly as stored, 6.5, not padded to two decimals.
        Assert.Equal("Highscore: $6.5", Child(first, "Highscore").GetComponent<TextMeshPro>().text);
        Assert.Equal("1", Child(first, "Level Number").GetComponent<TextMeshPro>().text);
        // Two stars means One Star and Two Star on, with Three Star and Lock off.
        Assert.Equal(new[] { true, true, false, false }, new[] { Child(first, "One Star").activeSelf,
            Child(first, "Two Star").activeSelf, Child(first, "Three Star").activeSelf, Child(first, "Lock").activeSelf });
        GameObject second = GameObject.Find("Level Tile 2");
        // An open level with no score shows dashes and no stars.
        Assert.Equal("Highscore: ---", Child(second, "Highscore").GetComponent<TextMeshPro>().text);
        Assert.False(Child(second, "One Star").activeSelf);
        GameObject third = GameObject.Find("Level Tile 3");
        // A locked tile shows the lock and day and hides its story and number.
        Assert.True(Child(third, "Lock").activeSelf);
        Assert.True(Child(third, "Day").activeSelf);
        Assert.False(Child(third, "Story").activeSelf);
        Assert.False(Child(third, "Level Number").activeSelf);

        GameObject tablet = GameObject.Find("Tablet");
        PlayerHand().Grab(tablet);
        Play.Press("Level Select Button");
        // Three rights then one left go 1, 2, 3, 4, 3; a locked tile can be selected but not
        // started.
        Play.Press("Right Arrow");
        Play.Press("Right Arrow");
        Play.Press("Right Arrow");
        Play.Press("Left Arrow");
        Assert.Equal(3, LevelSelectArrow.levelNumber);
        Play.Settle();
        // With tile 1 at x 0 and tile 3 at -13, the strip moves 6.5 per tile. The selected tile is
        // at full scale and the rest at half.
        Assert.Equal(-13f, tiles.transform.localPosition.x, 1);
        Assert.Equal(1f, third.transform.localScale.x, 1);
        Assert.Equal(0.5f, first.transform.localScale.x, 1);

        // Day 3 is locked: start shows no tutorial.
        Play.Press("Start Button");
        GameObject videoScreen = Child(tablet, "Video Screen");
        // The video screen stays hidden, so the locked day started nothing.
        Assert.False(videoScreen.activeSelf);

        Play.Press("Left Arrow");
        // Tile 2 is open, so start plays its tutorial video.
        Play.Press("Start Button");
        Assert.True(videoScreen.activeSelf);
        VideoPlayer player = GameObject.FindGameObjectWithTag("TutorialVideoPlayer").GetComponent<VideoPlayer>();
        Assert.True(player.isPlaying);
        Assert.Equal("Tutorial Day 2", player.clip.name);

        Play.Press("Skip Video");
        // Skipping sets the loading text and hides the screen before the level loads.
        Assert.Equal("loading", Child(Child(videoScreen, "Skip Video"), "Loading Text").GetComponent<TextMeshProUGUI>().text);
        Assert.False(videoScreen.activeSelf);
        Play.Settle();
        Assert.Equal(BuildSceneIndex.GAME_LEVEL, Operator.GetGameManager().GetCurrentLevel());
        // Tile 2 loads level data 1, and afterwards the selection is back on tile 1.
        Assert.Equal(1, Operator.GetGameManager().GetCurrentLevelDataNumber());
        Assert.Equal(1, LevelSelectArrow.levelNumber);
    }

    [Fact]
    public void TheTutorialsEndAndThePlayButtonAlsoLoadTheChosenLevel()
    {
        Play.EnterMainMenu();
        GameObject tablet = GameObject.Find("Tablet");
        PlayerHand().Grab(tablet);
        Play.Press("Level Select Button");
        // The selection is on tile 1, as set in the constructor.
        Play.Press("Start Button");
        // The video screen's animation ends with the video, in the LoadLevel event.
        Contacts.AnimationEvent(Child(tablet, "Video Screen"), "LoadLevel");
        Play.Settle();
        Assert.Equal(BuildSceneIndex.GAME_LEVEL, Operator.GetGameManager().GetCurrentLevel());
        // The first tile loads level data 0.
        Assert.Equal(0, Operator.GetGameManager().GetCurrentLevelDataNumber());

        Play.Press("Main Menu Option");
        Play.Settle();
        // The menu scene is new, so the tablet is found and grabbed again.
        PlayerHand().Grab(GameObject.Find("Tablet"));
        Play.Press("Level Select Button");
        // Tile 2 is locked here, so Play leaves the game in the main menu.
        Play.Press("Right Arrow");
        Play.Press("Play Button");
        Play.Settle();
        Assert.Equal(BuildSceneIndex.MAIN_MENU, Operator.GetGameManager().GetCurrentLevel());
        Play.Press("Left Arrow");
        // Back on tile 1, Play loads level data 0.
        Play.Press("Play Button");
        Play.Settle();
        Assert.Equal(BuildSceneIndex.GAME_LEVEL, Operator.GetGameManager().GetCurrentLevel());
        Assert.Equal(0, Operator.GetGameManager().GetCurrentLevelDataNumber());
    }

    [Fact]
    public void AfterTheTabletsPlayButtonStartsALevelTheLevelSelectIsBackOnDayOne()
    {
        LevelData.UpdateLevelCompletionState(1, LevelCompletedState.OPENED);
        Play.EnterMainMenu();
        PlayerHand().Grab(GameObject.Find("Tablet"));
        Play.Press("Level Select Button");
        // One right selects tile 2, opened above.
        Play.Press("Right Arrow");
        Play.Press("Play Button");
        Play.Settle();
        Assert.Equal(1, Operator.GetGameManager().GetCurrentLevelDataNumber());

        Play.Press("Main Menu Option");
        Play.Settle();
        // Back in the main menu, tile 1 is the selected one at full scale.
        Assert.Equal(1f, GameObject.Find("Level Tile 1").transform.localScale.x, 1);
        PlayerHand().Grab(GameObject.Find("Tablet"));
        Play.Press("Level Select Button");
        // Left on the first tile moves nothing, and the strip stays at x 0.
        Play.Press("Left Arrow");
        Play.Settle();
        Assert.Equal(0f, GameObject.Find("Level Tiles").transform.localPosition.x, 1);
    }

    [Fact]
    public void TheLeversLevelGridLoadsOpenLevelsOnly()
    {
        // Index 0 gets three stars and index 1 one star; nothing is saved for the rest.
        LevelData.UpdateLevelCompletionState(0, LevelCompletedState.THREESTAR);
        LevelData.UpdateLevelCompletionState(1, LevelCompletedState.ONESTAR);
        Play.EnterMainMenu();

        LevelSelectButton[] buttons = Object.FindObjectsOfType<LevelSelectButton>();
        Assert.Equal(12, buttons.Length);
        // Buttons are told apart by their label text, the level number.
        LevelSelectButton second = System.Array.Find(buttons, b => b.GetComponentInChildren<Text>().text == "2");
        LevelSelectButton fourth = System.Array.Find(buttons, b => b.GetComponentInChildren<Text>().text == "4");
        // The second button has a green background, a yellow first star and gray for the stars not
        // earned.
        Assert.Equal(Color.green, second.GetComponent<Image>().color);
        Assert.Equal(Color.yellow, second.transform.Find("One Star").GetComponent<Image>().color);
        Assert.Equal(Color.gray, second.transform.Find("Two Star").GetComponent<Image>().color);
        // The fourth level has nothing saved: its star is clear and its highlight off.
        Assert.Equal(Color.clear, fourth.transform.Find("One Star").GetComponent<Image>().color);
        Assert.False(fourth.transform.Find("Highlight").gameObject.activeSelf);

        // Pressing it stays in the main menu.
        fourth.GetComponent<Button>().Press();
        Play.Settle();
        Assert.Equal(BuildSceneIndex.MAIN_MENU, Operator.GetGameManager().GetCurrentLevel());

        // The second button loads level data 1.
        second.GetComponent<Button>().Press();
        Play.Settle();
        Assert.Equal(BuildSceneIndex.GAME_LEVEL, Operator.GetGameManager().GetCurrentLevel());
        Assert.Equal(1, Operator.GetGameManager().GetCurrentLevelDataNumber());
    }

    [Fact]
    public void PullHandleStartsTheShiftThenTogglesPause()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        StartPanelPullHandle handle = Object.FindObjectOfType<StartPanelPullHandle>();
        Collider handleCollider = handle.GetComponent<Collider>();
        Collider ceiling = handle.transform.parent.Find("Ceiling").GetComponent<Collider>();
        Collider register = handle.transform.parent.parent.Find("Cash Register").GetComponent<Collider>();
        TextMeshProUGUI text = handle.transform.parent.Find("Panel Text").GetComponent<TextMeshProUGUI>();
        GameClock clock = Operator.GetSceneGameClock();
        GameManager manager = Operator.GetGameManager();

        // Before the start, the register does nothing.
        Contacts.CollisionEnter(handleCollider, register);
        EngineLoop.Step(Play.Frame);
        Assert.False(clock.IsGameStarted());

        // Hitting the ceiling starts the clock and clears the panel text.
        Contacts.CollisionEnter(handleCollider, ceiling);
        EngineLoop.Step(Play.Frame);
        Assert.True(clock.IsGameStarted());
        Assert.Equal("", text.text);

        // While held, dropping onto the register does not pause.
        Hand hand = PlayerHand();
        // While held, the handle's collision with the register is ignored.
        hand.Grab(handle.gameObject);
        Contacts.CollisionEnter(handleCollider, register);
        Assert.False(manager.Paused());
        hand.Release(handle.gameObject);

        // Released, the same collision pauses the game and shows PAUSED.
        Contacts.CollisionEnter(handleCollider, register);
        Assert.True(manager.Paused());
        Assert.Equal("PAUSED", text.text);

        // The ceiling now unpauses rather than starting anything.
        Contacts.CollisionEnter(handleCollider, ceiling);
        Assert.False(manager.Paused());
        Assert.Equal("", text.text);
    }

    [Fact]
    public void RestartReloadsTheLevelAndTheMenuOptionsLeave()
    {
        LevelData.UpdateLevelCompletionState(1, LevelCompletedState.OPENED);
        Play.EnterMainMenu();
        // With index 1 opened, LoadLevel(2) lands on level data 1.
        Play.LoadLevel(2);
        SceneController before = Operator.GetActiveSceneController();

        // Restart Option reloads the level with the same data number.
        Play.Press("Restart Option");
        Play.Settle();
        SceneController after = Operator.GetActiveSceneController();
        // The old controller is destroyed, and Unity's overloaded == compares it equal to null;
        // Assert.Null checks a plain reference and would not see that.
        Assert.True(before == null);
        Assert.NotNull(after);
        Assert.Equal(BuildSceneIndex.GAME_LEVEL, after.GetCurrentSceneIndex());
        Assert.Equal(1, after.GetCurrentLevelDataNumber());

        Play.Press("Main Menu Option");
        Play.Settle();
        Assert.Equal(BuildSceneIndex.MAIN_MENU, Operator.GetGameManager().GetCurrentLevel());
        // Leaving for the main menu records a level_quit analytics event.
        Assert.Contains(AnalyticsEvent.Recorded, e => e.name == "level_quit");
    }

    [Fact]
    public void PauseMenuDragsOnlyWithinItsChainAndItsMainMenuOptionIsBlockedInsideACounter()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        GameObject option = GameObject.Find("Main Menu Option");
        Collider options = Object.FindObjectOfType<OptionsStation>().GetComponent<Collider>();

        GameObject pauseMenu = GameObject.Find("Pause Menu");
        PlayerHand().Grab(pauseMenu);
        // Dragged down to y 0.3, after one frame it sits at y 1.2 with x and z kept, and it stays
        // kinematic while held.
        pauseMenu.transform.position = new Vector3(1f, 0.3f, 1f);
        EngineLoop.Step(Play.Frame);
        Assert.Equal(new Vector3(1f, 1.2f, 1f), pauseMenu.transform.position);
        Assert.True(pauseMenu.GetComponent<Rigidbody>().isKinematic);
        PlayerHand().Release(pauseMenu);

        // Resting on the options counter or the service counter, the option does nothing.
        foreach (Collider counter in new[] { options, Object.FindObjectOfType<ServiceCounter>().GetComponent<Collider>() })
        {
            // Resting in a counter's trigger turns the option's highlight off, and a press then
            // does nothing.
            Contacts.TriggerEnter(option.GetComponent<Collider>(), counter);
            Assert.False(option.transform.Find("Highlight").gameObject.activeSelf);
            Play.Press("Main Menu Option");
            Play.Settle();
            Assert.Equal(BuildSceneIndex.GAME_LEVEL, Operator.GetGameManager().GetCurrentLevel());

            // Leaving the counter brings the highlight back.
            Contacts.TriggerExit(option.GetComponent<Collider>(), counter);
            Assert.True(option.transform.Find("Highlight").gameObject.activeSelf);
        }
        // Off both counters, the option leads to the main menu.
        Play.Press("Main Menu Option");
        Play.Settle();
        Assert.Equal(BuildSceneIndex.MAIN_MENU, Operator.GetGameManager().GetCurrentLevel());
    }

    [Fact]
    public void VolumeKnobsSetTheMixerFillTheBarsAndAreRestoredOnTheNextStart()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        GameObject station = Object.FindObjectOfType<OptionsStation>().gameObject;
        Image sfxBar = Child(station, "SFX Bar").GetComponent<Image>();
        Image bgmBar = Child(station, "BGM Bar").GetComponent<Image>();
        // Nothing saved yet: full volume, full bars.
        Assert.Equal(0f, Volume("masterVolume"));
        Assert.Equal(1f, sfxBar.fillAmount);

        // Master is set to 90 and SFX to 45; each change is read on the next frame.
        Child(station, "Master Knob").GetComponent<CircularDrive>().TurnTo(90f);
        EngineLoop.Step(Play.Frame);
        Child(station, "SFX Knob").GetComponent<CircularDrive>().TurnTo(45f);
        EngineLoop.Step(Play.Frame);
        // Turned to the far stop, the knob gives the top of the range.
        Child(station, "BGM Knob").GetComponent<CircularDrive>().TurnTo(120f);
        EngineLoop.Step(Play.Frame);
        // At 120 the BGM reads -40 dB.
        Assert.Equal(-40f, Volume("bgmVolume"), 2);
        // Turned further to 200, it reads -20 dB and its bar is half full.
        Child(station, "BGM Knob").GetComponent<CircularDrive>().TurnTo(200f);
        EngineLoop.Step(Play.Frame);
        // Master at 90 gives -50 dB, and SFX at 45 gives -65 dB with its bar at 0.125.
        Assert.Equal(-50f, Volume("masterVolume"), 2);
        Assert.Equal(-65f, Volume("sfxVolume"), 2);
        Assert.Equal(-20f, Volume("bgmVolume"), 2);
        Assert.Equal(0.125f, sfxBar.fillAmount, 3);
        Assert.Equal(0.5f, bgmBar.fillAmount, 3);
        // The value is saved to PlayerPrefs under "Master Volume", in decibels.
        Assert.Equal(-50f, PlayerPrefs.GetFloat("Master Volume"), 2);

        // A second boot sets the mixer from the saved values before any scene is entered.
        Play.Boot();
        Assert.Equal(-50f, Volume("masterVolume"), 2);
        Assert.Equal(-65f, Volume("sfxVolume"), 2);
        Assert.Equal(-20f, Volume("bgmVolume"), 2);
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        station = Object.FindObjectOfType<OptionsStation>().gameObject;
        // Back in a level, the knob turns to its saved angle and the bar refills to the saved
        // level.
        Assert.Equal(90f, Child(station, "Master Knob").transform.localRotation.eulerAngles.z, 1);
        Assert.Equal(0.125f, Child(station, "SFX Bar").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void MainMenuSlidersFollowTheSavedVolumesAndSetTheMixer()
    {
        // A saved SFX volume of -20 dB is set before the menu loads.
        PlayerPrefs.SetFloat("SFX Volume", -20f);
        Play.EnterMainMenu();
        GameObject slider = GameObject.Find("SFX Slider");
        LinearDrive drive = slider.GetComponent<LinearDrive>();
        // The slider starts 0.75 of the way along its track, and 0.25 later gives -60; both points
        // fit dB = -80 + 80 × position.
        Assert.Equal(0.75f, Mathf.InverseLerp(drive.startPosition.position.x, drive.endPosition.position.x, slider.transform.position.x), 3);
        Assert.Equal(-20f, Volume("sfxVolume"), 2);

        drive.MoveTo(0.25f);
        EngineLoop.Step(Play.Frame);
        Assert.Equal(-60f, Volume("sfxVolume"), 2);
        // The new volume is saved at once.
        Assert.Equal(-60f, PlayerPrefs.GetFloat("SFX Volume"), 2);
    }

    [Fact]
    public void MenuLeverBringsEachPanelIntoViewTheLevelPutsUpItsFoodMenuAndTheLoadButtonLoadsTheNextScene()
    {
        Play.EnterMainMenu();
        LinearDrive lever = GameObject.Find("Lever Handle").GetComponent<LinearDrive>();
        Transform levelSelect = GameObject.Find("Level Select Panel").transform;
        Transform options = GameObject.Find("Options Panel").transform;
        Transform credits = GameObject.Find("Credits Panel").transform;
        // One frame places the panels: level select at z 2, options at 3.5, credits at 5.
        EngineLoop.Step(Play.Frame);
        Assert.Equal(new[] { 2f, 3.5f, 5f }, new[] { levelSelect.position.z, options.position.z, credits.position.z });

        // At 0.5 the order rotates, and options takes z 2, the place level select held.
        lever.MoveTo(0.5f);
        EngineLoop.Step(Play.Frame);
        Assert.Equal(new[] { 5f, 2f, 3.5f }, new[] { levelSelect.position.z, options.position.z, credits.position.z });
        // Between the notches the panels stay.
        lever.MoveTo(0.75f);
        EngineLoop.Step(Play.Frame);
        Assert.Equal(2f, options.position.z);
        // At 1, credits take z 2.
        lever.MoveTo(1f);
        EngineLoop.Step(Play.Frame);
        Assert.Equal(new[] { 3.5f, 5f, 2f }, new[] { levelSelect.position.z, options.position.z, credits.position.z });

        LevelData.UpdateLevelCompletionState(2, LevelCompletedState.OPENED);
        // With index 2 opened, LoadLevel(3) puts up the day 3 food menu as a clone at Food Menu
        // Spot, and no plain Food Menu exists.
        Play.LoadLevel(3);
        Assert.Null(GameObject.Find("Food Menu"));
        GameObject menu = GameObject.Find("Food Menu Day 3(Clone)");
        Assert.NotNull(menu);
        Assert.Equal(GameObject.Find("Food Menu Spot").transform.position, menu.transform.position);

        GameObject button = GameObject.Find("Scene Load Button");
        // The main menu is not loaded before the press.
        Assert.False(SceneManager.GetSceneByBuildIndex((int)BuildSceneIndex.MAIN_MENU).isLoaded);
        button.GetComponent<HoverButton>().Press(PlayerHand());
        button.GetComponent<HoverButton>().Release(PlayerHand());
        EngineLoop.Step(Play.Frame);
        // A second press while the scene is still loading loads nothing more.
        button.GetComponent<HoverButton>().Press(PlayerHand());
        EngineLoop.Run(1f, Play.Frame);
        // After 1 s the main menu is loaded exactly once, and the button has turned clear.
        Assert.True(SceneManager.GetSceneByBuildIndex((int)BuildSceneIndex.MAIN_MENU).isLoaded);
        Assert.Equal(1, Enumerable.Range(0, SceneManager.sceneCount).Count(i => SceneManager.GetSceneAt(i).buildIndex == (int)BuildSceneIndex.MAIN_MENU));
        Assert.Equal(Color.clear, button.GetComponent<Image>().color);
    }

    [Fact]
    public void TabletSwitchesScreensAsPickedUpAndPutDownAndRollsTheCredits()
    {
        Play.EnterMainMenu();
        GameObject tablet = GameObject.Find("Tablet");
        Animator roll = GameObject.Find("Credits Roll").GetComponent<Animator>();
        // Lying down, the tablet shows its lock screen.
        Assert.True(Child(tablet, "Lock Screen").activeSelf);
        Assert.False(Child(tablet, "Home Screen").activeSelf);

        Hand hand = PlayerHand();
        // Picking it up shows the home screen and home button and pauses the game.
        hand.Grab(tablet);
        Assert.True(Child(tablet, "Home Screen").activeSelf);
        Assert.True(Child(tablet, "Home Button").activeSelf);
        Assert.False(Child(tablet, "Lock Screen").activeSelf);
        Assert.True(Operator.GetGameManager().Paused());

        // The credits screen replaces home and sets the roll's Play flag; Home clears it again.
        Play.Press("Credits Button");
        Assert.True(Child(tablet, "Credits Screen").activeSelf);
        Assert.False(Child(tablet, "Home Screen").activeSelf);
        Assert.True(roll.GetBool("Play"));
        Play.Press("Home Button");
        Assert.False(roll.GetBool("Play"));
        Play.Press("Credits Button");

        // Releasing it from the credits screen goes back to lock, stops the roll and unpauses.
        hand.Release(tablet);
        Assert.True(Child(tablet, "Lock Screen").activeSelf);
        Assert.False(Child(tablet, "Credits Screen").activeSelf);
        Assert.False(Child(tablet, "Home Button").activeSelf);
        Assert.False(roll.GetBool("Play"));
        Assert.False(Operator.GetGameManager().Paused());

        // Dropped, it lands on the floor and goes back to where it lay.
        Vector3 home = tablet.transform.position;
        tablet.transform.position = new Vector3(1f, 0f, 1f);
        // After landing on the floor and 4.1 s, it is back within 1e-4 of where it lay.
        Contacts.CollisionEnter(tablet.GetComponent<Collider>(), GameObject.Find("Floor").GetComponent<Collider>());
        EngineLoop.Run(4.1f, Play.Frame);
        Assert.True(Vector3.Distance(home, tablet.transform.position) < 1e-4f);
    }
}
