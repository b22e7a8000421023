/*
 * Checks the game's start-up, level loading, the end of a shift with saving, the reading of a save
 * written for more levels, pausing, and a full run through the program's entry point. The first
 * test checks what exists before any menu is entered. The others move on with Play.EnterMainMenu,
 * LoadLevel, StartShift and Boot, and advance time with EngineLoop.Run. Progress is checked in
 * memory through LevelData, on disk through SavePath, and again after Play.Boot reads the save
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CoreTests : GameTest
{
    [Fact]
    public void StartReadsTwelveLevelsAndTheTitleEntersTheMainMenu()
    {
        GameManager manager = Operator.GetGameManager();
        Assert.NotNull(manager);
        Assert.Equal(12, LevelData.GetLevelCount());
        // Only the first level starts open. The second stays closed until the first is completed.
        Assert.Equal(LevelCompletedState.OPENED, LevelData.GetLevelCompletionState(0));
        Assert.Equal(LevelCompletedState.CLOSED, LevelData.GetLevelCompletionState(1));

        Play.EnterMainMenu();

        SceneController controller = Operator.GetActiveSceneController();
        Assert.NotNull(controller);
        Assert.Equal(BuildSceneIndex.MAIN_MENU, manager.GetCurrentLevel());
        Assert.Same(manager, Wire.Get(controller, "myGameManagerReference"));
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelLoadHandsTheLevelDataToTheSceneController()
    {
        Play.EnterMainMenu();
        // Level numbers start at 1, so level 3 reads back as level data number 2.
        Play.LoadLevel(3);

        SceneController controller = Operator.GetActiveSceneController();
        Assert.Equal(BuildSceneIndex.GAME_LEVEL, controller.GetCurrentSceneIndex());
        Assert.Equal(2, controller.GetCurrentLevelDataNumber());
        // The main menu scene is unloaded by the time the level is active.
        Assert.False(SceneManager.GetSceneByBuildIndex((int)BuildSceneIndex.MAIN_MENU).isLoaded);
        Assert.Equal(450f, (float)Wire.Get(controller, "currentLevelTimeLimit"));
        LevelRequirement stars = (LevelRequirement)Wire.Get(controller, "currentLevelRequirements");
        Assert.Equal(new[] { 3f, 5f, 7f }, new[] { stars.oneStar, stars.twoStar, stars.threeStar });

        // Level 3's stations stand at the waypoints of their direction; the unused ones get fillers.
        foreach (StationList station in LevelData.GetLevelStationData(2))
        {
            Assert.Null(GameObject.Find("Station Waypoint " + station.stationWaypoint));
        }
        // The o && check skips list entries whose objects have been destroyed, since a destroyed
        // Unity object converts to false.
        Assert.Equal(2, ((List<GameObject>)Wire.Get(controller, "sceneObjects")).FindAll(o => o && o.name.StartsWith("Empty")).Count);

        List<OrderType> orders = new List<OrderType>();
        // The controller hands out orders until it returns NONE. Level 3 gives 10, with at least
        // one mustard burger among them.
        for (OrderType order = controller.GetRandomOrderItem(); order != OrderType.NONE; order = controller.GetRandomOrderItem())
        {
            orders.Add(order);
        }
        Assert.Equal(10, orders.Count);
        Assert.Contains(OrderType.MUSTARD_BURGER, orders);
    }

    [Fact]
    public void ShiftEndsWhenTheClockRunsOutAndSavesTheProgress()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        Play.StartShift();
        GameClock clock = Operator.GetSceneGameClock();
        Assert.True(clock.IsGameStarted());
        Assert.Equal(450f, clock.GetTimeRemaining(), 0);

        // A sale of 4 and a tip of 1: the panel shows $4.00, and after reloading, level 0's top
        // score is their sum, 5.
        Operator.GetActiveSceneScoreTracker().AddNewScore(4f, 1f);
        // 451 s runs just past the 450 s clock.
        EngineLoop.Run(451f, Play.Frame);

        GameObject panel = GameObject.Find("End Of Game Panel");
        Assert.NotNull(panel);
        Assert.Contains("$4.00", panel.transform.Find("finalScoreText").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(LevelCompletedState.THREESTAR, LevelData.GetLevelCompletionState(0));
        Assert.Equal(LevelCompletedState.OPENED, LevelData.GetLevelCompletionState(1));
        // The save file exists as soon as the shift ends, and Boot later reads it back into
        // LevelData.
        Assert.True(File.Exists(SavePath));

        Play.Boot();
        Assert.Equal(LevelCompletedState.OPENED, LevelData.GetLevelCompletionState(1));
        Assert.Equal(5f, LevelData.GetLevelTopScore(0));
    }

    [Fact]
    public void SaveWithMoreLevelsThanLoadedKeepsTheLoadedLevelsProgress()
    {
        // A save written when there were thirteen levels: 13 states, then three blocks of 13 scores.
        using (BinaryWriter save = new BinaryWriter(File.Open(SavePath, FileMode.Create)))
        {
            save.Write(13);
            for (int i = 0; i < 13; i++) save.Write((int)LevelCompletedState.TWOSTAR);
            // 39 = 3 × 13 floats, all of them 7, so whichever of the thirteen entries is read for
            // level 11, the result is 7.
            for (int i = 0; i < 39; i++) save.Write(7f);
        }

        Play.Boot();
        // The level count stays 12 even though the save lists 13 levels.
        Assert.Equal(12, LevelData.GetLevelCount());
        Assert.Equal(LevelCompletedState.TWOSTAR, LevelData.GetLevelCompletionState(11));
        Assert.Equal(7f, LevelData.GetLevelTopScore(11));
        Play.EnterMainMenu();
        Assert.Equal(BuildSceneIndex.MAIN_MENU, Operator.GetGameManager().GetCurrentLevel());
    }

    [Fact]
    public void PauseStopsTheClockAndTheQueueUntilUnpaused()
    {
        Play.EnterMainMenu();
        Play.LoadLevel(1);
        Play.StartShift();
        GameClock clock = Operator.GetSceneGameClock();
        GameManager manager = Operator.GetGameManager();

        manager.PauseGame();
        // The time is read after pausing, so the 5 s run that follows must leave it unchanged.
        float remaining = clock.GetTimeRemaining();
        EngineLoop.Run(5f, Play.Frame);
        Assert.True(manager.Paused());
        Assert.Equal(remaining, clock.GetTimeRemaining());
        Assert.True((bool)Wire.Get(Operator.GetCurrentSceneCustomerQueue(), "isPaused"));

        manager.UnPauseGame();
        EngineLoop.Run(5f, Play.Frame);
        // After unpausing, 5 s of play take 5 s off the clock, to one decimal place.
        Assert.Equal(remaining - 5f, clock.GetTimeRemaining(), 1);
        Assert.False((bool)Wire.Get(Operator.GetCurrentSceneCustomerQueue(), "isPaused"));
    }

    [Fact]
    public void HostRunsFromTheTitleToTheShiftsResult()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Console output is captured for the run and restored in the finally block, so an
        // exception from the entry point cannot leave later code writing into this StringWriter.
        Console.SetOut(output);
        try
        {
            // The entry point is static, so Invoke gets null as its target, and the level number
            // is passed as its one string argument.
            typeof(Play).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "1" } });
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains("Shift of level 1 started: 450 s", output.ToString());
        Assert.Contains("level_fail", output.ToString());
        // With level_fail reported, the last line printed leaves level 1 OPENED and level 2
        // CLOSED.
        Assert.EndsWith("Level 1 result: OPENED, next level: CLOSED" + Environment.NewLine, output.ToString());
    }
}
