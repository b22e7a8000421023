using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one button per level in a snaking grid, shown with star ratings taken from LevelData.
/// </summary>
public class LevelSelector : MonoBehaviour
{
    //reference to ask for scene loading
    [SerializeField] private SceneController mySceneControllerReference;

    //holder for instantiating level buttons
    [SerializeField] private Transform myCanvasReference;

    //level button to instantiate
    [SerializeField] private GameObject levelButton;

    //track the buttons antiationed
    private List<GameObject> currentLevelButtonList;

    //make for all the buttons in the level canvas        
    private void Start()
    {
        if (myCanvasReference) //validation check
        {
            if (levelButton) //validation check
            {
                currentLevelButtonList = new List<GameObject>();

                //get the level count from levelsdata, if not populated yet use an expected amount
                int expectlevelcount = (LevelData.GetLevelCount() > 0) ? LevelData.GetLevelCount() : 10;
                //set up the placement variables
                float constrow = -0.5f;
                float yvalue = 0.25f;
                bool firstloop = true;
                bool isreverseddirection = false;
                //run through for each level
                for (int i = 0; i < expectlevelcount; i++)
                {
                    GameObject newbutton = Instantiate(levelButton, myCanvasReference);
                    currentLevelButtonList.Add(newbutton);
                    RectTransform buttonrect = newbutton?.GetComponent<RectTransform>();
                    if (buttonrect)
                    {
                        // A small negative z sets each button slightly off the canvas plane.
                        buttonrect.localPosition = new Vector3(constrow, yvalue, -0.0025f);
                    }

                    //given per level information, set the button light up coloring
                    if (LevelData.GetLevelCount() > 0)
                    {
                        LevelSelectButton butoninfo = newbutton?.GetComponent<LevelSelectButton>();
                        butoninfo?.SetPanelReference(this);
                        butoninfo?.SetLevelNumber(i);
                        LevelCompletedState levelstate = LevelData.GetLevelCompletionState(i);
                        switch (levelstate)
                        {
                            case LevelCompletedState.OPENED:
                                {
                                    butoninfo?.EnableLevel(true);
                                    butoninfo?.SetCompletedStarLevel(0);
                                }
                                break;
                            case LevelCompletedState.ONESTAR:
                                {
                                    butoninfo?.EnableLevel(true);
                                    butoninfo?.SetCompletedStarLevel(1);
                                }
                                break;
                            case LevelCompletedState.TWOSTAR:
                                {
                                    butoninfo?.EnableLevel(true);
                                    butoninfo?.SetCompletedStarLevel(2);
                                }
                                break;
                            case LevelCompletedState.THREESTAR:
                                {
                                    butoninfo?.EnableLevel(true);
                                    butoninfo?.SetCompletedStarLevel(3);
                                }
                                break;
                            default: //CLOSED
                                {
                                    butoninfo?.EnableLevel(false);
                                    butoninfo?.SetCompletedStarLevel(0);
                                }
                                break;
                        }
                    }
                    else
                    {
                        LevelSelectButton butoninfo = newbutton?.GetComponent<LevelSelectButton>();
                        butoninfo?.SetPanelReference(this);
                        butoninfo?.SetLevelNumber(i);
                        // Random placeholder state. Stars are set before EnableLevel, so they only
                        // take effect if a button that was already open is reused.
                        butoninfo?.SetCompletedStarLevel(Random.Range(0, 4));
                        butoninfo?.EnableLevel(Random.Range(0, 101) % 2 == 0);
                    }

                    //set the level number on the button
                    Text levelnumber = newbutton?.GetComponentInChildren<Text>();
                    if (levelnumber)
                    {
                        levelnumber.text = (i+1).ToString("D0");
                    }

                    //calculations to place the next one
                    if (yvalue <= -0.25f) //bottom
                    {
                        if (firstloop)
                        {
                            yvalue += isreverseddirection ? 0.25f : -0.25f;
                            firstloop = false;
                        }
                        else
                        {
                            firstloop = true;
                            isreverseddirection = true;
                            constrow += 0.25f;
                        }
                    }
                    else if (yvalue >= 0.25f) //top
                    {
                        if (firstloop)
                        {
                            yvalue += isreverseddirection ? 0.25f : -0.25f;
                            firstloop = false;
                        }
                        else
                        {
                            firstloop = true;
                            isreverseddirection = false;
                            constrow += 0.25f;
                        }
                    }
                    else //middle
                    {
                        yvalue += (isreverseddirection) ? 0.25f : -0.25f;
                        firstloop = false;
                    }
                }
            }
        }
    }


    //ask the scene controller to load the new scene
    public void LoadLevel(int levelid)
    {
        mySceneControllerReference?.LoadLevel(BuildSceneIndex.GAME_LEVEL, levelid);
    }


    //when loading is done, bring the levels back
    public void EnableLevelSelectionButtons()
    {
        // i holds the count, which is 0 when Start never built the list, so the loop skips.
        for (int i = currentLevelButtonList?.Count ?? 0, j = 0; j < i; j++)
        {
            LevelSelectButton butoninfo = currentLevelButtonList[j].GetComponent<LevelSelectButton>();
            butoninfo.EnableClicking();
        }
    }

    //so players can't press a button while waiting
    public void DisableLevelSelectionButtons()
    {
        for (int i = currentLevelButtonList?.Count ?? 0, j = 0; j < i; j++)
        {
            LevelSelectButton butoninfo = currentLevelButtonList[j].GetComponent<LevelSelectButton>();
            butoninfo.DisableClicking();
        }
    }
}
