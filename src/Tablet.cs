using Valve.VR.InteractionSystem;
using UnityEngine;
using UnityEngine.Video;

public class Tablet : PickupObject
{

    [SerializeField]
    private GameObject homeScreen;
    [SerializeField]
    private GameObject levelSelect;
    [SerializeField]
    private GameObject optionsMenu;
    [SerializeField]
    private GameObject creditsMenu;
    [SerializeField]
    private GameObject lockScreen;
    [SerializeField]
    private GameObject homeButton;
    [SerializeField]
    private GameObject videoScreen;
    private GameObject videoPlayer;
    [SerializeField]
    private AudioClip selectionSound;

    private Vector3 position;
    private Quaternion rotation;
    private float timer = 4;
    private bool goBack = false;
    private Collider myCollider;

    // Have the tablet drop from other hand when grabbed
    private void Awake()
    {
        base.Awake();
        // Grabbing with one hand makes the other hand release it.
        this.gameObject.GetComponent<Throwable>().attachmentFlags |= Hand.AttachmentFlags.DetachFromOtherHand;
    }

    private void Start()
    {
        homeScreen.SetActive(false);
        levelSelect.SetActive(false);
        optionsMenu.SetActive(false);
        creditsMenu.SetActive(false);
        lockScreen.SetActive(false);
        homeButton.SetActive(false);

        // Every screen is turned off, then the tablet always starts on the lock screen.
        lockScreen.SetActive(true);

        myCollider = GetComponent<Collider>();

        // The spawn pose is where the tablet returns after hitting the floor.
        position = transform.position;
        rotation = transform.rotation;

        videoPlayer = GameObject.FindGameObjectWithTag("TutorialVideoPlayer");
    }

    /// <summary>
    /// Turns off all the UI and turns on only the home screen and home button.
    /// </summary>
    public void Pause()
    {
        // Pause button will pause the game
        Operator.GetGameManager().PauseGame();

        homeScreen.SetActive(false);
        levelSelect.SetActive(false);
        optionsMenu.SetActive(false);
        creditsMenu.SetActive(false);
        lockScreen.SetActive(false);
        homeButton.SetActive(true);

        homeScreen.SetActive(true);

        AudioPool.PlayClip(Resources.Load("Audio Clips/FIN_Phone_Lock_01") as AudioClip, transform.position);

        // Turn on the right hand's pointer if just the tablet is in hand.
        if (Operator.GetLeftHand()?.currentAttachedObject == this.gameObject)
        {
            if (Operator.GetRightHand()?.currentAttachedObject == null)
            {
                Operator.GetRightHand()?.GetComponentInChildren<HandController>().TogglePointer(true);
            }
        }
        // Turn on the left hand's laser pointer if just the tablet is in hand.
        if (Operator.GetRightHand()?.currentAttachedObject == this.gameObject)
        {
            if (Operator.GetLeftHand()?.currentAttachedObject == null)
            {
                Operator.GetLeftHand()?.GetComponentInChildren<HandController>()?.TogglePointer(true);
            }
        }
    }
    /// <summary>
    /// Turns off all the UI and turns on only the lock screen.
    /// </summary>
    public void UnPause()
    {
        // Unpausing the game
        Operator.GetGameManager().UnPauseGame();

        homeScreen.SetActive(false);
        levelSelect.SetActive(false);
        optionsMenu.SetActive(false);
        creditsMenu.SetActive(false);
        lockScreen.SetActive(false);

        homeButton.SetActive(false);

        // Stop the video if the player unlocks the tablet whilst looking at tutorials
        if(!videoPlayer)
        {
            videoPlayer = GameObject.FindGameObjectWithTag("TutorialVideoPlayer");
        }

        videoPlayer.GetComponent<VideoPlayer>().Stop();

        videoScreen.SetActive(false);
        lockScreen.SetActive(true);

        // Keep lasers off when unpaused.
        Operator.GetLeftHand()?.GetComponentInChildren<HandController>()?.TogglePointer(false);
        Operator.GetRightHand()?.GetComponentInChildren<HandController>()?.TogglePointer(false);

    }

    /// <summary>
    /// Is called when tablet has been dropped, will make sure the 
    /// tablet falls to ground and then teleports to original position with some offset.
    /// Makes tablet kinematic and disables collider until offset reached.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        // Kinematic with no collider, the dropped tablet can glide home through scenery without
        // new hits.
        if (collision.gameObject.CompareTag("Floor"))
        {
            goBack = true;
            myCollider.enabled = false;
            myRigidbody.isKinematic = true;
        }
    }

    private void Update()
    {
        //sets the tablet back to it's rest position if tablet left outside the player's hand.
        if(goBack)
        {
            if (!isHeld)
            {
                //sets the tablet back to it's rest position
                transform.position = Vector3.Lerp(transform.position,
                    this.position, 1 - (timer -= Time.deltaTime) / 4);
                transform.rotation = Quaternion.Lerp(transform.rotation, this.rotation,
                    1 - timer / 4);
            }
            
            //if the tablet is at the right position it stops setting the tablet back
            if(transform.position == this.position && transform.rotation == this.rotation)
            {
                goBack = false;
                myCollider.enabled = true;
                myRigidbody.isKinematic = false;
                timer = 4;
            }

            //if the timer reaches 0 snap the tablet to its rest position
            if(timer <= 0)
            {
                transform.position = this.position;
                transform.rotation = this.rotation;
                goBack = false;
                myCollider.enabled = true;
                myRigidbody.isKinematic = false;
                timer = 4;
            }
        }
    }

    public void SelectionSound()
    {
        AudioPool.PlayClip(selectionSound, transform.position);
    }
}
