using UnityEngine;

public class MenuFunctions : MonoBehaviour
{
    [SerializeField] GameObject finalDialogue;

    /// <summary>
    /// Kills the process instead of a normal quit; in the editor nothing happens beyond the log.
    /// </summary>
    public void Exit()
    {
        // If in the main menu, quit the game.
        // Else, go back to the main menu.
        if (Operator.GetGameManager().GetCurrentLevel() == BuildSceneIndex.MAIN_MENU)
        {
            if (Debug.isDebugBuild)
                Debug.Log("Application will quit now");
            if (!Application.isEditor)
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }

        }
        else
            Operator.GetGameManager().LoadNewLevel(BuildSceneIndex.MAIN_MENU, 0);
    }
}
