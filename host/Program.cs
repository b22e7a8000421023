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

float timeLimit = LevelData.GetLevelTimeLimit(level - 1);
Console.WriteLine($"Shift of level {level} started: {timeLimit} s");
for (float time = 0f; time < timeLimit + 5f; time += 0.5f)
{
    EngineLoop.Run(0.5f, Play.Frame);
    // The physics step's part: a customer who has walked into a departure trigger touches it.
    foreach (DepartingCustomer exit in UnityEngine.Object.FindObjectsOfType<DepartingCustomer>())
    {
        foreach (Collider body in UnityEngine.Object.FindObjectsOfType<Collider>())
        {
            if (body.CompareTag("Customer") && Vector3.Distance(body.transform.position, exit.transform.position) < 1f)
            {
                Contacts.TriggerEnter(exit.GetComponent<Collider>(), body);
            }
        }
    }
}

GameObject panel = GameObject.Find("End Of Game Panel");
Console.WriteLine(panel ? "End of shift:\n" + panel.transform.Find("finalScoreText").GetComponent<TextMeshProUGUI>().text : "The shift did not end.");
Console.WriteLine($"Level {level} result: {LevelData.GetLevelCompletionState(level - 1)}, next level: {LevelData.GetLevelCompletionState(level)}");
