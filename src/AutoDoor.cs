/*
 * Slides a pair of door panels between a closed and an open local offset while an object tagged
 * Customer is in this object's trigger. The trigger callbacks only set isOpening; Update moves
 * currentOpenRatio toward 1 or 0 at the set speeds, and MoveDoors turns that ratio into panel
 * positions. In the editor, LateUpdate replaces isOpening with testOpen every frame.
 */
using UnityEngine;

/// <summary>
/// Standard off the shelf door that will open and close
/// </summary>
public class AutoDoor : MonoBehaviour
{
    [SerializeField] private bool testOpen = false;

    [Header("DOOR SETTINGS")]
    [SerializeField][Range(0.5f, 10f)] private float doorOpenSpeed = 1.0f;
    [SerializeField][Range(0.5f, 10f)] private float doorCloseSpeed = 1.0f;

    [SerializeField] private Vector3 closePosition = Vector3.zero;
    [SerializeField] private Vector3 openPositon = Vector3.zero;

    [SerializeField] private GameObject leftDoor = null;
    [SerializeField] private GameObject rightDoor = null;

    private bool isOpening = false;
    /// <summary>
    /// Fraction of the way from closePosition to openPositon; one step can carry it slightly past 0
    /// or 1, which Vector3.Lerp clamps.
    /// </summary>
    private float currentOpenRatio = 0f;

    private AudioSource myAudio = null;

    void Start()
    {
        isOpening = false;
        currentOpenRatio = 0f;

        // Puts the panels at the closed position at once, since Update moves them only while
        // opening or while the ratio is above 0.
        MoveDoors();
        
        myAudio = GetComponent<AudioSource>();
    }
    
    void Update()
    {
        if(isOpening)
        {
            if(currentOpenRatio < 1f)
            {
                // At speed 1 a full opening takes about one second; at speed 2, about half a
                // second.
                currentOpenRatio += Time.deltaTime * doorOpenSpeed;
                MoveDoors();
            }
        }
        else
        {
            if (currentOpenRatio > 0f)
            {
                currentOpenRatio -= Time.deltaTime * doorCloseSpeed;
                MoveDoors();
            }
        }
    }

    private void LateUpdate()
    {
        if(Application.isEditor)
        {
            isOpening = testOpen;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isOpening)
        {
            //do nothing
        }
        else
        {
            if (other.CompareTag("Customer"))
            {
                isOpening = true;

                if (myAudio)
                {
                    // Stopping first restarts the clip from the beginning for each new opening.
                    myAudio.Stop();
                    myAudio.Play();
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (isOpening)
        {
            //do nothing
        }
        else
        {
            if (other.CompareTag("Customer"))
            {
                isOpening = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(isOpening)
        {
            if (other.CompareTag("Customer"))
            {
                // If another customer is still inside, OnTriggerStay sets isOpening again on its
                // next call.
                isOpening = false;
            }
        }
    }

    private void MoveDoors()
    {
        Vector3 newPos = Vector3.Lerp(closePosition, openPositon, currentOpenRatio);

        if (leftDoor)
        {
            // The left panel gets the negated x offset, mirroring the right panel across local x =
            // 0.
            leftDoor.transform.localPosition = new Vector3(newPos.x * -1f,newPos.y,newPos.z);
        }

        if (rightDoor)
        {
            rightDoor.transform.localPosition = newPos;
        }
    }
}
