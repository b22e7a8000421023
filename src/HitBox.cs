using UnityEngine;

/// <summary>
/// Accepts a hit only after a 3 second cooldown, then disables itself until the next hit re-enables
/// it.
/// </summary>
public class HitBox : MonoBehaviour
{
    //flag for hit animation
    private bool isHittingActive = false;

    //counter for hit animation time
    private float disableHitTimer = 3.0f;

    //reference
    private Animator myDirector = null;

    //reference for audio
    private AudioSource myAudio = null;


    //initialize variables
    void Start()
    {
        isHittingActive = false;
        disableHitTimer = 3.0f;
        //make sure we have an animator connected
        myDirector = GetComponent<Animator>();

        //make sure we have an audio connected
        myAudio = GetComponent<AudioSource>();
    }

    //check to see if time is up to allow more hits
    void Update()
    {
        // Once armed, the script disables its own Update. Collision messages still reach disabled
        // scripts, so hits keep arriving.
        if (isHittingActive)
        {
            //make sure it can't hit again
            this.enabled = false;
        }
        else
        {
            //wait for animation to end to turn on hit box script
            if (disableHitTimer < 0.0f)
            {
                disableHitTimer = 3.0f;
                isHittingActive = true;
            }
            else
            {
                disableHitTimer -= Time.deltaTime;
            }
        }
    }

    //check to see if we've hit the box
    private void OnCollisionEnter(Collision collision)
    {
        if (isHittingActive)
        {
            //check to see if we've hit anything but a wall
            if (collision.gameObject.name.Contains("Wall")) { return; }

            //activate the animation
            if (myDirector)
            {
                // Disarming and the timer reset happen only when an Animator exists. Without one,
                // every collision plays the sound.
                myDirector.SetTrigger("Hit");
                disableHitTimer = 3.0f;
                isHittingActive = false;
            }

            //activate script
            this.enabled = true;

            //activate sound
            if (myAudio)
            {
                if (myAudio.clip)
                {
                    // Stop before Play restarts the clip from the beginning on a quick repeat hit.
                    myAudio.Stop();
                    myAudio.Play();
                }
            }
        }
    }
}
