// Stand-in for SteamVR's interaction system (a device plug-in), not SteamVR itself: the player's Hand, whose hovering and held objects the host or a test plays.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valve.VR.InteractionSystem
{
    public class Hand : MonoBehaviour
    {
        [Flags]
        public enum AttachmentFlags
        {
            DetachFromOtherHand = 1 << 0,
            VelocityMovement = 1 << 1,
            TurnOnKinematic = 1 << 2,
            TurnOffGravity = 1 << 3,
        }

        public struct AttachedObject
        {
            public GameObject attachedObject;
            public Interactable interactable;
            public Rigidbody attachedRigidbody;
            public bool attachedRigidbodyWasKinematic;
            public bool attachedRigidbodyUsedGravity;
        }

        public SteamVR_Input_Sources handType;
        public Transform hoverSphereTransform;
        public SteamVR_Action_Vibration hapticAction = new SteamVR_Action_Vibration();

        private Interactable hovering;
        [NonSerialized] private List<AttachedObject> attached;

        public Interactable hoveringInteractable
        {
            get { return hovering; }
        }

        /// <summary>Held objects, oldest first; destroyed ones drop out.</summary>
        public List<AttachedObject> AttachedObjects
        {
            get
            {
                if (attached == null)
                {
                    attached = new List<AttachedObject>();
                }
                attached.RemoveAll(a => a.attachedObject == null);
                return attached;
            }
        }

        /// <summary>The object attached last, or null when the hand is empty.</summary>
        public GameObject currentAttachedObject
        {
            get
            {
                List<AttachedObject> list = AttachedObjects;
                return list.Count > 0 ? list[list.Count - 1].attachedObject : null;
            }
        }

        public void TriggerHapticPulse(ushort microSecondsDuration)
        {
            float seconds = microSecondsDuration / 1000000f;
            hapticAction.Execute(0f, seconds, 1f / seconds, 1f, handType);
        }

        // ---- stand-in only: the host or a test plays the player's hand ----

        /// <summary>
        /// Moves the hover to this interactable (null ends hovering). OnHandHoverEnd(Hand) goes to the old
        /// object while hoveringInteractable still names it, then OnHandHoverBegin(Hand) to the new one.
        /// A disabled or inactive interactable cannot be hovered: returns false and changes nothing.
        /// </summary>
        public bool HoverOn(Interactable interactable)
        {
            if (interactable != null && !interactable.isActiveAndEnabled)
            {
                return false;
            }
            if (hovering == interactable)
            {
                return true;
            }
            Interactable old = hovering;
            if (old != null)
            {
                old.gameObject.SendMessage("OnHandHoverEnd", this, SendMessageOptions.DontRequireReceiver);
                if (old.hoveringHand == this)
                {
                    old.hoveringHand = null;
                }
            }
            hovering = interactable;
            if (interactable != null)
            {
                interactable.hoveringHand = this;
                interactable.gameObject.SendMessage("OnHandHoverBegin", this, SendMessageOptions.DontRequireReceiver);
            }
            return true;
        }

        /// <summary>
        /// Attaches the object as Throwable does on a grab, with the Throwable's attachmentFlags (none
        /// without one): DetachFromOtherHand makes another hand holding it let go first, TurnOnKinematic and
        /// TurnOffGravity change the Rigidbody until release. Sets Interactable.attachedToHand and sends
        /// OnAttachedToHand(Hand) to the object. Returns false for null, an object this hand already holds,
        /// or one whose Interactable is disabled.
        /// </summary>
        public bool Grab(GameObject obj)
        {
            if (obj == null || IsHolding(obj))
            {
                return false;
            }
            Interactable interactable = obj.GetComponent<Interactable>();
            if (interactable != null && !interactable.isActiveAndEnabled)
            {
                return false;
            }
            Throwable throwable = obj.GetComponent<Throwable>();
            AttachmentFlags flags = throwable != null ? throwable.attachmentFlags : 0;
            if ((flags & AttachmentFlags.DetachFromOtherHand) != 0)
            {
                foreach (Hand other in FindObjectsOfType<Hand>())
                {
                    if (other != this && other.IsHolding(obj))
                    {
                        other.Release(obj);
                    }
                }
            }

            AttachedObject entry = new AttachedObject();
            entry.attachedObject = obj;
            entry.interactable = interactable;
            entry.attachedRigidbody = obj.GetComponent<Rigidbody>();
            if (entry.attachedRigidbody != null)
            {
                entry.attachedRigidbodyWasKinematic = entry.attachedRigidbody.isKinematic;
                entry.attachedRigidbodyUsedGravity = entry.attachedRigidbody.useGravity;
                if ((flags & AttachmentFlags.TurnOnKinematic) != 0)
                {
                    entry.attachedRigidbody.isKinematic = true;
                }
                if ((flags & AttachmentFlags.TurnOffGravity) != 0)
                {
                    entry.attachedRigidbody.useGravity = false;
                }
            }
            AttachedObjects.Add(entry);
            if (interactable != null)
            {
                interactable.attachedToHand = this;
            }
            obj.SendMessage("OnAttachedToHand", this, SendMessageOptions.DontRequireReceiver);
            return true;
        }

        /// <summary>Lets go of the object attached last; false when the hand is empty.</summary>
        public bool Release()
        {
            GameObject current = currentAttachedObject;
            return current != null && Release(current);
        }

        /// <summary>
        /// Detaches the object: restores its Rigidbody's kinematic and gravity settings, clears
        /// Interactable.attachedToHand and sends OnDetachedFromHand(Hand) to the object (a Throwable then
        /// gives the body its estimated velocity). False when this hand does not hold it.
        /// </summary>
        public bool Release(GameObject obj)
        {
            List<AttachedObject> list = AttachedObjects;
            int index = list.FindIndex(a => a.attachedObject == obj);
            if (index < 0)
            {
                return false;
            }
            AttachedObject entry = list[index];
            list.RemoveAt(index);
            if (entry.attachedRigidbody != null)
            {
                entry.attachedRigidbody.isKinematic = entry.attachedRigidbodyWasKinematic;
                entry.attachedRigidbody.useGravity = entry.attachedRigidbodyUsedGravity;
            }
            if (entry.interactable != null && entry.interactable.attachedToHand == this)
            {
                entry.interactable.attachedToHand = null;
            }
            obj.SendMessage("OnDetachedFromHand", this, SendMessageOptions.DontRequireReceiver);
            return true;
        }

        public bool IsHolding(GameObject obj)
        {
            return AttachedObjects.Exists(a => a.attachedObject == obj);
        }
    }
}
