using System.Collections.Generic; //#used
using UnityEngine;
using UnityEngine.SceneManagement; //#usedtempinactive
using Valve.VR.InteractionSystem;

/// <summary>
/// Shows the real clock until a scene GameClock is found. After that the minute hand is driven by
/// its remaining-time callback.
/// </summary>
public class HandWatch : MonoBehaviour
{
    // -- VARIABLES -- //

    //to rotate
    [SerializeField] private Transform minuteHand = null;
    [SerializeField] private Transform hourHand = null;

    //lookup flag
    private bool isAttached = false;
    //lookup timer
    private float clockLookupTimer= 1.0f;


    // -- FUNCTIONS -- // 

    //update time
    private void Update()
    {
        if (!isAttached) //no game clock, show system time
        {
            // Retries the clock lookup about once per second instead of every frame.
            if (clockLookupTimer < 0.0f)
            {
                GameClock tempclock = Operator.GetSceneGameClock();
                if (tempclock)
                {
                    ActivateEventListener(tempclock);
                }
                else
                {
                    DisplayRealSystemTime();
                    clockLookupTimer = 1.0f;
                }
            }
            else
            {
                DisplayRealSystemTime();
                clockLookupTimer -= Time.deltaTime;
            }
        }
        else
        {
            GameClock tempclock = Operator.GetSceneGameClock();
            if (tempclock)
            {
                // While attached but the game has not started, the watch keeps showing real time.
                if (!tempclock.IsGameStarted()) //started but game inactive
                {
                    DisplayRealSystemTime();
                }
            }
            else
            {
                DisplayRealSystemTime();
            }
        }
    }

    //use this function to display the real world time for 24 hour world
    private void DisplayRealSystemTime()
    {
        //use just minutes for now to see 
        float minuteangle = System.DateTime.Now.Minute * 6.0f;
        //use hour angle later in the game after we know how to follow time
        float hourangle = System.DateTime.Now.Hour > 11 ? (System.DateTime.Now.Hour - 12) / 12.0f : System.DateTime.Now.Hour / 12.0f;
        hourangle *= 360.0f; //set up will add to the end result
        hourangle += System.DateTime.Now.Minute * 0.5f; //how much each minute moves




        if (minuteHand)
        {
            minuteHand.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, minuteangle);
        }
        if (hourHand)
        {
            hourHand.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, hourangle);
        }
    }

    //set a callback function to the clock to update time
    private void OnEnable()
    {
        GameClock tempclock = Operator.GetSceneGameClock();
        if (tempclock)
        {
            ActivateEventListener(tempclock);
        }
    }
    //split off from onenable to reduce copy/past code
    private void ActivateEventListener(GameClock tempclock)
    {
        // Removing before adding keeps the handler from being registered twice when this runs
        // again from OnEnable or Update.
        tempclock.TimeRemaining -= new GameClock._RemainingTime(UpdateRemainingTime); //if already estblished, remove
        tempclock.TimeRemaining += new GameClock._RemainingTime(UpdateRemainingTime); //add new callback
        tempclock.Destroying -= new GameClock._GameTimer(IsClockDestroyed);
        tempclock.Destroying += new GameClock._GameTimer(IsClockDestroyed);
        isAttached = true;
        if (tempclock.IsGameStarted())
        {
            UpdateRemainingTime(tempclock.GetTimeRemaining());
        }
        else //don't update game
        {
            UpdateRemainingTime(0.0f);
        }
    }

    //remove the callback
    private void OnDisable()
    {
        GameClock tempclock = Operator.GetSceneGameClock();
        if (tempclock)
        {
            DeactivateEventListener(tempclock);
        }
    }
    //remove the callback
    private void OnDestroy()
    {
        GameClock tempclock = Operator.GetSceneGameClock();
        if (tempclock)
        {
            DeactivateEventListener(tempclock);
        }
    }
    //split off from ondisable, destroy to reduce copy/past code
    private void DeactivateEventListener(GameClock tempclock)
    {
        tempclock.TimeRemaining -= new GameClock._RemainingTime(UpdateRemainingTime); //if already estblished, remove
        tempclock.Destroying -= new GameClock._GameTimer(IsClockDestroyed);
        UpdateRemainingTime(0.0f); //reset 
        isAttached = false;
        clockLookupTimer = 1.0f;
    }

    //helper function to rotate
    public void UpdateRemainingTime(float newtime)
    {
        if (minuteHand)
        {
            // Remaining time times 0.25 gives the angle. For example, 1440 gives 360 degrees, one
            // full turn.
            minuteHand.localRotation = Quaternion.Euler(0.0f, 0.0f, newtime * 0.25f);
        }
    }

    //lose flag
    public void IsClockDestroyed()
    {
        isAttached = false;
        clockLookupTimer = 1.0f;
    }

    // -- END OF CLASS -- //
}
