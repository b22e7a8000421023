/*
 * Builds the level-select grid. Start instantiates one button per level under myCanvasReference,
 * lays the buttons out in columns, and sets each button's number, open state and stars from
 * LevelData, or from random values when LevelData reports no levels. Each button gets this panel
 * as its reference, so a press comes back through LoadLevel, which forwards the button's
 * zero-based index to the SceneController. EnableLevelSelectionButtons and
 * DisableLevelSelectionButtons walk the stored list to show or hide every button's highlight. If
 * either serialized reference is missing, no buttons are made and the list stays null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
                // The list is created only here, so the two loops at the end see null before Start
                // runs or when a reference is missing.
                currentLevelButtonList = new List<GameObject>();

                //get the level count from levelsdata, if not populated yet use an expected amount
                int expectlevelcount = (LevelData.GetLevelCount() > 0) ? LevelData.GetLevelCount() : 10;
                //set up the placement variables
                float constrow = -0.5f;
                // Layout starts at the top of the leftmost column, x -0.5 and y 0.25; rows sit at
                // y 0.25, 0 and -0.25.
                float yvalue = 0.25f;
                // At a top or bottom edge, firstloop true means the button just placed started its
                // column, so the next one moves vertically; false means the column is full, so the
                // next one moves right. isreverseddirection makes a column run upward.
                bool firstloop = true;
                bool isreverseddirection = false;
                //run through for each level
                for (int i = 0; i < expectlevelcount; i++)
                {
                    // Every instance is stored so the enable and disable loops can reach it later.
                    GameObject newbutton = Instantiate(levelButton, myCanvasReference);
                    currentLevelButtonList.Add(newbutton);
                    RectTransform buttonrect = newbutton?.GetComponent<RectTransform>();
                    if (buttonrect)
                    {
                        buttonrect.localPosition = new Vector3(constrow, yvalue, -0.0025f);
                    }

                    //given per level information, set the button light up coloring
                    if (LevelData.GetLevelCount() > 0)
                    {
                        LevelSelectButton buttoninfo = newbutton?.GetComponent<LevelSelectButton>();
                        buttoninfo?.SetPanelReference(this);
                        buttoninfo?.SetLevelNumber(i);
                        // In every case EnableLevel runs before SetCompletedStarLevel, because the
                        // stars are set only while the button is open; a closed level keeps
                        // cleared stars.
                        LevelCompletedState levelstate = LevelData.GetLevelCompletionState(i);
                        switch (levelstate)
                        {
                            case LevelCompletedState.OPENED:
                                {
                                    buttoninfo?.EnableLevel(true);
                                    buttoninfo?.SetCompletedStarLevel(0);
                                }
                                break;
                            case LevelCompletedState.ONESTAR:
                                {
                                    buttoninfo?.EnableLevel(true);
                                    buttoninfo?.SetCompletedStarLevel(1);
                                }
                                break;
                            case LevelCompletedState.TWOSTAR:
                                {
                                    buttoninfo?.EnableLevel(true);
                                    buttoninfo?.SetCompletedStarLevel(2);
                                }
                                break;
                            case LevelCompletedState.THREESTAR:
                                {
                                    buttoninfo?.EnableLevel(true);
                                    buttoninfo?.SetCompletedStarLevel(3);
                                }
                                break;
                            default: //CLOSED
                                {
                                    buttoninfo?.EnableLevel(false);
                                    buttoninfo?.SetCompletedStarLevel(0);
                                }
                                break;
                        }
                    }
                    else
                    {
                        LevelSelectButton buttoninfo = newbutton?.GetComponent<LevelSelectButton>();
                        buttoninfo?.SetPanelReference(this);
                        buttoninfo?.SetLevelNumber(i);
                        // With no level data, each button gets a random star count from 0 to 3 and
                        // is opened when a draw from 0 to 100 is even.
                        buttoninfo?.SetCompletedStarLevel(Random.Range(0, 4));
                        buttoninfo?.EnableLevel(Random.Range(0, 101) % 2 == 0);
                    }

                    //set the level number on the button
                    Text levelnumber = newbutton?.GetComponentInChildren<Text>();
                    if (levelnumber)
                    {
                        // Shows the one-based number, so level index 0 prints as 1.
                        levelnumber.text = (i+1).ToString("D0");
                    }

                    //calculations to place the next one
                    if (yvalue <= -0.25f) //bottom
                    {
                        // Trace from the start: buttons 0, 1 and 2 go down the first column at x
                        // -0.5. At the bottom with firstloop false, x moves to -0.25 and the
                        // column turns upward, so buttons 3, 4 and 5 rise from y -0.25 to 0.25.
                        // Button 6 then starts the x 0 column at the top, going down.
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
        // levelid is the zero-based index that Start set on the button.
        mySceneControllerReference?.LoadLevel(BuildSceneIndex.GAME_LEVEL, levelid);
    }


    //when loading is done, bring the levels back
    public void EnableLevelSelectionButtons()
    {
        // i holds the count, which is zero when Start built no list, so the loop then does
        // nothing.
        for (int i = currentLevelButtonList?.Count ?? 0, j = 0; j < i; j++)
        {
            LevelSelectButton buttoninfo = currentLevelButtonList[j].GetComponent<LevelSelectButton>();
            buttoninfo.EnableClicking();
        }
    }

    //so players can't press a button while waiting
    public void DisableLevelSelectionButtons()
    {
        for (int i = currentLevelButtonList?.Count ?? 0, j = 0; j < i; j++)
        {
            LevelSelectButton buttoninfo = currentLevelButtonList[j].GetComponent<LevelSelectButton>();
            buttoninfo.DisableClicking();
        }
    }
}
