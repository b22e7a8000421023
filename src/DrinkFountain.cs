using UnityEngine;

/// <summary>
/// Drink fountain that pours the chosen flavour into a cup as a particle stream, raises fill
/// updates for listeners, and shows a running cost. The pour ends through the particle system's
/// stop callback.
/// </summary>
public class DrinkFountain : MonoBehaviour, IPauseableObject
{
    private GameObject fillingObject;
    [SerializeField]
    private ParticleSystem myParticleReference;
    private ParticleSystem.MainModule myParticleMainModule;
    [SerializeField]
    private AudioSource myAudio;
    [SerializeField]
    private SpawnCostFillUI myFillCostUI = null;
    [Header("DRINK SETTINGS")]
    [SerializeField]
    private Color32 colaColor;
    [SerializeField]
    private Color32 orangeColor;
    [SerializeField]
    private Color32 grapeColor;
    [SerializeField]
    private DrinkSelection myDrinkSelection;
    /// <summary>
    /// Below 0 lets StartPour begin: idle, or a pour already sending fill updates. It counts down
    /// for 1 s before fill updates are sent.
    /// </summary>
    private float newPourDelay;
    private bool isPouring;
    /// <summary>
    /// Set by StopPour while the stream still runs. While set, fill updates keep going at quarter
    /// rate until the particle stop callback clears it.
    /// </summary>
    private bool isStoppingPour;
    private DrinkMachine myMachineAttach = null;
    [SerializeField]
    private Tilt myHandle = null;
    public delegate void _DrinkFillUpdate(float newfillamount);
    public delegate void _ParticleEnd();
    public event _DrinkFillUpdate DrinkFillUpdate;
    public event _ParticleEnd PourEndUpdate;

    private void Awake()
    {
        newPourDelay = -1f;
        isPouring = false;
        isStoppingPour = false;
        fillingObject = null;
        if (myParticleReference)
        {
            myParticleMainModule = myParticleReference.main;
            // Makes Unity call OnParticleSystemStopped on this object, which ends the pour.
            myParticleMainModule.stopAction = ParticleSystemStopAction.Callback;
            ChangeDrink(myDrinkSelection);
        }
    }

    private void Start()
    {
        myMachineAttach = GetComponentInChildren<DrinkMachine>();
    }

    private void LateUpdate()
    {
        if (isPaused)
            return;

        // isPouring stays set while an unfilled cup is poured into, until StopPour or the stop
        // callback; the other branches clear it. The stream is set up and played once, while it
        // isn't playing yet.
        if (isPouring)
        {
            if (myParticleReference && !myParticleReference.isPlaying)
            {
                //Get the station reference.
                if (myMachineAttach)
                {
                    //Get the cup object.
                    GameObject tempcup = myMachineAttach.GetDrinkCupReference();
                    if (tempcup)
                    {
                        //Get the cup script.
                        DrinkCup tempscript = tempcup.GetComponent<DrinkCup>();
                        //DEBUG-Check if the cup script exists.
                        if (tempscript)
                        {
                            //Enable to particles based on cup fill amount.
                            if (tempscript.IsFilled())
                            {
                                //Stop looping the particle, so it can end before colliding with cup continuesly.
                                myParticleMainModule.loop = false;
                                // Not looping, so the stream plays out once and ends the pour
                                // through the stop callback.
                                myParticleMainModule.duration = 0.25f;
                                isPouring = false;
                                if (Debug.isDebugBuild)
                                {
                                    Debug.LogWarning("FILLED CUP!");
                                }
                            }
                            else
                            {
                                // Only an unfilled cup gets a looping stream, which keeps going
                                // until StopPour.
                                myParticleMainModule.loop = true;
                                myParticleMainModule.duration = 0.1f;
                                if (Debug.isDebugBuild)
                                {
                                    Debug.LogWarning("UN-FILLED CUP!");
                                }
                            }
                        }
                        else
                        {
                            myParticleMainModule.loop = false;
                            myParticleMainModule.duration = 0.5f;
                            isPouring = false;
                            if (Debug.isDebugBuild)
                            {
                                Debug.LogError("MISSING CUP SCRIPT!");
                            }
                        }
                    }
                    else
                    {
                        myParticleMainModule.loop = false;
                        myParticleMainModule.duration = 1f;
                        isPouring = false;
                        if (Debug.isDebugBuild)
                        {
                            Debug.LogWarning("MISSING CUP OBJECT!");
                        }
                    }
                }
                else
                {
                    myParticleMainModule.loop = false;
                    myParticleMainModule.duration = 2f;
                    isPouring = false;
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogError("MISSING STATION REFERENCE!");
                    }
                }

                //Play particle.
                myParticleReference.Play();

                //Start cost UI.
                if (myFillCostUI)
                {
                    myFillCostUI.StartFilling();
                }
            }

            //Check if you have a sound.
            if (myAudio)
            {
                //Check if audio isn't playing.
                if (!myAudio.isPlaying)
                {
                    //Make sound.
                    myAudio?.Play();
                }
            }

            //Check if theres a delay.
            if (newPourDelay > 0f)
            {
                newPourDelay -= Time.deltaTime;
            }
            else
            {
                float deltatime = Time.deltaTime;
                newPourDelay = -1;
                //Sent update.
                DrinkFillUpdate?.Invoke(deltatime);
            }
        }
        else
        {
            if (isStoppingPour)
            {
                // Quarter rate, so the cup keeps filling a little as the stream dies away.
                // Example: a 0.016 s frame sends 0.004.
                float deltatime = Time.deltaTime * 0.25f;
                //Sent update slower.
                DrinkFillUpdate?.Invoke(deltatime);
                //Check if you have a particle.
                if (myParticleReference)
                {
                    //Stop particle.
                    myParticleReference.Stop(true, ParticleSystemStopBehavior.StopEmitting);
                    //Stop cost UI.
                    if (myFillCostUI)
                    {
                        myFillCostUI.StopFilling();
                    }
                }
            }
        }
    }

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
    /// Unity calls this only because stopAction is set to Callback. It clears the pour delay and both
    /// pour flags and returns the handle, so the next StartPour is accepted.
    /// </summary>
    private void OnParticleSystemStopped()
    {
        newPourDelay = -1f;
        isPouring = false;
        isStoppingPour = false;
        PourEndUpdate?.Invoke();

        //Check if you have a sound.
        if (myAudio)
        {
            //Stop sound.
            myAudio.Stop();
        }

        //Sent tilt motor back.
        if (myHandle)
        {
            myHandle.RotationEnd();
        }

        //Stop cost UI.
        if (myFillCostUI)
        {
            myFillCostUI.StopFilling();
        }
    }

    /// <summary>
    /// Keeps the first Cup-tagged collider until it is removed, and colours its drink at once.
    /// </summary>
    private void AddNewDrinkCupReference(Collider other)
    {
        if (fillingObject == null)
        {
            if (other.CompareTag("Cup"))
            {
                fillingObject = other.gameObject;
                UpdateDrinkCup();
            }
        }           
    }

    private void RemoveDrinkCupReference(Collider other)
    {
        if (fillingObject)
        {
            if (other.gameObject == fillingObject)
            {
                fillingObject = null;
            }
        }
    }

    /// <summary>
    /// The argument isn't used. A call in the first second of a pour is ignored, until the delay is
    /// back at -1.
    /// </summary>
    public void StartPour(float newpourtime = 0f)
    {
        if (newPourDelay < 0f)
        {
            newPourDelay = 1f;
            isPouring = true;
            isStoppingPour = false;
        }
    }

    private void UpdateDrinkCup()
    {
        if (fillingObject)
        {
            DrinkCup tempscript = fillingObject.GetComponent<DrinkCup>();
            if (tempscript)
            {
                switch (myDrinkSelection)
                {
                    case DrinkSelection.COLA:
                        tempscript.SetDrinkColor(colaColor);
                        break;
                    case DrinkSelection.ORANGE:
                        tempscript.SetDrinkColor(orangeColor);
                        break;
                    case DrinkSelection.GRAPE:
                        tempscript.SetDrinkColor(grapeColor);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void StopPour()
    {
        newPourDelay = -1f;
        isPouring = false;
        // A stream that has already ended raises no stop callback, so it isn't waited for.
        isStoppingPour = myParticleReference && !myParticleReference.isStopped;
    }

    /// <summary>
    /// Ignored while paused, so the flavour can't change in the middle of a pause.
    /// </summary>
    public void ChangeDrink(DrinkSelection newdrink)
    {
        if (isPaused)
            return;

        myDrinkSelection = newdrink;

        if (myParticleReference)
        {
            //Change the color of the particle start color.
            ParticleSystem.MinMaxGradient tempstartcolor = new ParticleSystem.MinMaxGradient();
            tempstartcolor.mode = ParticleSystemGradientMode.Color;
            switch (myDrinkSelection)
            {
                case DrinkSelection.COLA:
                    tempstartcolor.color = colaColor;
                    break;
                case DrinkSelection.ORANGE:
                    tempstartcolor.color = orangeColor;
                    break;
                case DrinkSelection.GRAPE:
                    tempstartcolor.color = grapeColor;
                    break;
                case DrinkSelection.NONE:
                default:
                    // NONE keeps the current start colour.
                    tempstartcolor.color = myParticleMainModule.startColor.color;
                    break;
            }
            // MainModule is a handle onto the live system, so assigning here changes the
            // particles.
            myParticleMainModule.startColor = tempstartcolor;
            UpdateDrinkCup();
        }
    }

    public bool IsPouring()
    {
        return isPouring;
    }

    public DrinkSelection GetCurrentFlavor()
    {
        return myDrinkSelection;
    }

    #region - - - - - - Inteface Functions - - - - - -
    #region - - - - - - Inteface Base Functions - - - - - -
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
    /// Records what was running so UnPause resumes only that. LateUpdate returns early while
    /// paused, so fill updates stop as well.
    /// </summary>
    public void Pause()
    {
        isPaused = true;

        //Check if you have a particle.
        if (myParticleReference)
        {
            wasParticleOn = myParticleReference.isPlaying;
            //Check if particle is playing.
            if (wasParticleOn)
            {
                //Pause particle.
                myParticleReference.Pause();

                //Pause cost UI.
                if (myFillCostUI)
                {
                    myFillCostUI.PauseFilling();
                }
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

    public void UnPause()
    {
        isPaused = false;

        //Check if you have a particle.
        if (myParticleReference)
        {
            //Check if it was playing before.
            if (wasParticleOn)
            {
                //Play particle.
                myParticleReference.Play();

                //Resume cost UI.
                if (myFillCostUI)
                {
                    myFillCostUI.UnPauseFilling();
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
