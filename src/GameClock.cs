/*
 * Runs the level's countdown and drives a clock face. Once started, Update counts down, turns the
 * minute hand, empties a fill image, reports the time left every frame and raises GameTimerExpired
 * at zero. Whenever it is not counting, before start or after it stops, it shows the real local
 * time. The clock registers itself with Operator in Awake and unregisters on destruction, and
 * during play the inspector toggle in OnValidate can restart a stopped clock. Pause freezes Update
 * entirely until Unpause.
 */
using UnityEngine;
using UnityEngine.UI;
using Valve.Newtonsoft.Json;

public class GameClock : MonoBehaviour
{
    [Header("TESTING SETTINGS")]
    [Range(0.0f, 360.0f)]
    [SerializeField] private float testClockDisplay;
    [Header("TIME SETTINGS")]
    [SerializeField] private Transform minuteHand;
    [SerializeField] private Transform hourHand;
    [SerializeField] private Image myTimerBackImage;
    [SerializeField] private float defaultGameTimeLimit;

    private float currentGameTime;
    /// <summary>
    /// With neither flag set the clock has never started; started means counting; stopped means
    /// ended by StopTheClock or by running out.
    /// </summary>
    private bool isStarted;
    private bool isStopped;
    private bool isPaused;

    [SerializeField] private bool startClock = false;

    public delegate void _GameTimer();
    public event _GameTimer GameTimerExpired;
    public event _GameTimer Destroying;

    public delegate void _RemainingTime(float newvalue);
    public event _RemainingTime TimeRemaining;

    private void Awake()
    {
        isStarted = false;
        isStopped = false;
        isPaused = false;

        if(myTimerBackImage)
        {
            myTimerBackImage.fillAmount = 0;
        }
        Operator.SetSceneGameClock(this);
    }

    private void Update()
    {
        if (isPaused)
        {
            return;
        }

        if (isStarted)
        {
            if (currentGameTime > 0)
            {
                currentGameTime -= Time.deltaTime;
                // Elapsed fraction: with a 120 s limit and 30 s left it is 0.75, so the minute
                // hand sits at 90 degrees and the fill is 0.25.
                float lRotationPercent = (defaultGameTimeLimit - currentGameTime) / defaultGameTimeLimit;
                if(minuteHand)
                {
                    minuteHand.localRotation = Quaternion.Euler(0, Mathf.Lerp(0f, 360f,1f - lRotationPercent), 0);
                }
                if(hourHand)
                {
                    hourHand.localRotation = Quaternion.identity;
                }

                if(myTimerBackImage)
                {
                    myTimerBackImage.fillAmount = 1f - lRotationPercent;
                }

                TimeRemaining?.Invoke(currentGameTime);
            }
            else
            {
                // Running out moves the clock to stopped, so StartTheClock ignores any later
                // calls.
                isStarted = false;
                isStopped = true;
                if (minuteHand)
                {
                    minuteHand.localRotation = Quaternion.identity;
                }

                if (myTimerBackImage)
                {
                    myTimerBackImage.fillAmount = 0;
                }

                // Listeners get a final 0 through TimeRemaining before GameTimerExpired fires.
                TimeRemaining?.Invoke(0f);
                GameTimerExpired?.Invoke();
            }
        }
        else
        {
            // Wall-clock angles: at 14:30 the minute hand is at 180 degrees and the hour hand at
            // 2*30 + 15 = 75.
            float minuteRotation = System.DateTime.Now.Minute * 6;
            float hourRotation = System.DateTime.Now.Hour > 11 ? System.DateTime.Now.Hour - 12 : System.DateTime.Now.Hour;
            hourRotation *= 30;
            hourRotation += System.DateTime.Now.Minute * 0.5f;
            if (minuteHand)
            {
                minuteHand.localRotation = Quaternion.Euler(0, minuteRotation, 0);
            }
            if (hourHand)
            {
                hourHand.localRotation = Quaternion.Euler(0, hourRotation, 0);
            }
        }
    }

    private void OnValidate()
    {
        if (Application.isPlaying)
        {
            if (isPaused)
            {
                return;
            }

            // The inspector toggle restarts only a clock that has stopped; on a fresh or running
            // clock it stays ticked.
            if (startClock)
            {
                if (isStopped)
                {
                    currentGameTime = defaultGameTimeLimit;
                    isStopped = false;
                    isStarted = true;
                    startClock = false;
                }
            }
        }
        else
        {
            if (startClock)
            {
                if (isStopped)
                {
                    currentGameTime = defaultGameTimeLimit;
                    isStopped = false;
                    isStarted = true;
                    startClock = false;
                }
            }

            // In edit mode, testClockDisplay previews the face: an angle of 90 gives a fill of
            // 0.75.
            if(minuteHand)
            {
                minuteHand.transform.localRotation = Quaternion.Euler(0, testClockDisplay, 0);
                if (myTimerBackImage)
                {
                    myTimerBackImage.fillAmount = (360 - testClockDisplay)/360;
                }
            }
        }
    }

    private void OnDestroy()
    {
        Destroying?.Invoke();
        // Clears the Operator slot only if it still points here, so a newer clock that registered
        // in the meantime is kept.
        if(Operator.GetSceneGameClock() == this)
        {
            Operator.SetSceneGameClock(null);
        }
    }

    public void StartTheClock(float newtimelimit = 0.0f)
    {
        // The clock starts only once; after it stops, this call no longer restarts it.
        if(isStarted || isStopped)
        {
            return;
        }
        // A positive limit replaces the default, so later ratio and elapsed values use it; zero or
        // less keeps the inspector default.
        if (newtimelimit > 0)
        {
            currentGameTime = newtimelimit;
            defaultGameTimeLimit = newtimelimit;
        }
        else
        {
            currentGameTime = defaultGameTimeLimit;
        }
        isStarted = true;
        isStopped = false;
    }

    public void StopTheClock()
    {
        isStopped = true;
        isStarted = false;
    }

    public void Pause()
    {
        isPaused = true;
    }

    public void Unpause()
    {
        isPaused = false;
    }

    public float GetTimeExpired()
    {
        // Clamped at 0, so the elapsed time never reads negative.
        return Mathf.Clamp(defaultGameTimeLimit - currentGameTime, 0, float.MaxValue);
    }

    public float GetTimeRemainingRatio()
    {
        float lReturn = -1f;
        // Remaining time over the limit, kept in 0..1; for example, 30 s of 120 gives 0.25.
        lReturn = Mathf.Clamp(currentGameTime/defaultGameTimeLimit, 0f, 1f);
        return lReturn;
    }

    public float GetTimeRemaining()
    {
        return currentGameTime;
    }

    public bool IsGameStarted()
    {
        return isStarted;
    }
}
