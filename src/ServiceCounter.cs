/*
 * Runs the score and star display of the serving counter and registers itself with Operator as the
 * scene's counter until destroyed. StartUp takes effect once: it zeroes the score, stores the
 * maximum, hides the return-to-menu objects and, outside the main menu, starts every
 * IStationStartup under this object. UpdateScore sets the fill bar at once, while LateUpdate eases
 * a score tape toward the same fraction, moving it only upward. Star states only rise, and each
 * newly shown star plays the attached sound. It also shows the customer count and passes tray
 * requests to the child spawn point of a side.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ServiceCounter : MonoBehaviour, IStationStartup
{
    #region VARIABLES
    #region STAR STATE VARIABLES
    /// <summary>
    /// UpdateStarState compares states with &gt;, so the declared order of LevelCompletedState sets
    /// which state counts as higher.
    /// </summary>
    private LevelCompletedState currentScoreState = LevelCompletedState.OPENED;
    #endregion

    #region UI VARIABLES
    [Header("UI SETTINGS")]
    [SerializeField] private Image scoreBar                             = null;
    [SerializeField] private RectTransform scoreTape                    = null;
    /// <summary>
    /// Tape y positions for score 0 and for the full score; LateUpdate interpolates between them.
    /// </summary>
    [SerializeField] private float scoreTapeStartY                      = 0f;
    [SerializeField] private float scoreTapeEndY                        = 0f;
    [SerializeField] private GameObject oneStar                         = null;
    [SerializeField] private GameObject twoStar                         = null;
    [SerializeField] private GameObject threeStar                       = null;

    [Header("MAIN MENU RETURN SETTINGS")]
    [SerializeField] private List<GameObject> returnToMainMenuObjects   = null;

    private AudioSource myAudio                                         = null;
    [SerializeField] private TextMeshPro customerCount                  = null;
    #endregion

    /// <summary>
    /// Running total. It can exceed maxScore or go negative; every display clamps the fraction to
    /// 0..1.
    /// </summary>
    private float currentScore;
    private float maxScore;

    private bool isStarted = false;
    #endregion

    #region UNITY DEFAULT FUNCTIONS
    private void Start()
    {
        myAudio = GetComponent<AudioSource>();

        //Sets new scorebar to be blank
        if(scoreBar)
        {
            scoreBar.fillAmount = 0f;
        }

        //Just double-checks that all Return To Main Menu settings are set to false 
        foreach(GameObject menutrigger in returnToMainMenuObjects)
        {
            menutrigger.SetActive(false);
        }

        //Sets service counter to SCENECONTROLLER within OPERATOR
        Operator.SetCurrentSceneServiceCounter(this);
    }
    /// <summary>
    /// The tape only moves while it is behind the score, so it never drops. Example: start 0, end
    /// 100, half score gives target 50. With the tape at 20 and deltaTime 0.02, the step is 20 + 30
    /// × 0.0065 = 20.195. The x and z of the tape position are fixed values.
    /// </summary>
    private void LateUpdate()
    {
        if(scoreTape)
        {
            float actualval = Mathf.InverseLerp(scoreTapeStartY, scoreTapeEndY, scoreTape.anchoredPosition.y);
            float currentval = Mathf.Clamp(currentScore / maxScore, 0f, 1f);

            if (actualval < currentval)
            {
                float scorenewval = Mathf.Lerp(scoreTapeStartY, scoreTapeEndY, currentScore / maxScore);
                float updatedval = Mathf.Lerp(scoreTape.anchoredPosition.y, scorenewval, Time.deltaTime * 0.325f);
                scoreTape.anchoredPosition = new Vector3(0.00984f, updatedval, 0.0013f);
            }
        }
    }
    #endregion

    #region STARTUP FUNCTIONS
    /// <summary>
    /// Only the first call has any effect.
    /// </summary>
    public void StartUp(float newmaxscore)
    {
        if (isStarted == false)
        {
            isStarted = true;

            //Resets Scorebar values
            currentScore = 0f;
            maxScore = newmaxscore;

            //Returns Gamemanager
            GameManager gamemanager = Operator.GetGameManager();
            if (gamemanager)
            {
                //If the current scene isn't the Main Menu, starts up all stations
                bool isinmainmenu = (gamemanager.GetCurrentLevel() == BuildSceneIndex.MAIN_MENU);

                foreach (GameObject menutrigger in returnToMainMenuObjects)
                {
                    menutrigger.SetActive(false);
                }

                if (isinmainmenu == false)
                {
                    // GetComponentsInChildren includes this object, so this counter's own StartUp
                    // runs again. The isStarted guard makes that call return at once; child
                    // stations such as TraySpawnPoint receive 0 and begin.
                    IStationStartup[] stationStartups = GetComponentsInChildren<IStationStartup>();
                    foreach (IStationStartup children in stationStartups)
                    {
                        children.StartUp(0f);
                    }
                }
            }
        }
    }
    #endregion

    #region SCORE BAR FUNCTIONS
    /// <summary>
    /// Adds rather than sets, so penalties are passed as negative values.
    /// </summary>
    public void UpdateScore(float newscore)
    {
        //Sets new score value to be updated on currentScore and updates bar
        currentScore += newscore;

        if(scoreBar)
        {
            scoreBar.fillAmount = Mathf.Clamp(currentScore / maxScore, 0f, 1f);
        }
    }

    public float GetCurrentScore()
    {
        return currentScore;
    }
    #endregion

    #region STAR STATE FUNCTION
    /// <summary>
    /// Example: from ONESTAR, a TWOSTAR call shows only twoStar. A jump from OPENED straight to
    /// THREESTAR shows only threeStar. Equal or lower states are ignored.
    /// </summary>
    public void UpdateStarState(LevelCompletedState newstarlevel)
    {
        //Just makes sure this is a "higher" level star state
        if (newstarlevel > currentScoreState)
        {
            //Sets star state
            currentScoreState = newstarlevel;

            //Updates stars
            switch (currentScoreState)
            {
                case LevelCompletedState.ONESTAR:
                    ActivateStar(oneStar);
                    break;
                case LevelCompletedState.TWOSTAR:
                    ActivateStar(twoStar);
                    break;
                case LevelCompletedState.THREESTAR:
                    ActivateStar(threeStar);
                    break;
            }
        }
    }
    #endregion

    #region ACTIVATE STARS FUNCTION
    /// <summary>
    /// The sound plays only when the star actually changes from hidden to shown.
    /// </summary>
    private void ActivateStar(GameObject newstar)
    {
        //Just checks to make sure the game object isn't null and the star isn't already active
        if (newstar)
        {   
            if(newstar.activeSelf == false)
            {
                newstar.SetActive(true);
                myAudio?.Play();
            }
        }
    }
    #endregion

    #region ONDESTROY FUNCTION
    /// <summary>
    /// Clears the registration only if Operator still points at this counter, so a newer counter is
    /// not unset.
    /// </summary>
    private void OnDestroy()
    {
        //Unset it from scenecontroller within OPERATOR
        if(Operator.GetCurrentSceneServiceCounter() == this)
        {
            Operator.SetCurrentSceneServiceCounter(null);
        }
    }
    #endregion

    #region CUSTOMER COUNTING FUNCTIONS
    /// <summary>
    /// Only 0 to 999 is written; other values leave the previous text in place.
    /// </summary>
    public void UpdateCustomerCount(int newcount)
    {
        if(customerCount)
        {
            if(newcount < 1000 && newcount > -1)
            {
                customerCount.text = newcount.ToString("D0");
            }
        }
    }
    #endregion

    /// <summary>
    /// Only the first child spawn point for that side is asked. It spawns nothing if its tray still
    /// exists.
    /// </summary>
    public void SpawnNewTray(Side newside)
    {
        TraySpawnPoint[] trayspawns = GetComponentsInChildren<TraySpawnPoint>();
        foreach(TraySpawnPoint newspawner in trayspawns)
        {
            if(newspawner.GetMySide() == newside)
            {
                newspawner.SpawnNewItem();
                break;
            }
        }
    }
}
