using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Grill that holds one resting, unheld GrillableItem at a time, shows its good and fail cook
/// progress as image fills, and runs smoke and sound while it cooks. Pauses and resumes through the
/// game manager's pause events.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class BurgerGrill : MonoBehaviour, IPauseableObject
{
    [Header("GRILL SETTINGS")]
    [SerializeField]
    private ParticleSystem mySmokeParticles;
    [SerializeField]
    private GrillStation myStationReference;
    [SerializeField]
    private AudioSource myAudio;
    [Header("UI SETTINGS")]
    [SerializeField]
    private Image goodImage;
    [SerializeField]
    private Image failImage;
    /// <summary>
    /// Recomputed from the transform on every stay, so a moved grill still centres the item.
    /// </summary>
    private Vector3 myCenterPoint;
    /// <summary>
    /// True only while the held item's AddUpdateListener with the station returned true; the
    /// collision handlers set it, LateUpdate clears it.
    /// </summary>
    private bool iHaveAnItem;
    private GameObject myGrillItem;
    /// <summary>
    /// Set to true and never read or cleared in this class.
    /// </summary>
    private bool testItem = false;
    private float testingTimer = 1f;

    private void Awake()
    {
        ResetUITimers();
        iHaveAnItem = false;
    }

    /// <summary>
    /// Runs after the physics callbacks, so a grill item that was destroyed or deactivated in that
    /// frame, which OnCollisionExit never reports, still stops the effects and clears the fills.
    /// </summary>
    private void LateUpdate()
    {
        if (myGrillItem == null)
        {
            iHaveAnItem = false;
            // Calls the effects directly instead of StopEffects, so the saved pause flags are left
            // as they are.
            myAudio?.Stop();
            mySmokeParticles?.Stop(true, ParticleSystemStopBehavior.StopEmitting);
            ResetUITimers();
        }
        else
        {
            // A deactivated item keeps its reference here; only OnCollisionExit or destruction
            // clears myGrillItem.
            if (myGrillItem?.activeSelf == false)
            {
                iHaveAnItem = false;
                myAudio?.Stop();
                mySmokeParticles?.Stop(true, ParticleSystemStopBehavior.StopEmitting);
                ResetUITimers();
            }
        }
    }

    /// <summary>
    /// Listeners follow the enabled state, so a disabled grill gets no pause or unpause calls.
    /// </summary>
    private void OnEnable()
    {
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

    /// <summary>
    /// Takes the first unheld GrillableItem that touches an empty grill. The item only counts as
    /// placed when AddUpdateListener returns true.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        //If empty. Check if i've gotten an item.
        if (!iHaveAnItem)
        {
            //Check if you have a grill station.
            if (myStationReference)
            {
                //Get the object that collided.
                GameObject tempitem = collision.gameObject;
                if (tempitem)
                {
                    //Check if its a pickup object and not being held.
                    PickupObject tempscript = tempitem.GetComponent<PickupObject>();
                    if (tempscript?.isHeld == false)
                    {
                        //Get the object's grillable item.
                        GrillableItem tempgrillscript = tempitem.GetComponent<GrillableItem>();
                        // False from AddUpdateListener, or no GrillableItem at all, leaves the
                        // grill empty, so the next stay can try again.
                        if (tempgrillscript?.AddUpdateListener(myStationReference) == true)
                        {
                            iHaveAnItem = true;
                            myGrillItem = tempitem;
                            UpdateTimers(tempgrillscript);
                            StartEffects();
                        }
                    }
                }
            }
        }
    }

        /// <summary>
        /// Runs every physics step while touching. A held item is let go of; an unheld one is
        /// snapped to the centre, re-registered and its fills refreshed each step.
        /// </summary>
        private void OnCollisionStay(Collision collision)
    {
        //Get the object that collided.
        GameObject tempitem = collision.gameObject;
        // With an item already taken, other touching objects fall through and are ignored.
        if (tempitem)
        {
            //If you currently have an item.
            if (myGrillItem)
            {
                //If item is you current item.
                if (tempitem == myGrillItem)
                {
                    //Get the scripts.
                    GrillableItem tempgrillscript = tempitem.GetComponent<GrillableItem>();
                    PickupObject temppickupscript = tempitem.GetComponent<PickupObject>();
                    //Check if the item is being held.
                    if (temppickupscript?.isHeld == true)
                    {
                        //Remove listeners.
                        if (tempgrillscript?.RemoveUpdateListener(myStationReference) == true)
                        {
                            //Drop the item.
                            iHaveAnItem = false;
                        }
                        //Reset UI.
                        ResetUITimers();
                        //Stop effects.
                        StopEffects();
                    }
                    else
                    {
                        //Check again.
                        iHaveAnItem = tempgrillscript?.AddUpdateListener(myStationReference) == true;
                        // One unit above the grill's origin in local space, so it follows the
                        // grill's scale and rotation.
                        myCenterPoint = transform.TransformPoint(0f, 1f, 0f);
                        tempitem.transform.position = myCenterPoint;
                        // Reset every step, so physics can't tip the item over while it cooks.
                        tempitem.transform.rotation = Quaternion.identity;
                        if (!testItem)
                        {
                            testItem = true;
                            testingTimer = 1f;
                        }
                        //Update timers.
                        UpdateTimers(tempgrillscript);
                        //Start effect.
                        StartEffects();
                    }
                }
            }
            else
            {
                //Get the items cooking script.
                GrillableItem tempgrillscript = tempitem.GetComponent<GrillableItem>();
                if (tempgrillscript)
                {
                    //Check if the item is being held.
                    PickupObject temppickup = tempitem.GetComponent<PickupObject>();
                    if (temppickup?.isHeld == true)
                    {
                        //Remove listeners.
                        if (tempgrillscript?.RemoveUpdateListener(myStationReference) == true)
                        {
                            //Drop the item.
                            iHaveAnItem = false;
                        }
                        //Reset UI.
                        ResetUITimers();
                        //Stop the effect.
                        StopEffects();
                    }
                    else
                    {
                        //Check again.
                        iHaveAnItem = tempgrillscript?.AddUpdateListener(myStationReference) == true;
                        // Taken even if AddUpdateListener returned false, so myGrillItem and
                        // iHaveAnItem can differ.
                        myGrillItem = tempitem;
                        myCenterPoint = transform.TransformPoint(0f, 1f, 0f);
                        tempitem.transform.position = myCenterPoint;
                        tempitem.transform.rotation = Quaternion.identity;
                        if (!testItem)
                        {
                            testItem = true;
                            testingTimer = 1f;
                        }
                        //Update timers.
                        UpdateTimers(tempgrillscript);
                        //Make grill particles.
                        StartEffects();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Also clears the saved pause flags, so an UnPause that comes after the item is gone won't
    /// restart smoke or sound.
    /// </summary>
    private void StopEffects()
    {
        //Check if you have a sound.
        if (myAudio)
        {
            //Stop sound.
            myAudio.Stop();
        }

        //Check if you have a particle.
        if (mySmokeParticles)
        {
            //Stop particle.
            mySmokeParticles.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }

        //Check if you had audio sound on.
        if (wasAudioOn)
        {
            wasAudioOn = false;
        }

        //Check if you had particle on.
        if (wasParticleOn)
        {
            wasParticleOn = false;
        }
    }

    /// <summary>
    /// Does nothing while paused; OnCollisionStay calls it again on each step once play resumes.
    /// </summary>
    private void StartEffects()
    {
        //Check if you paused.
        if (isPaused)
        {
            return;
        }

        //Check if you have a sound.
        if (myAudio)
        {
            //Check if audio isn't playing.
            if (!myAudio.isPlaying)
            {
                //Play sound.
                myAudio.Play();
            }
        }

        //Check if you have a particle.
        if (mySmokeParticles)
        {
            //Only start particle if it is stopped.
            if (mySmokeParticles.isStopped)
            {
                //Play particle.
                mySmokeParticles.Play();
            }
        }
    }

    /// <summary>
    /// Lets the item go only when RemoveUpdateListener succeeds. On failure myGrillItem is kept,
    /// and the next stay snaps it back onto the grill.
    /// </summary>
    private void OnCollisionExit(Collision collision)
    {
        //Check if you have a grill station.
        if (myStationReference)
        {
            //Get the object that collided.
            GameObject tempitem = collision.gameObject;
            if (tempitem)
            {
                //Check if the item is you current item.
                if (tempitem == myGrillItem)
                {
                    //Get the items cooking script.
                    GrillableItem tempgrillscript = tempitem.GetComponent<GrillableItem>();
                    //Remove listeners.
                    if (tempgrillscript?.RemoveUpdateListener(myStationReference) == true)
                    {
                        //Remove the item.
                        myGrillItem = null;
                        iHaveAnItem = false;
                        if (!testItem)
                        {
                            testItem = true;
                            testingTimer = 1f;
                        }
                        //Reset uis.
                        ResetUITimers();
                        //Stop particles.
                        StopEffects();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expects both cook states in 0 to 1, the range Image.fillAmount clamps to.
    /// </summary>
    private void UpdateTimers(GrillableItem tempscript)
    {
        //Check if you have good cook ui.
        if (goodImage)
        {
            goodImage.fillAmount = tempscript.GetGoodCookState();
        }

        //Check if you have fail cook ui.
        if (failImage)
        {
            failImage.fillAmount = tempscript.GetFailCookState();
        }
    }

    private void ResetUITimers()
    {
        //Check if you have good cook ui.
        if (goodImage)
        {
            goodImage.fillAmount = 0f;
        }

        //Check if you have fail cook ui.
        if (failImage)
        {
            failImage.fillAmount = 0f;
        }
    }

    #region - - - - - - Inteface Functions - - - - - -
    #region - - - - - - Inteface Base Functions - - - - - -
    /// <summary>
    /// Lives beside the interface code but is used all through the class: it blocks StartEffects
    /// and records what Pause has to resume.
    /// </summary>
    private bool isPaused = false;
    private bool wasParticleOn = false;
    private bool wasAudioOn = false;

    /// <summary>
    /// Removes first so that repeated OnEnable calls don't add the same handler twice.
    /// </summary>
    public void ActivateEventListeners()
    {
        //Get the game manager.
        GameManager tempscript = Operator.GetGameManager();
        if (tempscript)
        {
            //Deactivate any duplicate listeners.
            DeactivateEventListeners(tempscript);
            tempscript.PauseGameHandler += Pause;
            tempscript.UnPauseGameHandler += UnPause;
        }
    }

    /// <summary>
    /// With no manager passed in, it is fetched again; if none exists nothing is removed.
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
            //Get the game manager.
            tempscript = Operator.GetGameManager();
            if (tempscript)
            {
                tempscript.PauseGameHandler -= Pause;
                tempscript.UnPauseGameHandler -= UnPause;
            }
        }
    }
    #endregion
    #region - - - - - - Interface Pausing Functions - - - - - -
    /// <summary>
    /// Records whether smoke and sound were running, so UnPause resumes only those.
    /// </summary>
    public void Pause()
    {
        isPaused = true;

        //Check if you have a particle.
        if (mySmokeParticles)
        {
            wasParticleOn = mySmokeParticles.isPlaying;
            //Check if particle is playing.
            if (wasParticleOn)
            {
                //Pause particle.
                mySmokeParticles.Pause();
            }
        }

        //Check if you have an audio.
        if (myAudio)
        {
            wasAudioOn = myAudio.isPlaying;
            //Check if audio is playing.
            if (wasAudioOn)
            {
                //Pause audio.
                myAudio.Pause();
            }
        }
    }

    /// <summary>
    /// Smoke restarts only if it was playing before and is still paused, so a system stopped in the
    /// meantime isn't brought back.
    /// </summary>
    public void UnPause()
    {
        isPaused = false;

        //Check if you have a particle.
        if (mySmokeParticles)
        {
            //Check if it was playing before.
            if (wasParticleOn)
            {
                //Check if you were paused.
                if (mySmokeParticles.isPaused)
                {
                    //Play particle.
                    mySmokeParticles.Play();
                }
            }
        }

        //Check if you have an audio.
        if (myAudio)
        {
            //Check if it was playing before.
            if (wasAudioOn)
            {
                //Resume audio.
                myAudio.UnPause();
            }
        }
    }
    #endregion
    #endregion
}
