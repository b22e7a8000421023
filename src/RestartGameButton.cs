/*
 * Reloads the level data number that the SceneController reports, using its scene index, or the
 * raw scene ID when that index is NONE.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartGameButton : MonoBehaviour
{
    //holder for game controller reference
    [SerializeField] private SceneController myGameControllerReference;


    //function to reload the last level the player was on
    public void RestartTheGame()
    {
        int levelloaded = myGameControllerReference?.GetCurrentLevelDataNumber() ?? -1;
        // A missing controller yields -1 here, so nothing is loaded in that case.
        if (levelloaded > -1) //safety check
        {
            BuildSceneIndex currentscene = myGameControllerReference?.GetCurrentSceneIndex() ?? BuildSceneIndex.NONE;
            if (currentscene == BuildSceneIndex.NONE)
            {
                int unprocessedscenenumber = myGameControllerReference?.GetCurrentSceneID() ?? -1;
                myGameControllerReference?.LoadLevel(unprocessedscenenumber,levelloaded);
            }
            else
            {
                myGameControllerReference?.LoadLevel(currentscene, levelloaded);
            }
        }
    }
}
