/*
 * Drives a TutorialBotText from outside calls: Activate with a player starts or resumes the bot's
 * reading loop, and Deactivate pauses it and starts a countdown of deactivateTimeLimit seconds. If
 * Activate is not called again before the countdown ends, Update stops the bot's loop, which
 * resets it to the first page.
 */
using UnityEngine;

public class TutorialPoint : MonoBehaviour
{
    [SerializeField] private GameObject myTutorialBot = null;
    private TutorialBotText myTutorialBotScript = null;
    [SerializeField] private Transform activeWaypoint = null;


    [SerializeField][Range(0f,20f)] private float deactivateTimeLimit = 12f;
    private float deactivateTimer = 0f;

    /// <summary>
    /// Both flags start true, so Update does nothing until the first Activate.
    /// </summary>
    private bool isDeactivating = true;
    private bool isDeactivated = true;

    private GameObject currentPlayer = null;


    private void Awake()
    {
        
    }
    void Start()
    {
        if (myTutorialBot)
        {
            myTutorialBotScript = myTutorialBot.GetComponent<TutorialBotText>();
        }
    }
    
    void Update()
    {
        if (isDeactivated)
        {
            //do nothing
        }
        else
        {
            if (isDeactivating)
            {
                if (deactivateTimer < 0f)
                {
                    if (myTutorialBotScript)
                    {
                        myTutorialBotScript.StopReadingLoop();
                    }
                }
                else
                {
                    deactivateTimer -= Time.deltaTime;
                }
            }
            else
            {

            }
        }
    }


    public void Activate(GameObject newplayer = null)
    {
        // A null player is ignored, leaving the point in its current state.
        if(newplayer)
        {
            currentPlayer = newplayer;
            isDeactivated = false;
            isDeactivating = false;
            if (myTutorialBotScript)
            {
                myTutorialBotScript.StartReadingLoop(newplayer);
            }
        }
    }
    
    public void Deactivate()
    {
        // Before the first Activate this does nothing; later, each call restarts the full
        // countdown.
        if (isDeactivated)
        {

        }
        else
        {
            isDeactivating = true;
            deactivateTimer = deactivateTimeLimit;
            if (myTutorialBotScript)
            {
                myTutorialBotScript.PauseReadingLoop();
            }
        }
    }
}
