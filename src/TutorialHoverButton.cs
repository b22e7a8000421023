/*
 * Works as a dwell button: while at least one VR hand collider is inside its trigger, a timer
 * drives the Image's radial fill, and when it passes totalFillAmount the button tells the tutorial
 * bot to skip a page forward or backward. After firing it waits refillDelay seconds before filling
 * again. It holds still while its paired opponent button reports a hand, and when no hands remain
 * the fill drops to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TutorialHoverButton : MonoBehaviour
{
    [Header("OBJECT SETTINGS")]
    [SerializeField] private TutorialBotText myBotReference = null;
    [SerializeField] private TutorialHoverButton myOpponent = null;
    /// <summary>
    /// Holds each colliding GameObject once, so a hand with colliders on several objects adds
    /// several entries; the button counts as used while any remain.
    /// </summary>
    private List<GameObject> handsInMyArea = new List<GameObject>();



    [Header("UI SETTINGS")]
    [SerializeField] private TutorialButton buttonType = TutorialButton.NONE; 
    private Image myCircle = null;

    [SerializeField][Range(0.05f,10f)] private float totalFillAmount = 2.5f;
    private float currentFillAmount = 0f;

    [SerializeField] [Range(0.1f, 10f)] private float refillDelay = 1.25f; //how long ot wait between clicks
    private float currentRefillDelay = 0f;
    private bool isInRefillDelay = false;


    private void Update()
    {
        bool opponentBeingUsed = false;

        // A hand turned off or destroyed inside the trigger sends no exit, so it is dropped here.
        handsInMyArea.RemoveAll(hand => !hand || !hand.activeInHierarchy);

        if (myOpponent)
        {
            opponentBeingUsed = myOpponent.IsInteracting();
        }

        if (handsInMyArea.Count > 0)
        {
            // Holding pauses the fill without resetting it; if both buttons have hands, each sees
            // the other in use and neither fills.
            if (opponentBeingUsed)
            {
                //do nothing
            }
            else
            {


                if (isInRefillDelay)
                {
                    if (currentRefillDelay < 0f)
                    {
                        isInRefillDelay = false;
                    }
                    else
                    {
                        currentRefillDelay -= Time.deltaTime;
                    }
                }
                else
                {
                    currentFillAmount += Time.deltaTime;
                    // Example: with totalFillAmount 2.5 at 60 frames a second the action fires
                    // after about 150 frames, and with refillDelay 1.25 a hand held in place skips
                    // a page about every 3.75 seconds.
                    if (currentFillAmount > totalFillAmount)
                    {
                        isInRefillDelay = true;
                        currentRefillDelay = refillDelay;
                        currentFillAmount = 0f;

                        //do the button action

                        if (myBotReference)
                        {
                            // Types other than PREVIOUS and NEXT still fire and reset the fill but
                            // call nothing.
                            switch (buttonType)
                            {
                                case TutorialButton.PREVIOUS:
                                    myBotReference.SkipTextPageBackward();
                                    break;
                                case TutorialButton.NEXT:
                                    myBotReference.SkipTextPageForward();
                                    break;
                            }
                        }

                    }

                    //update ui
                    if (myCircle)
                    {
                        myCircle.fillAmount = currentFillAmount/totalFillAmount;
                    }
                }
            }
        }
        else
        {
            // Leaving resets the fill but not a running refill wait, which resumes on the next
            // hover.
            currentFillAmount = 0f;
            if (myCircle)
            {
                myCircle.fillAmount = currentFillAmount;
            }
        }
    }


    private void OnTriggerStay(Collider other)
    {

        // A collider counts if a VRHandActivator is on its object, a child or a parent;
        // OnTriggerExit uses the same test to remove it.
        if (other.gameObject.GetComponentInChildren<VRHandActivator>())
        {
            if (!handsInMyArea.Contains(other.gameObject))
            {
                handsInMyArea.Add(other.gameObject);
            }
        }
        else if (other.gameObject.GetComponentInParent<VRHandActivator>())
        {
            if (!handsInMyArea.Contains(other.gameObject))
            {
                handsInMyArea.Add(other.gameObject);
            }
        }

    }

    private void OnTriggerExit(Collider other)
    {
        
        if (other.gameObject.GetComponentInChildren<VRHandActivator>())
        {
            if (handsInMyArea.Contains(other.gameObject))
            {
                handsInMyArea.Remove(other.gameObject);
            }
        }
        else if (other.gameObject.GetComponentInParent<VRHandActivator>())
        {
            if (handsInMyArea.Contains(other.gameObject))
            {
                handsInMyArea.Remove(other.gameObject);
            }
        }
    }

    public bool IsInteracting()
    {
        return (handsInMyArea.Count > 0);
    }

    private void OnEnable()
    {
        if (handsInMyArea == null)
        {
            handsInMyArea = new List<GameObject>();
        }

        currentFillAmount = 0f;
        currentRefillDelay = 0f;

        // The Image is looked up on this same object at each enable; without one the button still
        // fires but shows no fill.
        myCircle = GetComponent<Image>();
        if (myCircle)
        {
            myCircle.fillAmount = 0f;
        }
    }
    private void OnDisable()
    {
        if(handsInMyArea != null)
        {
            handsInMyArea.Clear();
        }

        if(myCircle)
        {
            myCircle.fillAmount = 0f;
        }
    }
}
