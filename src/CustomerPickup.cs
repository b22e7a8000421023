using UnityEngine;

//<summary>
//Processes the customer's pickup area where trays are placed and judged as correct or incorrect orders
//</summary>
[RequireComponent(typeof(BoxCollider))]
public class CustomerPickup : MonoBehaviour, IPauseableObject
{
    // ========================================
    // CUSTOMER SETTINGS
    // ========================================
    [Header("CUSTOMER SETTINGS")]
    // ------------- Pickup Area --------------
    [SerializeField]
    private BoxCollider myPickUpArea = null;

    // ------------- Reference To CustomerOrder Script --------------
    [SerializeField]
    private CustomerOrder myCustomerOrderReference = null;

    // ------------- Pickup Mesh --------------
    [SerializeField]
    private MeshRenderer myMesh = null;

    // ------------- Pickup Audio --------------
    [SerializeField] 
    private AudioSource myAudio;

    // =====================================
    // PARTICLE COMPONENT
    // =====================================
    [SerializeField]
    private ParticleSystem myParticles = null;

    // ===================================
    // GOOD / BAD PICKUP STORE SETTINGS
    // ===================================
    // Color Settings For Pickup Area
    [Header("ACCEPT SETTINGS")]
    [SerializeField]
    private Color32 goodOrderColor = new Color32();

    /// <summary>
    /// Clips are picked by the gender that CustomerTypeSelector reports, not by CustomerMovement's
    /// voice.
    /// </summary>
    [SerializeField]
    private AudioClip goodOrderSoundMale = null;

    [SerializeField]
    private AudioClip goodOrderSoundFemale = null;

    [SerializeField]
    private Color32 badOrderColor = new Color32();

    [SerializeField]
    private AudioClip badOrderSoundMale = null;

    [SerializeField]
    private AudioClip badOrderSoundFemale = null;

    // Test Bool Values
    [Header("TESTING FUNCTIONS")]
    [SerializeField]
    private bool goodOrder = false;
    [SerializeField]
    private bool badOrder = false;

    // Determining If We've Made Our Decision On This Order
    private bool isOrderCompleted = false;

    private bool isPaused = false;
    /// <summary>
    /// Holds the trigger's enabled state from before pausing, so UnPause restores it instead of
    /// forcing it on.
    /// </summary>
    private bool pickupAreaLastState = false;
    private bool wasParticleOn = false;
    private bool wasAudioOn = false;

    // =============================
    // MONOBEHAVIOUR FUNCTIONS
    // =============================
    private void Awake()
    {
        // Init Bool Values
        isOrderCompleted = false;
        goodOrder = false;
        badOrder = false;

        isPaused = false;
    }

    /// <summary>
    /// Start subscribes again after OnEnable; the remove-then-add in ActivateEventListeners keeps a
    /// single subscription.
    /// </summary>
    void Start()
    {
        // =====================================
        // Adding Event Triggers
        // =====================================
        ActivateEventListeners();
    }

    /// <summary>
    /// Enabling always turns the trigger back on, whatever state it was in when disabled.
    /// </summary>
    private void OnEnable()
    {
        if (myPickUpArea)
        {
            myPickUpArea.enabled = true;
        }

        // =====================================
        // Adding Event Triggers
        // =====================================
        ActivateEventListeners();
    }

    private void OnDisable()
    {
        if (myPickUpArea)
        {
            myPickUpArea.enabled = false;
        }

        if (myParticles?.isPlaying == true)
            myParticles?.Stop();

        // =====================================
        // Removing Event Triggers
        // =====================================
        DeactivateEventListeners();
    }

    void LateUpdate()
    {
        // ------------------- PAUSE ONLY ---------------------
        if (isPaused == true)
        {
            return;
        }

        // After one decision the pickup stays idle until ResetPickup clears the flags for the
        // next order.
        if (isOrderCompleted == true)
        {
            return;
        }

        // Only Processing The Input Option If We Need To Choose One
        if (goodOrder || badOrder)
        {
            // The trigger is disabled first so no other tray is judged while the result plays.
            if (myPickUpArea)
            {
                myPickUpArea.enabled = false;
            }

            // Processing Order Response To Parent Object And Changes In This File
            if (myCustomerOrderReference)
            {
                // Passes true for a correct order and false for a wrong or expired one.
                myCustomerOrderReference.OrderAccepted(goodOrder);
            }

            if (myMesh)
            {
                // Display Right Color, Green For Accepted Order, And Red For Denied Order
                myMesh.material.SetColor("_Color", goodOrder == true ? goodOrderColor : badOrderColor);
            }

            if (myAudio)
            {
                // ==== Playing The Correct Ending Voice Line For The Type Of Customer ==== 
                CustomerTypeSelector tempchar = GetComponentInParent<CustomerTypeSelector>();
                if (tempchar)
                {
                    // Each gender needs both its good and bad clip set; otherwise no result line
                    // plays.
                    if (tempchar.IsMale())
                    {
                        if (goodOrderSoundMale)
                        {
                            if (badOrderSoundMale)
                            {
                                myAudio.clip = goodOrder == true ? goodOrderSoundMale : badOrderSoundMale;
                                myAudio.Play();
                            }
                        }
                    }
                    else
                    {
                        if (goodOrderSoundFemale)
                        {
                            if (badOrderSoundFemale)
                            {
                                myAudio.clip = goodOrder == true ? goodOrderSoundFemale : badOrderSoundFemale;
                                myAudio.Play();
                            }
                        }
                    }
                }
            }

            // Resetting Pickup Values And Confirming No More Input Is Need For This Pickup Instance
            goodOrder = false;
            badOrder = false;

            // ========================================
            // Confirms That This Pickup Instance Has Been Accepted And We Should Wait For The Next Food Order From CustomerOrder
            // ========================================
            isOrderCompleted = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // ============ CONFIRMING A TRAY WAS SPAWNED =============
        if (isOrderCompleted == true)
        {
            return;
        }

        // ============= FOOD ITEM ENTERS PICKUP AREA ============
        if (other.CompareTag("ConstructedFood"))
        {
            // The particles tell the player that assembled food is over the pickup area.
            if (myParticles?.isPlaying == false)
                myParticles?.Play();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // ============ CONFIRMING A TRAY WAS SPAWNED =============
        if (isOrderCompleted == true)
        {
            return;
        }

        // ============= ORDER ITEM ACCEPTED =============
        if (other.CompareTag("Tray"))
        {
            // Assumes every Tray-tagged object has a PickupObject; without one this line throws. A
            // held tray only lights the particles.
            if(other.GetComponent<PickupObject>().isHeld == false)
            {
                Tray tempcomponent = other.GetComponent<Tray>();
                if (tempcomponent)
                {
                    // isAccepted stops the same tray from being judged again on later stay
                    // callbacks.
                    if (tempcomponent.isAccepted == false)
                    {
                        // Empty trays are ignored, so a tray with nothing on it is never judged
                        // wrong.
                        if(tempcomponent.orderCarrying != OrderType.NONE)
                        {
                            tempcomponent.isAccepted = true;

                            // Detecting Correct Item
                            if (myCustomerOrderReference.GetOrderItem() == other.GetComponent<Tray>().orderCarrying)
                            {
                                // Determing It Is Correct And Processing Logic
                                goodOrder = true;
                                badOrder = false;

                                // Adding Subsequent Analytics Information To Processing This Order
                                CustomerItemServedCorrectlyAnalytics tempanalytics = GetComponent<CustomerItemServedCorrectlyAnalytics>();
                                if (tempanalytics)
                                {
                                    tempanalytics.FoodItemServedCorrectly(myCustomerOrderReference.GetOrderItem());
                                }
                            }
                            else
                            {
                                // Determining Not Correct And Processing Logic
                                goodOrder = false;
                                badOrder = true;
                            }

                            // ============= Processing Tray Placement If Correct Or Incorrect Order ==============
                            if (goodOrder)
                            {
                                ProcessGoodOrder(other);
                            }
                            else
                            {
                                ProcessBadOrder(other);
                            }

                            // =========== Determining If Particles Are On And Should Stop Because Tray Is Accepted =================
                            if (myParticles)
                            {
                                if (myParticles.isPlaying)
                                {
                                    myParticles.Stop();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // =============== PLAYING A PARTICLE EFFECT TO SHOW PLAYER THAT THEY CAN PLACE THE TRAY ============
                if (myParticles)
                {
                    myParticles.Play();
                }
            }
        }
    }

    // ================ BAD ORDER PICKUP PROCESSING =============
    private void ProcessBadOrder(Collider other)
    {
        // ========== TRAY MOVEMENT ON BAD ORDER ======
        // Determining Where Tray Object Is To Calculate Force Initial Force Direction For Tray Object To Start Off With In Physics
        Vector3 tempdirection = (transform.position - other.gameObject.transform.position);
        // Only the z part of this direction is used, to shift where the knock-off force is
        // applied.
        tempdirection.Normalize();

        // Started From Centering Position
        other.gameObject.transform.rotation = Quaternion.identity;

        // ========== FORCE DIRECTION ON BAD ORDER ==========
        Rigidbody traybody = other.gameObject.GetComponent<Rigidbody>();
        if (traybody)
        {
            // VelocityChange ignores mass: the tray gets 3.5 up and 3 toward -z, and the offset
            // hit point adds spin.
            traybody.AddForceAtPosition(new Vector3(0.0f, 3.50f, -3.0f), other.gameObject.transform.position + new Vector3(0.0f, 0.0f, tempdirection.z * 0.125f), ForceMode.VelocityChange);
        }

        // ========= DISABLE COLLIDERS SO JUST VISUAL EFFECT ====
        // Cycling Through Array Of Colliders, Disabling Each One 
        Collider[] trayarray = other.gameObject.GetComponentsInChildren<Collider>();
        // Colliders are switched off so the rejected tray falls through as a pure visual and
        // cannot land back in the trigger.
        foreach(Collider ctray in trayarray)
        {
            ctray.enabled = false;
        }

        // Setting Parent Collider To Off As Well
        Collider traycollider = other.gameObject.GetComponent<Collider>();
        if (traycollider)
        {
            traycollider.enabled = false;
        }

        // =============== REMOVING TRAY FROM THE SCENE ==============
        Destroy(other.gameObject, 4.0f);
    }

    private void ProcessGoodOrder(Collider other)
    {
        // ===== TRAY MOVEMENT POSITION ======
        other.gameObject.transform.rotation = Quaternion.identity;
        // The tray is snapped to a fixed offset under the pickup and parented, so it moves with
        // the customer when they leave.
        other.gameObject.transform.position = transform.position + new Vector3(0f, -0.125f, -0.175f);
        other.gameObject.transform.parent = transform;

        // ======= DISABLE COLLIDERS SO JUST VISUAL EFFECT ========
        Collider tempcollider = other.gameObject.GetComponent<Collider>();
        // Assumes the tray has a collider; with none, this throws before gravity is turned off.
        tempcollider.enabled = false;

        // Cycling Through Array Of Colliders, Disabling Each One 
        Collider[] trayarray = other.gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider ctray in trayarray)
        {
            ctray.enabled = false;
        }

        // ======== REMOVING GRAVITY AFFECT ==========
        Rigidbody traybody = other.gameObject.GetComponent<Rigidbody>();
        if (traybody)
        {
            // Kinematic with no gravity, so the parented tray stays put instead of being moved by
            // physics.
            traybody.isKinematic = true;
            traybody.useGravity = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // ============= FOOD ITEM LEAVES PICKUP AREA ============
        if (other.CompareTag("ConstructedFood"))
        {
            if (myParticles?.isPlaying == true)
                myParticles?.Stop();
        }
    }

    // ================= RESET PICKUP IF IT EXPIRES ========================
    // Reset Pickup 
    public void ResetPickup()
    {
        // Resetting Pickup Area Because It Expired
        if (myPickUpArea)
        {
            // isTrigger is forced on as well, so the area registers overlaps again and does not
            // block.
            myPickUpArea.enabled = true;
            myPickUpArea.isTrigger = true;
        }

        // Turnning Bools Off
        goodOrder = false;
        badOrder = false;
        isOrderCompleted = false;
    }

    // Customer Order Timer Expired
    public void TimerExpired()
    {
        // Setting Pickup Decision
        goodOrder = false;
        badOrder = true;
    }

    // ========================
    // PAUSE FUNCTIONS
    // ========================
    public void Pause()
    {
        isPaused = true;

        if (myParticles)
        {
            wasParticleOn = myParticles.isPlaying;
            if (wasParticleOn)
            {
                myParticles.Pause();
            }
        }

        if (myPickUpArea)
        {
            // The trigger is off while paused, so no tray can be judged during the pause.
            pickupAreaLastState = myPickUpArea.enabled;
            myPickUpArea.enabled = false;
        }

        if (myAudio)
        {
            wasAudioOn = myAudio.isPlaying;
            if (wasAudioOn == true)
            {
                myAudio.Pause();
            }
        }
    }

    public void UnPause()
    {
        isPaused = false;

        if (myParticles)
        {
            if (wasParticleOn)
            {
                // Particles resume only if they were playing at pause time and are still paused.
                if (myParticles.isPaused)
                {
                    myParticles.Play();
                }
            }
        }

        if (myPickUpArea)
        {
            myPickUpArea.enabled = pickupAreaLastState;
        }

        if (myAudio)
        {
            if (wasAudioOn == true)
            {
                myAudio.UnPause();
            }
        }
    }

    // ======================
    // EVENT HANDLERS
    // ======================
    // Add Script Function Listeners To Their GameObject Instance
    public void ActivateEventListeners()
    {
        GameManager tempscript = Operator.GetGameManager();
        if (tempscript)
        {
            // Clears existing subscriptions before adding, so repeated calls from Start and
            // OnEnable do not stack handlers.
            DeactivateEventListeners();
            tempscript.PauseGameHandler += Pause;
            tempscript.UnPauseGameHandler += UnPause;
        }
    }

    // Removing Listeners From GameManager
    public void DeactivateEventListeners(GameManager tempscript = null)
    {
        // A passed manager is used directly; otherwise the current one is fetched.
        if (tempscript)
        {
            tempscript.PauseGameHandler -= Pause;
            tempscript.UnPauseGameHandler -= UnPause;
        }
        else
        {
            tempscript = Operator.GetGameManager();
            if (tempscript)
            {
                tempscript.PauseGameHandler -= Pause;
                tempscript.UnPauseGameHandler -= UnPause;
            }
        }
    }
}
