using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The few player actions that take the game from the title to a running shift and its end, as
/// the engine and the player would do them. The host runs them in order; tests run them too.
/// </summary>
public static class Play
{
    public const float Frame = 0.02f;

    /// <summary>Starts the game: the startup scene with the game manager and the title.</summary>
    public static void Boot()
    {
        EngineLoop.Reset();
        Random.InitState(1);
        Scenes.Register();
        SceneManager.LoadSceneAsync(Scenes.Startup, LoadSceneMode.Single);
        EngineLoop.Run(0.5f, Frame);
    }

    /// <summary>The title is pressed; its animation ends in the EnterGame event, which loads the main menu.</summary>
    public static void EnterMainMenu()
    {
        GameObject title = GameObject.Find("Title Logo");
        title.GetComponent<TitleLogo>().PlayGame();
        Contacts.AnimationEvent(title, "EnterGame");
        EngineLoop.Run(3f, Frame);
    }

    /// <summary>Loads level number n (1 to 12), as choosing it in the level select does.</summary>
    public static void LoadLevel(int level)
    {
        Operator.GetGameManager().LoadNewLevel(BuildSceneIndex.GAME_LEVEL, level - 1);
        EngineLoop.Run(3f, Frame);
    }

    /// <summary>Starts the shift, as the start panel's pull handle does.</summary>
    public static void StartShift()
    {
        Operator.GetActiveSceneController().StartTheGame();
        EngineLoop.Step(Frame);
    }
}
