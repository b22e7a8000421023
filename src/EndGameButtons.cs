/*
 * Drives the end-of-level results panel. OnEnable caches the Animator, the AudioSource and the
 * scene controller, then hides the buttons. SetScore later fills the money, time and customer
 * texts, shows the stars and decides which buttons appear. Stars are either switched on directly
 * or, when an Animator is present, passed to it by a delayed coroutine that sets its "Star"
 * parameter. The three public navigation methods go through the scene controller's LoadLevel,
 * refetching the controller first if none was cached.
 */
using UnityEngine;
using TMPro;

public class EndGameButtons : MonoBehaviour
{
    [Header("BUTTON SETTINGS")]
    [SerializeField] private GameObject restartLevelButton;
    [SerializeField] private GameObject nextLevelButton;
    [SerializeField] private GameObject mainMenuButton;

    [Header("UI SETTINGS")]
    [SerializeField] private TextMeshProUGUI finalScoreText;
    [SerializeField] private TextMeshProUGUI greatCustomerCountText;
    [SerializeField] private TextMeshProUGUI averageCustomerCountText;
    [SerializeField] private TextMeshProUGUI angryCustomerCountText;

    [Header("STAR SETTINGS")]
    [SerializeField] private GameObject oneStar;
    [SerializeField] private GameObject twoStar;
    [SerializeField] private GameObject threeStar;

    /// <summary>
    /// Holds the star result between SetScore and the DisplayStarAnimation coroutine, which reads
    /// it three seconds later.
    /// </summary>
    private LevelCompletedState newStarLevel = LevelCompletedState.OPENED;

    private SceneController mySceneControllerReference = null;

    private Animator myDirector = null;
    private AudioSource myAudio = null;

    void OnEnable()
    {
        myDirector = GetComponent<Animator>();
        mySceneControllerReference = Operator.GetActiveSceneController();
        myAudio = GetComponent<AudioSource>();
        // Runs on every enable, so a reused panel starts with its buttons hidden until SetScore
        // shows them again.
        DisableAllUIElements();
    }

    private void DisableAllUIElements()
    {
        if(nextLevelButton)
        {
            nextLevelButton.SetActive(false);
        }
        
        if(restartLevelButton)
        {
            restartLevelButton.SetActive(false);
        }
        
        if(mainMenuButton)
        {
            mainMenuButton.SetActive(false);
        }
        
        // Stars are hidden here only when there is no Animator; with one, their visibility is left
        // to the Animator.
        if(!myDirector)
        {
            if (oneStar)
            {
                oneStar.SetActive(false);
            }

            if (twoStar)
            {
                twoStar.SetActive(false);
            }

            if (threeStar)
            {
                threeStar.SetActive(false);
            }
        }
        
    }



    public void StartNextLevel()
    {
        CheckForGoodReference();
        int numofLevels = LevelData.GetLevelCount();

        if(numofLevels > 0)
        {
            int currentLevelId = mySceneControllerReference.GetCurrentLevelDataNumber();
            // Only a level that has a next one qualifies: with 5 levels, ids 0 to 3 load the next
            // level, and id 4, the last, does nothing.
            if(currentLevelId > -1 && currentLevelId < numofLevels - 1)
            {
                int nextlevelid = mySceneControllerReference.GetCurrentLevelDataNumber();
                if(nextlevelid > -1)
                {
                    BuildSceneIndex SceneIndex = mySceneControllerReference.GetCurrentSceneIndex();
                    // LoadLevel takes the named scene when the controller reports one and the raw
                    // scene id otherwise, so either way the current scene reloads with the level
                    // number plus one.
                    if(SceneIndex != BuildSceneIndex.NONE)
                    {
                        mySceneControllerReference.LoadLevel(SceneIndex, nextlevelid + 1);
                    }
                    else
                    {
                        int sceneindex = mySceneControllerReference.GetCurrentSceneID();
                        mySceneControllerReference.LoadLevel(sceneindex, nextlevelid + 1);

                    }
                }
            }
        }
    }

    public void RestartTheGame()
    {
        CheckForGoodReference();

        // Reloads the same scene with the same level number; a negative id makes the call do
        // nothing.
        int currentLevelId = mySceneControllerReference.GetCurrentLevelDataNumber();
        if (currentLevelId > -1 )
        {
            BuildSceneIndex SceneIndex = mySceneControllerReference.GetCurrentSceneIndex();
            if (SceneIndex != BuildSceneIndex.NONE)
            {
                mySceneControllerReference.LoadLevel(SceneIndex, currentLevelId);
            }
            else
            {
                int sceneindex = mySceneControllerReference.GetCurrentSceneID();
                mySceneControllerReference.LoadLevel(sceneindex, currentLevelId);

            }
        }
    }

    public void ReturnToMainMenu()
    {
        CheckForGoodReference();
        mySceneControllerReference.LoadLevel(BuildSceneIndex.MAIN_MENU, 0);
    }

    private void CheckForGoodReference()
    {
        // Refetches only while the cached reference is still null, so a controller found in
        // OnEnable is kept.
        if(mySceneControllerReference == null)
        {
            mySceneControllerReference = Operator.GetActiveSceneController();
        }
    }

    public void SetScore(float gametime, float totalsales, float totaltips, float totalexpenses, 
        CustomerHappinessSet totalcustomers, LevelCompletedState newstarstate)
    {
        CheckForGoodReference();
        if (finalScoreText)
        {
            // The cast applies before the division, so 125.7 seconds gives minutes 2 and seconds
            // 5, shown as "02 : 05".
            int minutes = (int)gametime / 60;
            int seconds = (int)gametime % 60;
            // Expenses are added, not subtracted, so the total drops only when they are passed in
            // negative; for example, sales 100, tips 20 and expenses -30 give 90.
            float finaltotal = totalsales + totaltips + totalexpenses;

            // Expenses always print as "-$" plus their absolute value in N2, whatever their sign;
            // a negative total is built the same way, while a total of zero or more uses the C2
            // currency format.
            finalScoreText.text = string.Format(" {0}\n {1}\n -${2}\n {3}\n {4} : {5}",
                totalsales.ToString("C2"), totaltips.ToString("C2"), Mathf.Abs(totalexpenses).ToString("N2"),
                ((finaltotal >= 0) ? finaltotal.ToString("C2") : 
                string.Format("-${0}",Mathf.Abs(finaltotal).ToString("N2"))), 
                minutes.ToString("D2"), seconds.ToString("D2"));
        }

        if (angryCustomerCountText)
        {
            // D0 prints the count as a plain integer with no padding, for example "x 7".
            angryCustomerCountText.text = string.Format("x {0}", totalcustomers.angryCustomers.ToString("D0"));
        }

        if (averageCustomerCountText)
        {
            averageCustomerCountText.text = string.Format("x {0}", totalcustomers.averageCustomers.ToString("D0"));
        }

        if (greatCustomerCountText)
        {
            greatCustomerCountText.text = string.Format("x {0}", totalcustomers.greatCustomers.ToString("D0"));
        }
        
        // With an Animator, the stars are shown by DisplayStarAnimation after its delay; without
        // one, they are switched on here at once.
        if (myDirector)
        {
            newStarLevel = newstarstate;
            StartCoroutine(DisplayStarAnimation());
        }
        else
        {
            switch (newstarstate)
            {
                // Cases fall through by goto, so three stars turn on all three objects, two stars
                // turn on two and one, and any other state shows none.
                case LevelCompletedState.THREESTAR:
                    if (threeStar)
                    {
                        threeStar.SetActive(true);
                    }
                    goto case LevelCompletedState.TWOSTAR;
                case LevelCompletedState.TWOSTAR:
                    if (twoStar)
                    {
                        twoStar.SetActive(true);
                    }
                    goto case LevelCompletedState.ONESTAR;
                case LevelCompletedState.ONESTAR:
                    if (oneStar)
                    {
                        oneStar.SetActive(true);
                    }
                    break;
                default:
                    break;
            }
        }



        if (restartLevelButton)
        {
            restartLevelButton.SetActive(true);
        }

        if(mainMenuButton)
        {
            mainMenuButton.SetActive(true);
        }

        

        int numofLevels = LevelData.GetLevelCount();

        if (numofLevels > 0)
        {
            int currentLevelId = mySceneControllerReference.GetCurrentLevelDataNumber();
            // The next-level button appears only when this is not the last level and the stored
            // completion state ranks above COMPLETED in the enum's order; otherwise it stays
            // hidden from DisableAllUIElements.
            if (currentLevelId > -1 && currentLevelId < numofLevels - 1)
            {
                if(nextLevelButton)
                {
                    bool isbuttonon = (LevelData.GetLevelCompletionState(currentLevelId) > LevelCompletedState.COMPLETED);
                    nextLevelButton.SetActive(isbuttonon);
                }
            }
        }
    }

    public void PlayStarSound()
    {
        // Stopping before playing restarts the clip from its beginning, even if it is still
        // sounding.
        if (myAudio)
        {
            if(myAudio.clip)
            {
                myAudio.Stop();
                myAudio.Play();
            }
        }
    }

    private System.Collections.IEnumerator DisplayStarAnimation()
    {
        // The three-second wait delays the star result before the Animator gets it; a star state
        // outside one to three sets -1.
        yield return new WaitForSeconds(3);

        if (myDirector)
        {
            switch (newStarLevel)
            {
                case LevelCompletedState.ONESTAR:
                    myDirector.SetInteger("Star", 1);
                    break;
                case LevelCompletedState.TWOSTAR:
                    myDirector.SetInteger("Star", 2);
                    break;
                case LevelCompletedState.THREESTAR:
                    myDirector.SetInteger("Star", 3);
                    break;
                default:
                    myDirector.SetInteger("Star", -1);
                    break;

            }
        }
    }
}
