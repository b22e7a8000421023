using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level tile. It shows 0 to 3 stars and is clickable only while its level is open.
/// </summary>
public class LevelSelectButton : MonoBehaviour
{
    //the star images to turn on if any of the levels are completed
    [SerializeField] private Image oneStar;
    [SerializeField] private Image twoStar;
    [SerializeField] private Image threeStar;

    //reference to stop button selection until all loaded
    [SerializeField] private GameObject myHighlightReference;

    //reference to panel
    private LevelSelector myLevelPanelReference;

    //holder for level number this button represents
    private int myLevelNumber;

    //holder for whether this level is available to select
    private bool isMyLevelOpen;

    //holder for multiple button clicking
    private bool isLoadingLevel = false;


    //make sure to turn off the stars at the start and level closed
    private void Awake()
    {
        ToggleStars(false, false, false);
        EnableLevel(false);
    }

    //set if this level has been passed before
    public void SetCompletedStarLevel(int newvalue)
    {
        // Stars are ignored on a closed level. EnableLevel must be called first, or the stars stay
        // cleared.
        if (isMyLevelOpen)
        {
            switch(newvalue)
            {
                case 1:
                    {
                        ToggleStars(true, false, false);
                    }
                    break;
                case 2:
                    {
                        ToggleStars(true, true, false);
                    }
                    break;
                case 3:
                    {
                        ToggleStars(true, true, true);
                    }
                    break;
                // Values outside 1 to 3 show all stars gray.
                default: //including 0
                    {
                        ToggleStars(false, false, false);
                    }
                    break;
            }
        }
    }

    //turn on/off the stars to represent completed levels
    private void ToggleStars(bool isonestar, bool istwostar, bool isthreestar)
    {
        if (oneStar)
        {
            oneStar.color = isonestar ? Color.yellow : Color.gray;
        }
        if (twoStar)
        {
            twoStar.color = istwostar ? Color.yellow : Color.grey;
        }
        if (threeStar)
        {
            threeStar.color = isthreestar ? Color.yellow : Color.gray;
        }
    }

    //set the level number as buttons are instantiated
    public void SetLevelNumber(int newlevel)
    {
        myLevelNumber = newlevel;
    }

    //setter for the panel to load the level
    public void SetPanelReference(LevelSelector newpanel)
    {
        myLevelPanelReference = newpanel;
    }

    //on button press, tell panel to load level that information
    public void LoadMyLevel()
    {
        // Only the first press loads. The flag is never cleared here, so this tile cannot load
        // again.
        if (!isLoadingLevel)
        {
            myLevelPanelReference?.LoadLevel(myLevelNumber);
            isLoadingLevel = true;
        }
    }

    //turn on/off level selection
    public void EnableLevel(bool isenabled)
    {
        isMyLevelOpen = isenabled;

        Button selectbutton = GetComponent<Button>();
        if (selectbutton)
        {
            selectbutton.enabled = isMyLevelOpen;
        }

        Image border = GetComponent<Image>();
        if (border)
        {
            border.color = isMyLevelOpen ? Color.green : Color.grey;
        }

        if (!isMyLevelOpen) //reinitialize stars
        {
            // Unlike ToggleStars, these accesses have no null checks, so all three star images
            // must be assigned.
            oneStar.color = Color.clear;
            twoStar.color = Color.clear;
            threeStar.color = Color.clear;
        }

        if (myHighlightReference)
        {
            myHighlightReference.SetActive(isMyLevelOpen);
        }
    }

    //used is loading/ready for input
    public void EnableClicking()
    {
        myHighlightReference?.SetActive(true);
    }

    //start loading or tutorial
    public void DisableClicking()
    {
        myHighlightReference?.SetActive(false);
    }

}
