using UnityEngine;

/// <summary>
/// Runs one customer's order: the wait timer, timer bar colour, anger cues, the rating and the
/// departure.
/// </summary>
public class CustomerOrder : MonoBehaviour, IPauseableObject
{
    public delegate void _DeltaUpdate(float newratio);

    [Header("CUSTOMER SETTINGS")]
    [SerializeField]
    private CustomerMovement myMovementReference;
    [SerializeField]
    private CustomerPickup myPickupReference;
    [SerializeField]
    private CustomerUI myOrderUIReference;
    [SerializeField]
    private MeshRenderer myWaitingTimerBar;
    [SerializeField]
    private Collider myCollider;

    [Header("WAIT SETTINGS")]
    [SerializeField]
    private Color32 waitStartColor;
    [SerializeField]
    private Color32 waitHalfPointColor;
    [SerializeField]
    private Color32 waitEndColor;

    private CustomerTypes myCustomerType; // we keep some underlining variables so we can track the type of character we're using
    private float currentWaitTime; // this is the current ticker, updated every frame
    private float patienceLevel;
    private int waitTimePlayed; // how many of the waiting cues have already played

    [Header("ORDER SETTINGS")]
    [SerializeField]
    private OrderType currentOrderItem; // this is assigned from the scene controller
    private bool canIOrder; // this is a safety check so we can disable this if the customer is home. I'm using trigger zones but better safe than sorry.
    private bool isOrderFilled; // this is to stop from calculating the time after it's done...stop cheaters.

    private CharacterModel myModel = CharacterModel.NONE;
    /// <summary>
    /// Starts at 1 and is replaced through the out parameter in SetCustomerType; it is the divisor
    /// of every wait ratio.
    /// </summary>
    private float maxWaitTime = 1.0f;
    private bool isFireAlarmOn = false;
    private float pissedOffPulse = 0.0f;
    private bool pissedOffPulseGrowing = false;
    private bool isAngry = false;
    [SerializeField]
    private float jumpForce = 1.5f;
    /// <summary>
    /// Guards against reporting a completion more than once across the timeout, failed and good
    /// paths.
    /// </summary>
    private bool isOrderStateSent = false;
    private bool isPaused = false;

    // References
    private SceneController mySceneControllerReference = null;
    private CustomerScoreUpdating myScoreTracker = null;
    private CustomerTypeSelector myTypeReference = null;

    // timing delegate
    public event _DeltaUpdate DeltaUpdate;

    // Start is called before the first frame update
    void Start()
    {
        // reset the state
        isFireAlarmOn = false;
        // Start resets state that a reused customer may carry over; listeners are bound again here
        // as well as in OnEnable.
        isOrderStateSent = false;
        waitTimePlayed = 0;
        canIOrder = false;

        mySceneControllerReference = Operator.GetActiveSceneController();

        isPaused = false;

        // clear any order shown
        if (myOrderUIReference) { myOrderUIReference.ClearOrder(); }

        // shut off the Lycerids
        if (myWaitingTimerBar)
        {
            myWaitingTimerBar.enabled = false;
            myWaitingTimerBar.material.SetColor("_Color", Color.clear);
        }

        // shut off pickup
        if (myPickupReference)
        {
            myPickupReference.enabled = false;
        }

        // startup events
        ActivateEventListeners();

        // not pause by default
        isPaused = false;

        // grab the score script, but not necessarily required
        myScoreTracker = GetComponent<CustomerScoreUpdating>();

        // Grab the type reference
        myTypeReference = GetComponent<CustomerTypeSelector>();

        // turn off the anger smoke
        ToggleAngerSmoke(false);
    }

    /// <summary>
    /// Only the editor calls this, so it does not protect against a zero maxWaitTime set at
    /// runtime.
    /// </summary>
    void OnValidate()
    {
        // for when someone decides to be funny...
        if (maxWaitTime == 0.0f)
            maxWaitTime = 0.01f;
    }

    // Update is called once per frame
    void Update()
    {
        // pause if it's necessary
        if (isPaused)
        {

        }
        // Always tick this down, no matter what state the customer is on.
        else
        {
            // UI TICKING HANDLED IN LATE UPDATE, THIS IS PHYSICS HANDLING

            // process the wait
            ProcessWaitingSequence();

        }
    }

    /// <summary>
    /// Recolours the bar from the start colour to the half-point colour over the first half of the
    /// wait, then to the end colour.
    /// </summary>
    void LateUpdate()
    {
        // we are calculating this at the update for better framerates.

        // if the order is filled, go by-by!
        if (isOrderFilled)
        {

        }
        // tick down if this order is in play
        else
        {
            if (myWaitingTimerBar)
            {
                // calculate the remaining time against the max time
                float waitratio = currentWaitTime / maxWaitTime;

                // if we have time left, decay the amount
                if (waitratio > 0.5f)
                {
                    // E.g. a ratio of 0.75 maps to 0.5, halfway between the half-point and start
                    // colours.
                    waitratio = Mathf.InverseLerp(0.5f, 1.0f, waitratio);

                    // update the color of the UI
                    myWaitingTimerBar.material.SetColor("_Color", Color32.Lerp(waitHalfPointColor, waitStartColor, waitratio));
                }
                // else you're about to lose it

                else
                {
                    waitratio = Mathf.InverseLerp(0.0f, 0.5f, waitratio);

                    // update the color of the UI
                    myWaitingTimerBar.material.SetColor("_Color", Color32.Lerp(waitEndColor, waitHalfPointColor, waitratio));
                }
            }
        }
    }

    // bind to events
    void OnEnable()
    {
        ActivateEventListeners();
    }

    void OnDisable()
    {
        DeactivateEventListeners();
    }

    void OnDestroy()
    {
        DeactivateEventListeners();
    }

    // process the wait timers here, called every frame from update
    void ProcessWaitingSequence()
    {
        // kick out, because we can't start the customer order timer until after a trigger is enabled
        if (canIOrder)
        {
            // if the order is filled, go by-by!
            if (isOrderFilled)
            {

            }
            // tick down if this order is in play
            else
            {
                // Unscaled time, so Time.timeScale does not slow the wait; only the isPaused flag
                // stops it. A fire alarm doubles the drain.
                currentWaitTime -= Time.unscaledDeltaTime * (isFireAlarmOn ? 2.0f : 1.0f);

                // order has expired...
                if (currentWaitTime < 0.0f)
                {
                    // Sends 0 before anything is reset so listeners see the bar empty.
                    DeltaUpdate?.Invoke(0.0f); // one final update before we close out to prevent a visual bug.

                    currentWaitTime = 0.0f;
                    isOrderFilled = true;
                    canIOrder = false;

                    // get rid of the fancy UI
                    if (myOrderUIReference) { myOrderUIReference.ClearOrder(); }

                    // shut off the Lycerids
                    if (myWaitingTimerBar)
                    {
                        myWaitingTimerBar.enabled = false;
                        myWaitingTimerBar.material.SetColor("_Color", Color.clear);
                    }

                    // tell the customer they're done
                    if (myPickupReference)
                    {
                        myPickupReference.TimerExpired();
                    }

                    // please grab the next object, we need it to adjust the tracker.
                    mySceneControllerReference = Operator.GetActiveSceneController();
                    if (mySceneControllerReference)
                    {
                        // update the scene controller, which will pass this on to the review screen
                        if (!isOrderStateSent)
                        {
                            isOrderStateSent = true;
                            // Only counted when no outcome has been sent yet, so a timeout after
                            // OrderAccepted adds nothing.
                            mySceneControllerReference.AddCustomerOrderCompletion(CustomerHappiness.ANGRY);
                        }
                    }

                    // grab the customer timeout analytics
                    CustomerTimeOutAnalytics customer = GetComponent<CustomerTimeOutAnalytics>();
                    if (customer)
                    {
                        customer.SignalTimeOut(myCustomerType);
                    }

                    // grab the score script and update it
                    if (myScoreTracker)
                    {
                        // currentWaitTime is 0 here, so the score gets a zero time.
                        myScoreTracker.UpdateScore(myCustomerType, false, currentWaitTime, currentOrderItem);
                    }

                    // go by-by, the hard way
                    Invoke("StartDeparting", 2.0f);

                    // enable the effect that tells you have lost a customer
                    ToggleAngerSmoke(true);

                    // update the animated mood but slightly faster to show them departing
                    ToggleAngryExpression();

                    // the person is REALLY angry because they didn't even get the order
                    ToggleAngerMark(2.0f);
                }
                // process the wait
                else
                {
                    // Clamped because BuildNewOrder starts the timer one frame above maxWaitTime.
                    float waitratio = Mathf.Clamp(currentWaitTime / maxWaitTime, 0.0f, 1.0f);

                    // update how long it's taking
                    CheckForWaitingPlaySound(waitratio);

                    // update UI in late update for better visual effects, due to frame rate disparity
                    DeltaUpdate?.Invoke(waitratio);

                    // if we have this hot and spicy, add even more heat
                    if (waitratio < 0.5f)
                    {
                        // flip the value, so we can patch it against the wait ratio. We need rate from 0.5, so move on up boy!
                        float realswap = 1.0f - Mathf.InverseLerp(0.0f, 0.5f, waitratio);
                        // Anger animation speed grows from 0.75 at half time to 2 when time runs
                        // out, e.g. a ratio of 0.125 gives 1.6875.
                        realswap = Mathf.Lerp(0.75f, 2.0f, realswap);

                        // from 0.5 < to 0.0f we go from 0.75f to 1.0f->1.25f->1.5f->1.75f->2.0f
                        ToggleAngerMark(realswap); // this is going to flip most of the settings, do it once.
                        // The anger trigger fires every frame under half time, but the expression
                        // switches only once.
                        if (!isAngry)
                        {
                            ToggleAngryExpression();
                        }
                    }
                }
            }
        }
    }

    // enable the animated settings closer to the end
    void ToggleAngryExpression()
    {
        // grab metadata off the customerUI and change this to match
        if (myTypeReference)
        {
            // The type will already be stored, we just need to go to the main controller and flip the switch.
            myTypeReference.TurnOnAngryState();
            // Only set when the selector exists, so without one this check runs every frame.
            isAngry = true; // one swap only
        }
    }

    // assign customer type, which should be called from CustomerIdle and at the start of this
    public void SetCustomerType(CustomerTypes newcustomer)
    {
        // update the underlining value
        myCustomerType = newcustomer;

        if (myTypeReference == null)
        {
            myTypeReference = GetComponent<CustomerTypeSelector>();
        }

        if (myTypeReference)
        {
            // Overwrites maxWaitTime and patienceLevel; BuildNewOrder uses maxWaitTime, so this
            // must run before EnableOrdering.
            myTypeReference.SetCustomerType(newcustomer, out maxWaitTime, out patienceLevel, ref myModel, myMovementReference);
        }
    }

    // assign the order, which will start our time limit for the customer wait time.
    public void EnableOrdering()
    {
        // build it all up, turn control back over in
        canIOrder = true;

        // enable the pickup
        if (myPickupReference)
        {
            myPickupReference.enabled = true;
        }

        // on the off chance we need a new order...lucky us!
        BuildNewOrder();
    }

    void CheckForWaitingPlaySound(float ratio)
    {
        // Each threshold fires once because waitTimePlayed only goes up; a big drop in one frame
        // skips to the first unplayed tier, one per frame.
        if (ratio < 0.75f & waitTimePlayed < 1)
        {
            PlayWaitingSound();
            AddJumpForce();
            waitTimePlayed = 1;
        }
        else if (ratio < 0.5f & waitTimePlayed < 2)
        {
            PlayWaitingSound();
            AddJumpForce();
            waitTimePlayed = 2;
        }
        else if (ratio < 0.375f & waitTimePlayed < 3)
        {
            PlayWaitingSound();
            AddJumpForce();
            waitTimePlayed = 3;
        }
        else if (ratio < 0.25f & waitTimePlayed < 4)
        {
            PlayWaitingSound();
            AddJumpForce();
            waitTimePlayed = 4;
        }
        else if (ratio < 0.1875f & waitTimePlayed < 5)
        {
            PlayWaitingSound();
            AddJumpForce();
            waitTimePlayed = 5;
        }
        else if (ratio < 0.125f & waitTimePlayed < 6)
        {
            PlayWaitingSound();
            AddJumpForce();
            waitTimePlayed = 6;
        }
        else if (ratio < 0.0625f & waitTimePlayed < 7)
        {
            PlayWaitingSound();
            AddJumpForce();
            waitTimePlayed = 7;
        }
        else
        {

        }
    }

    void AddJumpForce()
    {
        Rigidbody r = GetComponent<Rigidbody>();
        if (r)
        {
            // VelocityChange ignores mass, so every customer hops the same upward speed.
            r.AddForce(new Vector3(0.0f, jumpForce, 0.0f), ForceMode.VelocityChange);
        }
    }

    void PlayWaitingSound()
    {
        if (myMovementReference)
        {
            myMovementReference.PlayWaitSound();
        }
    }

    // check to make sure they got what they ordered
    public void OrderAccepted(bool isgood)
    {
        // kill the bubble
        if (myOrderUIReference)
        {
            myOrderUIReference.ClearOrder();
        }

        // turn off pickup in this case, but not using a destroy in case of need
        if (myPickupReference)
        {
            myPickupReference.enabled = false;
        }

        // please grab the next object, we need it to adjust the tracker.
        mySceneControllerReference = Operator.GetActiveSceneController();
        // currentWaitTime is not reset on either path, so the ratios below use the time left when
        // the order was accepted.
        if (isgood)
        {
            // update the scene controller, which will pass this on to the review screen
            if (mySceneControllerReference)
            {
                mySceneControllerReference.UpdateGameScore(1.0f);
                // Rating and analytics are only sent when a scene controller exists;
                // SendOrderCompleteState uses it without a null check.
                SendOrderCompleteState();
            }


            // grab the score script and update it
            if (myScoreTracker)
            {
                // A good order passes the remaining ratio to the score, while the failure paths
                // pass raw seconds.
                myScoreTracker.UpdateScore(myCustomerType, true, currentWaitTime / maxWaitTime, currentOrderItem);
            }

            // record the amount of time before this change happened
            DataAnalyticsManager.SetCustomerOrderCompletion(maxWaitTime - currentWaitTime);
        }
        else
        {
            // mark down the fails
            if (mySceneControllerReference)
            {
                if (!isOrderStateSent)
                {
                    isOrderStateSent = true;
                    mySceneControllerReference.AddCustomerOrderCompletion(CustomerHappiness.ANGRY);

                    // grab the analytics to play catch up
                    CustomerOrderCompletionAnalytics customer = GetComponent<CustomerOrderCompletionAnalytics>();
                    if (customer)
                    {
                        customer.CompleteOrder(myCustomerType, CustomerHappiness.ANGRY);
                    }
                }
            }

            // grab the score script and update it
            if (myScoreTracker)
            {
                // A failed order still passes the remaining seconds, not a ratio.
                myScoreTracker.UpdateScore(myCustomerType, false, currentWaitTime, currentOrderItem);
            }

            // enable the effect that tells you have lost a customer
            ToggleAngerSmoke(true);

            // the person is REALLY angry because they didn't get their order right!
            ToggleAngerMark(2.0f);
            ToggleAngryExpression();
        }

        // finalize the order, reset this
        isOrderFilled = true;

        // canIOrder was for turning on/off time limit
        canIOrder = false;

        // the customer leaves either way
        Invoke("StartDeparting", 2.0f);
    }

    // public call to check up on your order
    public OrderType GetOrderItem()
    {
        return currentOrderItem;
    }


    /// <summary>
    /// Needs mySceneControllerReference from Start; without it the order is NONE, which SetOrder
    /// will still try to show.
    /// </summary>
    void BuildNewOrder()
    {
        // build out a new order, as if they weren't already impatient enough
        currentOrderItem = mySceneControllerReference ? mySceneControllerReference.GetRandomOrderItem() : OrderType.NONE;
        // The order is logged only in development builds.
        if (Debug.isDebugBuild)
        {
            Debug.Log("Order Number: " + currentOrderItem);
        }

        // Tiny little adjustment, what happens is the physics don't check before the order is shown, so the order quickly ticks before reaching here
        // This ensures the timer is always full when arriving at the destination, then the user can take however long they want, but not cause and instant
        // failed order exception
        currentWaitTime = maxWaitTime + Time.deltaTime;
        isOrderFilled = false;

        // update the customer UI with the new type of order
        if (myOrderUIReference)
        {
            myOrderUIReference.SetOrder(currentOrderItem);
        }

        // fix to the event
        if (myPickupReference)
        {
            myPickupReference.enabled = true;
            myPickupReference.ResetPickup();
        }

        // adjust the wait time
        if (myWaitingTimerBar)
        {
            myWaitingTimerBar.enabled = true;
            myWaitingTimerBar.material.SetColor("_Color", waitStartColor);
        }

        // fix to the event, turn the collider back on as we done the departure
        if (myCollider)
        {
            myCollider.enabled = true;
        }
    }

    // time is done or order is complete, DEPART!
    void StartDeparting()
    {
        if (myMovementReference)
        {
            myMovementReference.TransferToDeparting();
        }
        else
        {
            // Without a movement script the customer is removed by destroying the parent, which is
            // assumed to exist.
            Destroy(transform.parent.gameObject, 0.25f);
        }
    }


    // I'm bad at importance remember to do this at the end, because UI is ranked last
    void ToggleAngerMark(float newrate = 1.0f)
    {
        // trigger the anger animation on every tagged child at the given speed
        Animator[] myanims = GetComponentsInChildren<Animator>();
        // Only animators tagged Anger are affected; the speed applies to everything that animator
        // plays.
        foreach (Animator temp in myanims)
        {
            if (temp.gameObject.CompareTag("Anger"))
            {
                temp.SetTrigger("Pissed");
                temp.speed = newrate;
            }
        }
    }
    // show the smoke on the customer to highlight we're not happy
    void ToggleAngerSmoke(bool ison)
    {
        // stop both anger objects, there should be only 1.
        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem temp in particles)
        {
            if (temp.gameObject.CompareTag("Anger"))
            {
                if (ison)
                {
                    temp.Play();
                }
                else
                {
                    // Clears live particles too, so the smoke disappears at once rather than
                    // fading.
                    temp.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                }
            }
        }
    }

    void SendOrderCompleteState()
    {
        // only allow this to fire once, intentionally verbose
        if (!isOrderStateSent)
        {
            isOrderStateSent = true;

            // calculate out the time to the max time
            float waitratio = currentWaitTime / maxWaitTime;
            CustomerOrderCompletionAnalytics customer = GetComponent<CustomerOrderCompletionAnalytics>();

            // if this special case is about to display, let them know they are AWESOME!
            if (waitratio > 0.5f)
            {
                // More than half the time left rates GREAT, more than a tenth AVERAGE, anything
                // less ANGRY.
                mySceneControllerReference.AddCustomerOrderCompletion(CustomerHappiness.GREAT);
                if (customer)
                {
                    customer.CompleteOrder(myCustomerType, CustomerHappiness.GREAT);
                }
            }
            // ok, we're almost good then...
            else if (waitratio > 0.1f)
            {
                mySceneControllerReference.AddCustomerOrderCompletion(CustomerHappiness.AVERAGE);
                if (customer)
                {
                    customer.CompleteOrder(myCustomerType, CustomerHappiness.AVERAGE);
                }
            }
            else
            {
                mySceneControllerReference.AddCustomerOrderCompletion(CustomerHappiness.ANGRY);
                if (customer)
                {
                    customer.CompleteOrder(myCustomerType, CustomerHappiness.ANGRY);
                }
            }
        }
    }

    // events activation and deactivation added for TimeSwitch obstruction with self-referential calls
    /// <summary>
    /// Bind to this object the needful events, this is a helper less likely to null reference
    /// </summary>
    public void ActivateEventListeners()
    {
        // Pause and unpause are helper methods to seperate code, but these bind to the pause and unpause related to the TimeController
        GameManager tempscript = Operator.GetGameManager();
        if (tempscript)
        {
            // Unsubscribing first keeps Start and OnEnable from binding the handlers twice.
            DeactivateEventListeners(tempscript);

            tempscript.PauseGameHandler += Pause; // notice this will be called from GameManager, not Operator so it's the IPauseable contract in action
            tempscript.UnPauseGameHandler += UnPause;
        }

        // A static event, so it must be removed on disable and destroy to avoid calling a dead
        // component.
        Operator.SetFireAlarm += ReactToFireAlarm;
    }
    /// <summary>
    /// Using a helper function, minimize the paths needed for crash occurances
    /// </summary>
    /// <param name="tempscript">If needed pass a reference to the GameManager, however you may also leave this blank</param>
    public void DeactivateEventListeners(GameManager tempscript = null)
    {
        // if we got a GameManager, great
        if (tempscript)
        {
            tempscript.PauseGameHandler -= Pause;
            tempscript.UnPauseGameHandler -= UnPause;
        }
        // otherwise we're going to use the Singleton...Yikes!
        else
        {
            tempscript = Operator.GetGameManager();
            if (tempscript)
            {
                tempscript.PauseGameHandler -= Pause;
                tempscript.UnPauseGameHandler -= UnPause;
            }
        }

        Operator.SetFireAlarm -= ReactToFireAlarm;
    }

    // class implementation, bound to GameManager (by contract, not local because no trigger events here)
    /// <summary>
    /// Clears out the paused setting when resumed from pause
    /// </summary>
    public void UnPause()
    {
        isPaused = false;
    }
    /// <summary>
    /// Pauses the interactions off this object
    /// </summary>
    public void Pause()
    {
        isPaused = true;
    }

    /// <summary>
    /// Returns the customer type
    /// </summary>
    public CustomerTypes GetMyCustomerType()
    {
        return myCustomerType;
    }

    // Fire Alarm
    // Fire alarm ticks down timers faster
    public void ReactToFireAlarm(bool ison)
    {
        isFireAlarmOn = ison;
    }
}
