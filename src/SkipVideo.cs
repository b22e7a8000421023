using TMPro;
using UnityEngine;

public class SkipVideo : MonoBehaviour
{
    public void LoadLevel(){
        // Load Main Level based on selected level
        Operator.GetGameManager().LoadNewLevel(BuildSceneIndex.GAME_LEVEL, LevelSelectArrow.levelNumber-1);
        // Reset Level Select 
        LevelSelectArrow.levelNumber = 1;

        // Make sure the loading text is on while we start to load the level
        transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = "loading";
        transform.GetChild(2).GetComponent<TextMeshProUGUI>().fontSize = .02f;

        // Turn off the raycast for pointing which could hit the back button
        Operator.GetLeftHand()?.GetComponentInChildren<HandController>()?.TogglePointer(false);
        Operator.GetRightHand()?.GetComponentInChildren<HandController>()?.TogglePointer(false);
    }

    public void ZoomExit(){
        // This function is called by the zoom effect when it finishes looking at the video
        transform.parent.GetComponent<Animator>().SetTrigger("Exit");
    }
}
