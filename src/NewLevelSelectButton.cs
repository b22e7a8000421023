/*
 * Starts the selected level, either directly or by first showing its tutorial video. The level
 * always comes from LevelSelectArrow's static selection, and a level LevelData marks CLOSED does
 * nothing on either path.
 */
using Valve.VR.InteractionSystem;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
public class NewLevelSelectButton : MonoBehaviour
{
    // The level select where the button lives in
    [SerializeField] private NewLevelSelect myLevelSelect;

    private int myLevelNumber;

    private bool isMyLevelOpen;

    /// <summary>
    /// Once set, later calls to LoadMyLevel are ignored for the rest of this button's life.
    /// </summary>
    private bool isLoadingLevel = false;

    [SerializeField] GameObject videoPlayerObject;
    [SerializeField] GameObject videoScreen;

    [SerializeField] VideoClip[] tutorials;  

    private void Start()
    {
        videoPlayerObject = GameObject.FindGameObjectWithTag("TutorialVideoPlayer");
    }

    /// <summary>
    /// Set the button's level to be loaded when pressed
    /// </summary>
    public void SetLevelNumber(int newlevel)
    {
        myLevelNumber = newlevel;
    }

    /// <summary>
    /// Loads the assigned level
    /// </summary>
    public void LoadMyLevel()
    {

        // levelNumber is 1-based, so selection 1 checks and loads index 0.
        if (LevelData.GetLevelCompletionState(LevelSelectArrow.levelNumber - 1) != LevelCompletedState.CLOSED)
            if (!isLoadingLevel)
            {
                myLevelSelect?.LoadLevel(LevelSelectArrow.levelNumber - 1);
                isLoadingLevel = true;
                // Reset Level Select, as SkipVideo does
                LevelSelectArrow.levelNumber = 1;
            }
    }

    public void LoadLevel()
    {
        if(LevelData.GetLevelCompletionState(LevelSelectArrow.levelNumber - 1) != LevelCompletedState.CLOSED)
        {
            videoScreen.SetActive(true);

            if (videoPlayerObject == null)
            {
                videoPlayerObject = GameObject.FindGameObjectWithTag("TutorialVideoPlayer");
            }

            var VideoPlayer = videoPlayerObject.GetComponent<VideoPlayer>();
            // Indexed by the 1-based selection, so level 1 plays tutorials[1], and the array needs
            // an entry for every index up to maxLevel (12).
            VideoPlayer.clip = tutorials[LevelSelectArrow.levelNumber];
            VideoPlayer.Play();
        }
    }
}
