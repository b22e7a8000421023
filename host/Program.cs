using System;
using UnityEngine;
using TMPro;

// The start: does the engine's part for one run of the game, from the title to the end of a shift
// of the level given as the argument (1 to 12).
int level = args.Length > 0 ? int.Parse(args[0]) : 1;

Play.Boot();
Play.EnterMainMenu();
Play.LoadLevel(level);
Play.StartShift();

SceneController controller = Operator.GetActiveSceneController();
float timeLimit = LevelData.GetLevelTimeLimit(level - 1);
Console.WriteLine($"Shift of level {level} started: {timeLimit} s");
EngineLoop.Run(timeLimit + 5f, Play.Frame);

GameObject panel = GameObject.Find("End Of Game Panel");
Console.WriteLine(panel ? "End of shift:\n" + panel.transform.Find("finalScoreText").GetComponent<TextMeshProUGUI>().text : "The shift did not end.");
Console.WriteLine($"Level {level} result: {LevelData.GetLevelCompletionState(level - 1)}, next level: {LevelData.GetLevelCompletionState(level)}");
