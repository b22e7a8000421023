/*
 * Chooses which of eight hand models is visible for one VR hand, based on which hand the parent
 * VRHandActivator reports and which side wears the watch. Start turns on the open model for that
 * hand and gives myTip to the parent Hand as its hover sphere. TogglePointer switches the hand
 * between its open and pointing models and records isPointing. SwapHands reads isPointing and the
 * previous handedness to move the watch to the other side, and only then stores the new
 * handedness. Each component switches only the four models of its own hand, chosen by myHand.
 */
using System.Collections.Generic; //#used
using UnityEngine;
using UnityEngine.SceneManagement; //#usedtempinactive
using Valve.VR.InteractionSystem; 

public class HandController : MonoBehaviour
{
    // -- VARIABLES -- //

    //check to see which hand it is
    private HandIDs myHand = HandIDs.NONE;

    //simple state saving things
    /// <summary>
    /// isRightHanded decides which side wears the watch: right when true, left when false. It
    /// starts false, so the left hand gets the watch at start.
    /// </summary>
    private bool isRightHanded = false;
    /// <summary>
    /// Set by TogglePointer after the models are switched; SwapHands reads it to decide whether the
    /// point pair or the open pair moves between watch and bare.
    /// </summary>
    private bool isPointing = false;

    //reference to the hand transform
    [SerializeField] private Transform myTip = null;

    //left hand
    [Header("LEFT HAND SETTINGS")]
    [SerializeField] private GameObject leftHandWatchOpen = null;
    /// <summary>
    /// Any model field may be left empty: every use checks for null, so a missing model is skipped
    /// and the others still switch.
    /// </summary>
    [SerializeField] private GameObject leftHandWatchPoint = null;
    [SerializeField] private GameObject leftHandBareOpen = null;
    [SerializeField] private GameObject leftHandBarePoint = null;

    //right hand
    [Header("RIGHT HAND SETTINGS")]
    [SerializeField] private GameObject rightHandWatchOpen = null;
    [SerializeField] private GameObject rightHandWatchPoint = null;
    [SerializeField] private GameObject rightHandBareOpen = null;
    [SerializeField] private GameObject rightHandBarePoint = null;


    // -- FUNCTIONS -- // 

    //setup hand
    private void Start()
    {
        //look up the VRHandActivator so objects get turned on correctly
        VRHandActivator activator = GetComponentInParent<VRHandActivator>();
        if (activator) //input comes from VRHandActivator
        {
            // This is the only place myHand is read from the activator, so the hand side is fixed
            // from Start on.
            myHand = activator.GetMyHand();
            switch (myHand)
            {
                case HandIDs.RIGHT_HAND:
                    {
                        // Handedness is read as it stands when Start runs; with the initial false,
                        // the right hand shows its bare open model. Only one model is turned on
                        // here, and the others keep whatever active state they have in the scene.
                        if (isRightHanded)
                        {
                            if (rightHandWatchOpen)
                            {
                                rightHandWatchOpen.SetActive(true);
                            }
                        }
                        else
                        {
                            if (rightHandBareOpen)
                            {
                                rightHandBareOpen.SetActive(true);
                            }
                        }
                    }
                    break;
                case HandIDs.LEFT_HAND:
                    {
                        if (!isRightHanded)
                        {
                            if (leftHandWatchOpen)
                            {
                                leftHandWatchOpen.SetActive(true);
                            }
                        }
                        else
                        {
                            if (leftHandBareOpen)
                            {
                                leftHandBareOpen.SetActive(true);
                            }
                        }
                    }
                    break;
            }
        }

        //update the hover tip
        Hand hand = GetComponentInParent<Hand>();
        if (hand)
        {
            if (myTip)
            {
                // The SteamVR Hand places its hover sphere at this transform, so hover checks
                // follow myTip.
                hand.hoverSphereTransform = myTip;
            }
        }
    }

    //used to turn pointer on and off
    public void TogglePointer(bool turnon)
    {
        // A myHand of NONE matches no case, so only isPointing changes.
        switch (myHand)
        {
            case HandIDs.RIGHT_HAND:
                {
                    if (turnon)
                    {
                        PointRightHand();
                    }
                    else
                    {
                        OpenRightHand();
                    }
                }
                break;
            case HandIDs.LEFT_HAND:
                {
                    if (turnon)
                    {
                        PointLeftHand();
                    }
                    else
                    {
                        OpenLeftHand();
                    }
                }
                break;
        }
        // Stored after the switch so that later SwapHands calls know which pair is showing.
        isPointing = turnon;
    }

    //new open hand function to replace old one
    //turns on any shut, off on any point
    private void OpenRightHand()
    {
        // Only the pair on the current watch side changes; with isRightHanded true, watch open
        // goes on and watch point goes off, while the bare pair is left as it is.
        if (isRightHanded) //right hand watch
        {
            if (rightHandWatchOpen)
            {
                rightHandWatchOpen.SetActive(true);
            }
            if (rightHandWatchPoint)
            {
                rightHandWatchPoint.SetActive(false);
            }
        }
        else //right hand bare
        {
            if (rightHandBareOpen)
            {
                rightHandBareOpen.SetActive(true);
            }
            if (rightHandBarePoint)
            {
                rightHandBarePoint.SetActive(false);
            }
        }
    }

    //point using the right hand
    //turns off open on purpose
    private void PointRightHand()
    {
        // Mirror of OpenRightHand: the point model of the current side goes on and its open model
        // goes off.
        if (isRightHanded)
        {
            if (rightHandWatchPoint)
            {
                rightHandWatchPoint.SetActive(true);
            }
            if (rightHandWatchOpen)
            {
                rightHandWatchOpen.SetActive(false);
            }
        }
        else
        {
            if (rightHandBarePoint)
            {
                rightHandBarePoint.SetActive(true);
            }
            if (rightHandBareOpen)
            {
                rightHandBareOpen.SetActive(false);
            }
        }
    }

    //open left hand
    private void OpenLeftHand()
    {
        // For the left hand the sense is reversed: isRightHanded true means this hand is bare.
        if (isRightHanded) //left hand bare
        {
            if (leftHandBareOpen)
            {
                leftHandBareOpen.SetActive(true);
            }
            if (leftHandBarePoint)
            {
                leftHandBarePoint.SetActive(false);
            }
        }
        else //left hand watch
        {
            if (leftHandWatchOpen)
            {
                leftHandWatchOpen.SetActive(true);
            }
            if (leftHandWatchPoint)
            {
                leftHandWatchPoint.SetActive(false);
            }
        }
    }

    //point left hand
    private void PointLeftHand()
    {
        // Same reversed sense as OpenLeftHand, with point on and open off.
        if (isRightHanded)
        {
            if (leftHandBarePoint)
            {
                leftHandBarePoint.SetActive(true);
            }
            if (leftHandBareOpen)
            {
                leftHandBareOpen.SetActive(false);
            }
        }
        else
        {
            if (leftHandWatchPoint)
            {
                leftHandWatchPoint.SetActive(true);
            }
            if (leftHandWatchOpen)
            {
                leftHandWatchOpen.SetActive(false);
            }
        }
    }

    //used to toggle between hands
    public void SwapHands(bool isrighthanded)
    {
        // The current handedness again changes nothing.
        if (isrighthanded == isRightHanded)
        {
            // Every branch below switches to the side opposite the old value, so without this
            // return a repeated call with the same value would move the watch away from the
            // requested hand.
            return;
        }

        // Only the pair matching isPointing moves between watch and bare; the pair that is not
        // showing is left unchanged.
        switch (myHand)
        {
            case HandIDs.RIGHT_HAND:
                {
                    if (isPointing)
                    {
                        // An old value of true means the right hand wore the watch, so it now
                        // turns bare; false means it gains the watch.
                        if (isRightHanded)
                        {
                            if (rightHandBarePoint)
                            {
                                rightHandBarePoint.SetActive(true);
                            }
                            if (rightHandWatchPoint)
                            {
                                rightHandWatchPoint.SetActive(false);
                            }
                        }
                        else
                        {
                            if (rightHandWatchPoint)
                            {
                                rightHandWatchPoint.SetActive(true);
                            }
                            if (rightHandBarePoint)
                            {
                                rightHandBarePoint.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // Same swap for the open pair: for example, going from right-handed to
                        // left-handed turns the bare open model on and the watch open model off.
                        if (isRightHanded)
                        {
                            if (rightHandBareOpen)
                            {
                                rightHandBareOpen.SetActive(true);
                            }
                            if (rightHandWatchOpen)
                            {
                                rightHandWatchOpen.SetActive(false);
                            }
                        }
                        else
                        {
                            if (rightHandBareOpen)
                            {
                                rightHandBareOpen.SetActive(false);
                            }
                            if (rightHandWatchOpen)
                            {
                                rightHandWatchOpen.SetActive(true);
                            }
                        }
                    }
                }
                break;
            case HandIDs.LEFT_HAND:
                {
                    if (isPointing)
                    {
                        // For the left hand, an old true means it was bare, so it now gets the
                        // watch point model.
                        if (isRightHanded)
                        {
                            if (leftHandWatchPoint)
                            {
                                leftHandWatchPoint.SetActive(true);
                            }
                            if (leftHandBarePoint)
                            {
                                leftHandBarePoint.SetActive(false);
                            }
                        }
                        else
                        {
                            if (leftHandBarePoint)
                            {
                                leftHandBarePoint.SetActive(true);
                            }
                            if (leftHandWatchPoint)
                            {
                                leftHandWatchPoint.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // Open pair of the left hand: an old true moves it from bare open to watch
                        // open, and an old false moves it the other way.
                        if (isRightHanded)
                        {
                            if (leftHandWatchOpen)
                            {
                                leftHandWatchOpen.SetActive(true);
                            }
                            if (leftHandBareOpen)
                            {
                                leftHandBareOpen.SetActive(false);
                            }
                        }
                        else
                        {
                            if (leftHandBareOpen)
                            {
                                leftHandBareOpen.SetActive(true);
                            }
                            if (leftHandWatchOpen)
                            {
                                leftHandWatchOpen.SetActive(false);
                            }
                        }
                    }
                }
                break;
        }
        // Stored last because every branch above reads the previous value.
        isRightHanded = isrighthanded;
    }


    // -- END OF CLASS -- //
}
