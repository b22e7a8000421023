/*
 * Forwards a chosen level index to the active scene controller as a game-level load, using the
 * controller cached in Start.
 */
using Valve.VR.InteractionSystem;
using UnityEngine;
using UnityEngine.UI;

public class NewLevelSelect : MonoBehaviour
{ 
    private SceneController mySceneControllerReference;

    private void Awake()
    {

    }

    private void Start()
    {
        mySceneControllerReference = Operator.GetActiveSceneController();
    }

    public void LoadLevel(int levelID)
    {
        // Does nothing when no controller was found.
        mySceneControllerReference?.LoadLevel(BuildSceneIndex.GAME_LEVEL, levelID);
    }
}
