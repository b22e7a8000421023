/*
 * Drives a fry basket that is loaded with 20 fries, cooks while inside an Oil trigger and hands
 * cooked fries to a hopper. Cooking advances only through UpdateCookTime, which FryOil's
 * CookingUpdate event calls once OnTriggerEnter subscribes it. The state moves from UNCOOKED
 * through COOKING and GOOD_FINISH to BAD_FINISH as the summed time passes goodCookTime and
 * failCookTime, swapping the fries' material and updating two fill bars. Tipping the basket far
 * enough empties it, and over a Hopper only GOOD_FINISH fries are added. Game pause events suspend
 * and restore its particle and sound.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;


public class FryBasket : PickupObject, IPauseableObject
{
    #region Serialized Memebers
    [SerializeField] private AudioSource myAudio = null;
    [SerializeField] private ParticleSystem myFryParticle = null;
    /// <summary>
    /// Mixer group given through SetAudioChannel; it is stored as well as applied to myAudio.
    /// </summary>
    private AudioMixerGroup myAudioChannel;

    [Header("FRIES SETTINGS")]
    [SerializeField] private List<MeshRenderer> friesMeshRepresentation = new List<MeshRenderer>();
    [SerializeField] private Material uncookedFries = null;
    [SerializeField] private Material cookedFries = null;
    [SerializeField] private Material burntFries = null;

    [Header("BASKET SETTINGS")]
    [Tooltip("Total Time to complete cooking item.")]
    [SerializeField] private float goodCookTime = 0f;
    [Tooltip("Total Time to fail cooking item.")]
    [SerializeField] private float failCookTime = 0f;

    [Header("UI OBJECTS")]
    [SerializeField] private Image goodCookTimer = null;
    [SerializeField] private Image failCookTimer = null;
    #endregion

    #region Private Members
    bool isPaused = false;
    /// <summary>
    /// Whether the particle and the sound were playing when Pause ran, so UnPause restarts only
    /// what it paused.
    /// </summary>
    bool wasParticleOn = false;
    bool wasAudioOn = false;

    /// <summary>
    /// Seconds of cooking summed from FryOil updates; reset to 0 on load and unload.
    /// </summary>
    private float currentCookTime;
    private CookingState currentCookingState;

    /// <summary>
    /// Fries in the basket; zero means empty, and isBasketFilled and the trigger checks depend on
    /// it.
    /// </summary>
    private uint currentFryCount;
    #endregion

    #region Builtin Methods
    private void Awake()
    {
        // Runs PickupObject's setup before resetting the cooking state and hiding the fries.
        base.Awake();
        currentCookTime = 0f;
        currentCookingState = CookingState.NONE;

        currentFryCount = 0;
        UpdateCookUI();

        //Setup committed changes
        if (friesMeshRepresentation?.Count > 0)
        {
            foreach (var item in friesMeshRepresentation)
            {
                item.enabled = false;
            }
        }
    }

    /// <summary>
    /// Subscribing on enable and removing on disable or destroy keeps the basket off the pause
    /// events while it is inactive.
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
    /// Editor check keeping failCookTime above goodCookTime so burning follows cooking; for example
    /// goodCookTime 5 with failCookTime 3 sets failCookTime to 5.1. Negative values are then raised
    /// to 0.
    /// </summary>
    private void OnValidate()
    {
        if (goodCookTime >= failCookTime)
        {
            failCookTime = goodCookTime + 0.1f;
        }

        if (failCookTime < 0)
        {
            failCookTime = 0;
        }

        if (goodCookTime < 0)
        {
            goodCookTime = 0;
        }
    }

    private void LateUpdate()
    {
        if (isBasketFilled())
        {
            // A dot product above 0.684 means the basket's up axis points mostly downward; this
            // steeper tilt empties the basket anywhere, while over a hopper 0.342 is enough.
            if (Vector3.Dot(transform.up, Vector3.down) > 0.684f)
            {
                UnloadFries();
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isBasketFilled())
        {
            if (other.CompareTag("Oil"))
            {
                GameObject tempother = other.gameObject;
                if (tempother)
                {
                    FryOil tempscript = tempother.GetComponent<FryOil>();
                    if (tempscript)
                    {
                        // Remove-then-add leaves one subscription if the basket re-enters the oil.
                        tempscript.CookingUpdate -= new FryOil._CookingUpdate(UpdateCookTime);
                        tempscript.CookingUpdate += new FryOil._CookingUpdate(UpdateCookTime);

                        tempscript.StartFrying();
                    }
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Hopper"))
        {
            if (currentFryCount > 0)
            {
                if (Vector3.Dot(transform.up, Vector3.down) > 0.342f)
                {
                    // Only GOOD_FINISH fries reach the hopper; uncooked, cooking or burnt fries
                    // are dumped by UnloadFries without being counted.
                    if (currentCookingState == CookingState.GOOD_FINISH)
                    {
                        GameObject tempother = other.gameObject;
                        if (tempother)
                        {
                            FryHopper tempscript = tempother.GetComponent<FryHopper>();
                            if (tempscript)
                            {
                                tempscript.AddFries(currentFryCount);
                                UnloadFries();
                            }
                        }
                    }
                    else
                    {
                        UnloadFries();
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Oil"))
        {
            GameObject tempother = other.gameObject;
            if (tempother)
            {
                FryOil tempscript = tempother.GetComponent<FryOil>();
                if (tempscript)
                {
                    // Unsubscribing stops cook time from adding up once the basket leaves the oil.
                    tempscript.CookingUpdate -= new FryOil._CookingUpdate(UpdateCookTime);
                    tempscript.StopFrying();

                    if (myAudio?.isPlaying == true)
                    {
                        myAudio?.Stop();
                    }
                    // A sound paused with the game isn't playing; it must not resume on UnPause.
                    wasAudioOn = false;
                }
            }
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Loads only an empty basket in state NONE. It sets 20 fries, restarts cook time, shows the
    /// fries with the uncooked material and resets the burnt tracker when one is present.
    /// </summary>
    public void LoadFries()
    {
        if(currentFryCount < 1)
        {
            if (currentCookingState == CookingState.NONE)
            {
                currentCookTime = 0f;
                currentCookingState = CookingState.UNCOOKED;
                currentFryCount = 20;
                UpdateCookUI();

                //Setup committed changes
                if (friesMeshRepresentation?.Count > 0)
                {
                    foreach (var item in friesMeshRepresentation)
                    {
                        item.enabled = true;
                        if(uncookedFries)
                        {
                            item.material = uncookedFries;
                        }
                    }
                }

                BurntFoodAnalytics tempburntfries = GetComponent<BurntFoodAnalytics>();
                if(tempburntfries)
                {
                    tempburntfries.ResetBurntTracker();
                }
            }
        }
    }

    /// <summary>
    /// Empties the basket and returns it to NONE so LoadFries can refill it; the fry particle plays
    /// only when the fries being unloaded were GOOD_FINISH. The returned value is always 0.
    /// </summary>
    public float UnloadFries()
    {
        float returntime = 0f;

        if (currentCookingState == CookingState.GOOD_FINISH)
        {
            if (myFryParticle)
            {
                myFryParticle.Play();
            }
        }

        currentCookTime = 0f;
        currentCookingState = CookingState.NONE;
        currentFryCount = 0;
        UpdateCookUI();

        if (friesMeshRepresentation?.Count > 0)
        {
            foreach (var item in friesMeshRepresentation)
            {
                item.enabled = false;
            }
        }

        if (myAudio)
        {
        }

        return returntime;
    }

    /// <summary>
    /// Example with goodCookTime 10 and failCookTime 15: a total of 8 sets COOKING, and 12 sets
    /// GOOD_FINISH with the cooked material and looping audio. A total of 16 sets BAD_FINISH with
    /// the burnt material and stops the audio. After BAD_FINISH, or when empty, further deltas are
    /// ignored, so the total stops growing.
    /// </summary>
    public void UpdateCookTime(float newdelta)
    {
        if ((currentCookingState == CookingState.BAD_FINISH) || (currentCookingState == CookingState.NONE))
        {
            return;
        }
        else
        {
            currentCookTime += newdelta;

            if (currentCookTime > goodCookTime)
            {
                if (currentCookTime > failCookTime)
                {
                    currentCookingState = CookingState.BAD_FINISH;
                    UpdateCookUI();

                    //Setup committed changes
                    if (friesMeshRepresentation?.Count > 0)
                    {
                        foreach (var item in friesMeshRepresentation)
                        {
                            item.enabled = true;
                            if (burntFries)
                            {
                                item.material = burntFries;
                            }
                        }
                        BurntFoodAnalytics tempburntfries = GetComponent<BurntFoodAnalytics>();
                        if (tempburntfries)
                        {
                            tempburntfries.BurntCookingFood();
                        }
                    }

                    if (myAudio?.isPlaying == true)
                    {
                        myAudio?.Stop();
                    }
                }
                else
                {
                    // Already cooked: only the fill bars advance, so the material and audio are
                    // not reapplied on every update.
                    if (currentCookingState == CookingState.GOOD_FINISH)
                    {
                        UpdateCookUI();
                    }
                    else
                    {
                        currentCookingState = CookingState.GOOD_FINISH;
                        UpdateCookUI();

                        //Setup committed changes
                        if (friesMeshRepresentation.Count > 0)
                        {
                            foreach (var item in friesMeshRepresentation)
                            {
                                item.enabled = true;
                                if (cookedFries)
                                {
                                    item.material = cookedFries;
                                }
                            }
                        }

                        if (myAudio?.isPlaying == false)
                        {
                            myAudio.loop = true;
                            myAudio.Play();
                        }
                    }
                }
            }
            else
            {
                currentCookingState = CookingState.COOKING;
                UpdateCookUI();
            }
        }
    }

     /// <summary>
     /// The good bar fills from 0 to goodCookTime and the fail bar from goodCookTime to
     /// failCookTime; with the values above and 12 seconds cooked, the good bar is 1 and the fail
     /// bar (12 - 10) / 5 = 0.4.
     /// </summary>
     private void UpdateCookUI()
    {
        if (goodCookTimer)
        {
            //UPDATE UI
            goodCookTimer.fillAmount = Mathf.Clamp(currentCookTime / goodCookTime, 0f, 1f);
        }

        if (failCookTimer)
        {
            failCookTimer.fillAmount = Mathf.Clamp((currentCookTime - goodCookTime) / (failCookTime - goodCookTime), 0f, 1f);
        }
    }

    public void SetAudioChannel(AudioMixerGroup newchannel)
    {
        myAudioChannel = newchannel;

        if (myAudio)
        {
            myAudio.outputAudioMixerGroup = newchannel;
        }
    }

    /// <summary>
    /// True while the basket holds fries; the oil and tilt checks act only then.
    /// </summary>
    public bool isBasketFilled()
    {
        return (currentFryCount > 0);
    }

    /// <summary>
    /// Gets the GameManager through Operator and removes this basket's handlers before adding them,
    /// so repeated enables leave one Pause and one UnPause subscription.
    /// </summary>
    public void ActivateEventListeners()
    {
        GameManager tempmanager = Operator.GetGameManager();
        if (tempmanager)
        {
            DeactivateEventListeners(tempmanager);

            tempmanager.PauseGameHandler += new GameManager._PauseEvent(Pause);
            tempmanager.UnPauseGameHandler += new GameManager._PauseEvent(UnPause);
        }
    }

    /// <summary>
    /// With no manager passed it looks one up itself, and does nothing if none is found.
    /// </summary>
    public void DeactivateEventListeners(GameManager tempscript = null)
    {
        if (tempscript)
        {
            tempscript.PauseGameHandler -= new GameManager._PauseEvent(Pause);
            tempscript.UnPauseGameHandler -= new GameManager._PauseEvent(UnPause);
        }
        else
        {
            tempscript = Operator.GetGameManager();
            if (tempscript)
            {
                tempscript.PauseGameHandler -= new GameManager._PauseEvent(Pause);
                tempscript.UnPauseGameHandler -= new GameManager._PauseEvent(UnPause);
            }
        }
    }

    /// <summary>
    /// Records what was playing before pausing it, so UnPause resumes only those.
    /// </summary>
    public void Pause()
    {
        isPaused = true;
        if (myFryParticle)
        {
            wasParticleOn = myFryParticle.isPlaying;
            if (wasParticleOn)
            {
                myFryParticle.Pause();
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
        if (myFryParticle)
        {
            if (wasParticleOn)
            {
                // Plays again only if the particle is still paused, so one that stopped in between
                // is not restarted.
                if (myFryParticle.isPaused)
                {
                    myFryParticle.Play();
                }
            }
        }
        if (myAudio)
        {
            if (wasAudioOn)
            {
                myAudio.UnPause();
            }
        }
    }
    #endregion
}
