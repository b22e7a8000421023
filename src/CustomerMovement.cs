using UnityEngine;
using UnityEngine.Audio;

//<summary>
//Processes to generate a movement script that moves customer to a certain position...UPDATE - changing it to be a universal movement controller that can move any object to a certain destination in a certain amount of time
//</summary>
public class CustomerMovement : MonoBehaviour, IPauseableObject
{
    // ========================================
    // CUSTOMER SETTINGS
    // ========================================
    [Header("CUSTOMER SETTINGS")]
    // ------------- CUSTOMER QUEUE SCRIPT --------------
    // Refernce To The Queue Script
    [SerializeField] 
    private CustomerActiveQueue myQueueReference = null;

    // ------------- CUSTOMER ORDER SETTINGS --------------
    [SerializeField]
    private CustomerOrder myOrderReference = null;

    // ------------- CUSTOMER PICKUP SETTINGS --------------
    [SerializeField] 
    private CustomerPickup myPickupReference = null;

    // ===================================
    // AUDIO SETTINGS
    // ===================================
    [Header("AUDIO SETTINGS")]
    // ------------- AUDIO CHANNEL OUTPUTS AUDIOSOURCE COMPONENTS --------------
    [SerializeField]
    private AudioSource myAudioReference = null;
    /// <summary>
    /// Set only through SetAudioMixerChannel; until then the waiting audio after reaching the
    /// counter is not played.
    /// </summary>
    private AudioMixerGroup myCurrentAudioChannel = null;

    // ------------- AUDIO CLIP FOR FOOD SERVED --------------
    [SerializeField]
    private AudioClip maleWaitingSound = null;
    [SerializeField]
    private AudioClip femaleWaitingSound = null;
    /// <summary>
    /// Both are randomised in Awake and overwritten by SetVoice, so whichever runs last wins.
    /// </summary>
    private bool isMale = false;
    private float voicePitch = 0.0f;

    // ------------- MOVING PROCESS VARIABLES --------------
    private bool isMoving = false;
    private Vector3 startPosition = Vector3.zero;
    private Vector3 endPosition = Vector3.zero;
    private float currentMoveDuration = 0.0f;
    private float totalMoveTimeFrame = 0.0f;
    private bool isFinishedMoving = false;
    private bool isMovingToServiceCounter = false;
    private Side mySide = Side.NONE;
    private bool isPaused = false;
    private bool wasAudioOn = false;

    // =============================
    // MONOBEHAVIOUR FUNCTIONS
    // =============================
    private void Awake()
    {
        // ---------- Determining Customer Gender and Voice -------------
        // Determining Customer Gender
        isMale = (Random.Range(0, 101) > 70 ? true : false);

        // Randomizing Character Voice Within The Range Of The Gender
        voicePitch = (isMale == true ? Random.Range(0.85f, 1.05f) : Random.Range(0.9f, 1.20f));

        // ---------- Resetting Values To Default Start -------------
        // Default Transformation Values
        isMoving = false;
        startPosition = Vector3.zero;
        endPosition = Vector3.zero;

        // =====================================
        // Adding Event Triggers
        // =====================================
        ActivateEventListeners();

        // Resetting Pause Bool
        isPaused = false;
    }

    private void OnEnable()
    {
        // =====================================
        // Adding Event Triggers
        // =====================================
        ActivateEventListeners();
    }

    private void OnDisable()
    {
        // =====================================
        // Removing Event Triggers
        // =====================================
        DeactivateEventListeners();
    }

    private void Update()
    {
        // ------------------- PAUSE ONLY ---------------------
        if (isPaused)
        {
            return;
        }

        // ------------------- MOVEMENT HANDLER ---------------------
        if (isMoving)
        {
            // =====================================
            // Decremental Growth Based On Time
            // =====================================
            // Time Decrement
            currentMoveDuration -= Time.deltaTime;

            // Moving To New Position
            float tempratio = Mathf.Clamp(currentMoveDuration / totalMoveTimeFrame, 0, 1);
            // The ratio runs from 1 down to 0, so the lerp goes from start to end. With a 10 s
            // move, 4 s left gives 0.4, which is 60% of the way.
            transform.position = Vector3.Lerp(endPosition, startPosition, tempratio);

            // Processing Rotation To Look At End Position
            transform.LookAt(endPosition);

            // Timer Reset Back To Zero
            if (currentMoveDuration < 0.0f)
            {
                // Resetting Time Values
                isMoving = false;
                currentMoveDuration = 0.0f;
                totalMoveTimeFrame = 0.0f;

                // Positioning Cleanup
                transform.position = endPosition;
                // Faces the customer backward (toward -z) from where they stand; the
                // service-counter branch below overwrites this rotation.
                transform.LookAt(transform.position + Vector3.back);
                isFinishedMoving = true;
                // Fired before the counter logic, so listeners see the stop before ordering is
                // enabled.
                StopEvent?.Invoke();

                if (isMovingToServiceCounter)
                {
                    // Rotating To Correct Position In Case There's a Rotation
                    transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

                    // Resetting Order Variables
                    if (myOrderReference)
                    {
                        // The tray is spawned only when an order reference exists, keeping tray
                        // and order in step.
                        myOrderReference.EnableOrdering();

                        // Adding A Tray To The Service Counter After Movement So It Appears Empty
                        ServiceCounter tempcounter = Operator.GetCurrentSceneServiceCounter();
                        if (tempcounter)
                        {
                            tempcounter.SpawnNewTray(mySide);
                        }
                    }

                    // Game Object Has Finished Moving To ServiceCounter, Play Waiting Audio
                    if (myAudioReference)
                    {
                        if (myCurrentAudioChannel)
                        {
                            // The mixer group is assigned again before playing, in case it was
                            // changed on the source since SetAudioMixerChannel.
                            myAudioReference.outputAudioMixerGroup = myCurrentAudioChannel;
                            myAudioReference.Play();
                        }
                    }
                }
            }
        }
    }

    private void OnDestroy()
    {
        // ------------- REMOVING CUATSOMER FROM SERVICE COUNTER REFERENCE --------------
        if (myQueueReference)
        {
            // Lets the queue drop this customer from its service-counter tracking, so no reference
            // to a destroyed object is left behind.
            myQueueReference.RemoveCustomerFromServiceCounter(gameObject);
        }

        // DEACTIVATING LISTENERS...Don't Need To Be Deleted When Game Is Being Closed
        DeactivateEventListeners();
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
            // Removing before adding stops duplicate handlers, since Awake and OnEnable both call
            // this.
            tempscript.PauseGameHandler -= Pause;
            tempscript.UnPauseGameHandler -= UnPause;
            tempscript.PauseGameHandler += Pause;
            tempscript.UnPauseGameHandler += UnPause;
        }
    }

    // Removing Listeners From GameManager
    public void DeactivateEventListeners(GameManager tempscript = null)
    {
        // The parameter is always replaced by the current game manager, so any passed value is
        // ignored.
        tempscript = Operator.GetGameManager();
        if (tempscript)
        {
            tempscript.PauseGameHandler -= Pause;
            tempscript.UnPauseGameHandler -= UnPause;
        }
    }

    // ===========================
    // PAUSE FUNCTIONS
    // ===========================
    public void Pause()
    {
        // Processing IPauseable Features 
        isPaused = true;

        // Added Processing To Pause Audio Components
        if (myAudioReference)
        {
            // Determining If It Was On Before Pausing
            wasAudioOn = myAudioReference.isPlaying;

            // Pausing Music If It Was On
            if (wasAudioOn == true)
            {
                // wasAudioOn remembers whether the voice was playing so UnPause resumes only audio
                // this pause stopped.
                myAudioReference.Pause();
            }
        }
    }

    public void UnPause()
    {
        // Processing IPauseable Features 
        isPaused = false;

        // Added Processing To Pause Audio Components
        if (myAudioReference)
        {
            // Continue Music If It Was On Before Pausing
            if (wasAudioOn == true)
            {
                myAudioReference.UnPause();
            }
        }
    }

    // ==================================
    // SETTERS FOR SCRIPT REFERENCES
    // ==================================
    // Setting The Active Queue Of This Object
    public void SetQueueReference(CustomerActiveQueue newreference)
    {
        myQueueReference = newreference;
    }

    // Setting The AudioMixer Channel Of This Object
    public void SetAudioMixerChannel(AudioMixerGroup newchannel)
    {
        myCurrentAudioChannel = newchannel;

        // Setting Current Channel
        if (myAudioReference)
        {
            myAudioReference.outputAudioMixerGroup = newchannel;
        }
    }

    // Setting Up Timer Process To Move Object To Certain Position
    public void TranslateToPosition(Vector3 newposition, bool isgoingtoservicecounter, Side newside, float newmovetimeframe = 10f)
    {
        // Updating Moving Variables
        isMoving = true;
        // Remaining and total time start equal, so the first ratio is 1 and the move begins at the
        // current position.
        totalMoveTimeFrame = newmovetimeframe;
        currentMoveDuration = newmovetimeframe;
        // Starts from the current position, so calling again mid-move restarts from wherever the
        // customer now is.
        startPosition = transform.position;
        endPosition = newposition;
        isFinishedMoving = false;
        isMovingToServiceCounter = isgoingtoservicecounter;
        mySide = newside;

        // Calling Moving Event
        MovingEvent?.Invoke();
    }

    // ==================================
    // GETTERS FOR SCRIPT REFERNECES
    // ==================================
    // IsMoving To Position
    public bool IsMovingToPosition()
    {
        return isMoving;
    }

    // Return Bool If Object Is Done Moving
    public bool DidFinishMovement()
    {
        // Reading it clears the flag, so each finished move is reported true only once.
        if (isFinishedMoving == true)
        {
            isFinishedMoving = false;
            return true;
        }

        return false;
    }

    // Play Ordering Line
    public void PlayWaitSound()
    {
        // Grabbing AudioSource...Playing The Audio If We Have A Reference On This GameObject
        if (myAudioReference)
        {
            // Both clips must be assigned; if either is missing, no line plays even for the gender
            // whose clip exists.
            if (maleWaitingSound && femaleWaitingSound)
            {
                // Resetting Audio To Start
                myAudioReference.Stop();

                // Adding Ordering Sound To Customer
                myAudioReference.clip = isMale == true ? maleWaitingSound : femaleWaitingSound;

                // Setting Voice Pitch
                myAudioReference.pitch = voicePitch;

                // Playing The Line
                myAudioReference.Play();
            }
        }
    }

    // ====================================
    // UTLITY FUNCTIONS
    // ====================================
    public void TransferToDeparting()
    {
        if (myQueueReference)
        {
            myQueueReference.TransferToDeparting(this.gameObject);
        }
    }

    /// <summary>
    /// Sets gender and pitch range by model; unknown models get a male voice at normal pitch 1.0.
    /// </summary>
    public void SetVoice(CharacterModel newmodel)
    {
        switch (newmodel)
        {
            case CharacterModel.GUY:
                isMale = true;
                voicePitch = Random.Range(0.85f, 1.05f);
                break;
            case CharacterModel.WERID_GUY:
                isMale = true;
                voicePitch = Random.Range(1.15f, 1.45f);
                break;
            case CharacterModel.GIRL:
                isMale = false;
                voicePitch = Random.Range(0.9f, 1.3f);
                break;
            case CharacterModel.CAT:
                isMale = false;
                voicePitch = Random.Range(1.15f, 1.7f);
                break;
            default:
                isMale = true;
                voicePitch = 1.0f;
                break;
        }
    }

    // ====================================
    // EVENTS
    // ====================================
    public delegate void _IdleEvent();
    /// <summary>
    /// Both events share the no-argument delegate; StopEvent fires at the end of a move,
    /// MovingEvent when one starts.
    /// </summary>
    public event _IdleEvent StopEvent;
    public event _IdleEvent MovingEvent;
}
