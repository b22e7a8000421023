/*
 * Runs a frying vat. A filled basket entering or resting in the trigger starts the bubble
 * particles and audio. While the vat is started, frying and unpaused, LateUpdate raises
 * CookingUpdate with the frame delta. A basket nobody holds is snapped to the attach point once
 * per stay, tracked by isHeldCheckDone, and leaving the trigger stops the effects and forgets the
 * basket. Pause and UnPause arrive through game manager handlers subscribed in OnEnable; they
 * record which effects were playing so only those resume. UnPause also clears isFrying, so
 * OnTriggerStay has to start frying again.
 */
using UnityEngine;
using Valve.VR.InteractionSystem;

public class FryOil : MonoBehaviour, IStationStartup, IPauseableObject
{
    /// <summary>
    /// Listeners receive Time.deltaTime once per frame, and only after StartUp has set isStarted.
    /// </summary>
    public delegate void _CookingUpdate(float newdelta);
    public event _CookingUpdate CookingUpdate;

    [SerializeField]
    private Transform myAttachPoint = null;

    [SerializeField]
    private AudioSource myAudio = null;

    [SerializeField]
    private ParticleSystem myBubblesParticles = null;

    /// <summary>
    /// Set only when a filled basket is seen, and compared in OnTriggerExit so that only this
    /// basket leaving stops frying.
    /// </summary>
    private GameObject fryingBasket = null;

    private bool isStarted = false;
    private bool isFrying = false;
    /// <summary>
    /// True once the current basket has been snapped into place. Cleared when it is picked up or
    /// leaves, so releasing it inside the vat snaps it again.
    /// </summary>
    private bool isHeldCheckDone = false;

    //testing stuff
    [SerializeField]
    private GameObject rocketParticlePrefab = null;

    private bool isPaused = false;
    /// <summary>
    /// Snapshots taken in Pause so UnPause restarts only the effects that were playing; StopFrying
    /// clears them.
    /// </summary>
    private bool wasParticleOn = false;
    private bool wasAudioOn = false;

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable and OnDestroy keeps pause handlers
        // attached only while the vat is active.
        ActivateEventListeners();
    }
    private void OnDisable()
    {
        DeactivateEventListeners();
    }
    private void OnDestroy()
    {
        DeactivateEventListeners();
    }

    private void LateUpdate()
    {
        if(isPaused)
        { return; }

        if (isStarted && isFrying)
        {
            // Nothing fires before StartUp or while no filled basket is inside.
            CookingUpdate?.Invoke(Time.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Basket"))
        {
            // tempscript is null when the tagged object has no FryBasket; the == true comparison
            // then treats it as not filled.
            var tempscript = other?.gameObject?.GetComponent<FryBasket>();
            if (tempscript?.isBasketFilled() == true)
            {
                fryingBasket = other?.gameObject;
                isFrying = true;
                StartFrying();
            }

            // Runs for empty baskets too, so an empty basket dropped in still snaps to the attach
            // point.
            CheckIfBasketIsHeld(other, tempscript);
        }
        else if (rocketParticlePrefab)
        {
            var cftScript = other?.gameObject?.GetComponent<ConstructedFoodType>();
            var fiScript = other?.gameObject?.GetComponent<FoodItem>();
            if (cftScript || fiScript)
            {
                var trb = other?.gameObject?.GetComponent<Rigidbody>();
                if (trb)
                {
                    // Fetched before the physics changes; it may be absent, so the self-destruct
                    // call below is conditional.
                    var fiveScript = other?.gameObject?.GetComponent<FiveSecondRule>();

                    other.gameObject.layer = 5;//5 == UI
                    // The object's rotation is reset, and the spawned particle instance is
                    // parented to it so the particles follow it.
                    other.gameObject.transform.rotation = Quaternion.identity;
                    var obj = Instantiate(rocketParticlePrefab);
                    obj.transform.position = other.gameObject.transform.position;
                    obj.transform.parent = other.gameObject.transform;

                    // Clearing velocity, gravity and drag lets the impulse alone decide the
                    // motion.
                    trb.velocity = Vector3.zero;
                    trb.useGravity = false;
                    trb.drag = 0;

                    // An impulse of mass times 5.5 changes velocity by 5.5 units per second upward
                    // for any mass. For example, mass 2 gives an impulse of 11 and a velocity
                    // change of 11 / 2 = 5.5, and without gravity or drag the object keeps that
                    // speed.
                    trb.AddForce(new Vector3(0, trb.mass * 5.5f, 0), ForceMode.Impulse);
                    fiveScript?.ActivateSelfDestruct();
                }
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        // Once frying, stays do nothing. After UnPause clears isFrying, this method restarts the
        // effects on the next physics step.
        if (isFrying)
        { return; }

        // Known basket: this is the path taken after an unpause, since fryingBasket survives
        // UnPause.
        if (fryingBasket)
        {
            if (other.gameObject == fryingBasket)
            {
                var tempscript = fryingBasket.GetComponent<FryBasket>();
                if (tempscript)
                {
                    if (tempscript.isBasketFilled())
                    {
                        isFrying = true;
                        StartFrying();
                    }
                }

                CheckIfBasketIsHeld(other, tempscript);
            }
        }
        else if (other.CompareTag("Basket"))
        {
            // A basket that entered empty lands here each step until it is filled, and only then
            // is it recorded.
            var tempscript = other.gameObject.GetComponent<FryBasket>();
            if (tempscript)
            {
                if (tempscript.isBasketFilled())
                {
                    fryingBasket = other.gameObject;
                    isFrying = true;
                    StartFrying();
                }
            }

            CheckIfBasketIsHeld(other, tempscript);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Exits of any other collider are ignored.
        if (other.gameObject == fryingBasket)
        {
            isFrying = false;
            fryingBasket = null;
            StopFrying();
            // Reset so the next basket to enter is snapped again.
            isHeldCheckDone = false;
        }
    }

    /// <summary>
    /// Moves a basket that is not held onto myAttachPoint at most once until the flag is cleared.
    /// Holding the basket clears the flag.
    /// </summary>
    private void CheckIfBasketIsHeld(Collider other, FryBasket tempscript)
    {
        if(!tempscript.isHeld)
        {
            if(!isHeldCheckDone)
            {
                // Without an attach point the flag stays false and nothing moves.
                if(myAttachPoint)
                {
                    isHeldCheckDone = true;

                    other.gameObject.transform.position = myAttachPoint.position;
                    other.gameObject.transform.rotation = myAttachPoint.rotation;
                }
            }
        }
        else
        {
            isHeldCheckDone = false;//make sure to allow it to be paused when it's in air
        }
    }

    #region STARTUP_CHECK
    /// <summary>
    /// Only the first call has an effect, and newvalue is ignored. Clearing the basket means one
    /// already inside is picked up again by OnTriggerStay.
    /// </summary>
    public void StartUp(float newvalue = 0.0f)
    {
        if (isStarted == false)
        {
            isStarted = true;

            isFrying = false;
            fryingBasket = null;
        }
    }
    #endregion//STARTUP_CHECK

    public void StartFrying()
    {
        // While paused no effects start, even though callers have already set isFrying.
        if (isPaused)
        { return; }

        if (myAudio)
        {
            if(myAudio.isPlaying == false)
            {
                myAudio.Play();
            }
        }
        if(myBubblesParticles)
        {
            // Play is skipped while the particles are already playing, so repeated calls do not
            // restart emission.
            if(myBubblesParticles.isStopped || myBubblesParticles.isPaused)
            {
                myBubblesParticles.Play();
            }
        }
    }
    public void StopFrying()
    {
        if(myAudio?.isPlaying == true)
        {
            myAudio.Stop();
        }
        if(myBubblesParticles?.isPlaying == true)
        {
            myBubblesParticles?.Stop();
        }
        // Effects paused with the game aren't playing; they must not resume on UnPause either.
        wasParticleOn = false;
        wasAudioOn = false;
    }

    #region PAUSING
    public void ActivateEventListeners()
    {
        var manager = Operator.GetGameManager();
        if (manager)
        {
            // Removing before adding prevents a double subscription when OnEnable runs more than
            // once; removing a handler that was never added does nothing.
            DeactivateEventListeners(manager);

            manager.PauseGameHandler += Pause;
            manager.UnPauseGameHandler += UnPause;
        }
    }

    /// <summary>
    /// With no manager passed in, it looks one up itself, as OnDisable and OnDestroy rely on.
    /// </summary>
    public void DeactivateEventListeners(GameManager tempscript = null)
    {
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

    public void Pause()
    {
        isPaused = true;

        if (myBubblesParticles)
        {
            // Recorded before pausing, because isPlaying is false once the effect is paused.
            wasParticleOn = myBubblesParticles.isPlaying;

            if (wasParticleOn)
            {
                myBubblesParticles.Pause();
            }
        }
        if (myAudio)
        {
            wasAudioOn = myAudio.isPlaying;

            if (wasAudioOn)
            {
                myAudio.Pause();
            }
        }
    }
    public void UnPause()
    {
        isPaused = false;

        if (myBubblesParticles)
        {
            if (wasParticleOn)
            {
                // Play resumes the paused particles rather than starting a fresh stop-and-play
                // cycle.
                myBubblesParticles.Play();
            }
        }
        if (myAudio)
        {
            if (wasAudioOn)
            {
                myAudio.UnPause();
            }
        }

        //force an exit when it unpauses so i can hopefully accomplish less headaches
        isFrying = false;
    }
    #endregion//PAUSING
}
