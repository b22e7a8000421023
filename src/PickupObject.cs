/*
 * Base for objects a SteamVR hand can grab and throw. Awake configures the required components and
 * hooks the hover events. Attach and detach set isHeld, which subclasses and ItemSpawn read. Hover
 * begin and end drive a short haptic pulse per hand, which repeats only after that hand's hover
 * ends.
 */
using UnityEngine;
using Valve.VR;
using Valve.VR.InteractionSystem;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(VelocityEstimator))]
[RequireComponent(typeof(Interactable))]
[RequireComponent(typeof(Throwable))]
[RequireComponent(typeof(InteractableHoverEvents))]
public class PickupObject : MonoBehaviour
{
    [HideInInspector] public bool isHeld = false;

    protected Rigidbody myRigidbody;

    bool isLeftHandOn = false;
    bool isRightHandOn = false;

    protected virtual void Awake()
    {
        if (myRigidbody==false)
        {
            myRigidbody = this.GetComponent<Rigidbody>();
        }

        // Throw velocity and angular velocity are averaged over 8 frames.
        this.gameObject.GetComponent<VelocityEstimator>().velocityAverageFrames = 8;
        this.gameObject.GetComponent<VelocityEstimator>().angularVelocityAverageFrames = 8;
        // Assigning 0 first drops any flags set in the Inspector, leaving just TurnOffGravity and
        // VelocityMovement.
        this.gameObject.GetComponent<Throwable>().attachmentFlags = 0;
        this.gameObject.GetComponent<Throwable>().attachmentFlags |= Hand.AttachmentFlags.TurnOffGravity;
        this.gameObject.GetComponent<Throwable>().attachmentFlags |= Hand.AttachmentFlags.VelocityMovement;
        this.gameObject.GetComponent<InteractableHoverEvents>().onHandHoverBegin.AddListener(() => ToggleHapticAwareness() );
        this.gameObject.GetComponent<InteractableHoverEvents>().onHandHoverEnd.AddListener(() => UnToggleHapticAwareness() );
        this.gameObject.GetComponent<InteractableHoverEvents>().onAttachedToHand.AddListener(() => UpdatePickupState(true));
        this.gameObject.GetComponent<InteractableHoverEvents>().onDetachedFromHand.AddListener(() => UpdatePickupState(false));

        // Detaching also clears the flag of any hand still hovering this object when it lets go.
        this.gameObject.GetComponent<InteractableHoverEvents>().onDetachedFromHand.AddListener(() => UnToggleHapticAwareness());
    }

    /// <summary>
    /// This is called from the attach and detach listeners.
    /// </summary>
    public void UpdatePickupState(bool newState)
    {
        isHeld = newState;
    }

    public void ToggleHapticAwareness()
    {
        // Each hand pulses once per hover; the flag blocks repeats until that hand's hover ends.
        if (!isLeftHandOn)
        {
            Hand leftHand = Operator.GetLeftHand();

            if (leftHand)
            {
                if (leftHand.hoveringInteractable != null)
                {
                    if (leftHand.hoveringInteractable.gameObject == this.gameObject)
                    {
                        // This is a 0.1 s pulse at 100 Hz and amplitude 0.2, starting now. The
                        // return keeps one call from pulsing both hands.
                        leftHand.hapticAction.Execute(0, 0.1f, 100, 0.2f, SteamVR_Input_Sources.LeftHand);
                        isLeftHandOn = true;
                        return;
                    }
                }
            }
        }

        if (!isRightHandOn)
        {
            Hand rightHand = Operator.GetRightHand();

            if (rightHand)
            {
                if (rightHand.hoveringInteractable != null)
                {
                    if (rightHand.hoveringInteractable.gameObject == this.gameObject)
                    {
                        rightHand.hapticAction.Execute(0, 0.1f, 100, 0.2f, SteamVR_Input_Sources.RightHand);
                        isRightHandOn = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The hover end arrives while the hand still names this object, so the hand hovering it is the
    /// one whose flag clears.
    /// </summary>
    public void UnToggleHapticAwareness()
    {
        Hand hand = Operator.GetLeftHand();

        if (hand)
        {
            if (hand.hoveringInteractable != null)
            {
                if (hand.hoveringInteractable.gameObject == this.gameObject)
                {
                    isLeftHandOn = false;
                }
            }
        }

        hand = Operator.GetRightHand();

        if (hand)
        {
            if (hand.hoveringInteractable != null)
            {
                if (hand.hoveringInteractable.gameObject == this.gameObject)
                {
                    isRightHandOn = false;
                }
            }
        }
    }
}
