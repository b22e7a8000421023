/*
 * Hands grillable items to a GrillStation while they rest on the grill. Collision and trigger
 * contacts are handled the same way, so the BoxCollider works whether it is solid or a trigger. On
 * enter or stay, an item whose PickupObject, found on itself or a parent, is not held is passed to
 * AddUpdateListener with the station; on stay while held, and on exit, it is passed to
 * RemoveUpdateListener. Items with no PickupObject in their hierarchy are never added. Pause and
 * UnPause only toggle isPaused here.
 */
using UnityEngine;
using Valve.VR.InteractionSystem;


[RequireComponent(typeof(BoxCollider))]
public class NewBurgerGrill : MonoBehaviour, IPauseableObject
{
    [Header("GRILL SETTINGS")]
    [SerializeField]
    private GrillStation myStationReference = null;

    private bool testItem = false;
    private float testingTimer = 1;

    private bool isPaused = false;
    private bool wasParticleOn = false;
    private bool wasAudioOn = false;

    private void Awake()
    {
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

    private void OnCollisionEnter(Collision collision)
    {
        // On enter and exit, nothing happens while no station is assigned.
        if (myStationReference)
        {
            var collisionObject = collision.gameObject;
            if (collisionObject)
            {
                var grillableReference = collisionObject.GetComponent<GrillableItem>();
                if (grillableReference)
                {
                    // GetComponentInParent checks the object itself and then its ancestors, so a
                    // PickupObject on the item's root also counts.
                    var tempInteractable = collisionObject.GetComponentInParent<PickupObject>();
                    if (tempInteractable)
                    {
                        // An item that touches the grill while held in a hand is not added until
                        // it is released.
                        if (tempInteractable.isHeld == false)
                        {
                            if (grillableReference.AddUpdateListener(myStationReference))
                            {
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checked every physics step: lifting an item off the grill removes it at once, and letting go
    /// while it still touches adds it back.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        var collisionObject = collision.gameObject;
        if (collisionObject)
        {
            var grillableReference = collisionObject.GetComponent<GrillableItem>();
            if (grillableReference)
            {
                var tempInteractable = collisionObject.GetComponentInParent<PickupObject>();
                if (tempInteractable)
                {
                    if (tempInteractable.isHeld)
                    {
                        if (grillableReference.RemoveUpdateListener(myStationReference))
                        {
                        }
                    }
                    else
                    {
                        if (grillableReference.AddUpdateListener(myStationReference))
                        {
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Exit removes the item whatever its held state and without looking up a PickupObject.
    /// </summary>
    private void OnCollisionExit(Collision collision)
    {
        if (myStationReference)
        {
            var collisionObject = collision.gameObject;
            if (collisionObject)
            {
                var grillableReference = collisionObject.GetComponent<GrillableItem>();
                if (grillableReference)
                {
                    if (grillableReference.RemoveUpdateListener(myStationReference))
                    {
                    }
                }
            }
        }
    }

    /// <summary>
    /// The trigger handlers mirror the collision handlers above, for when the BoxCollider is a
    /// trigger.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (myStationReference)
        {
            var collisionObject = other.gameObject;
            if (collisionObject)
            {
                var grillableReference = collisionObject.GetComponent<GrillableItem>();
                if (grillableReference)
                {
                    var tempInteractable = collisionObject.GetComponentInParent<PickupObject>();
                    if (tempInteractable)
                    {
                        if (tempInteractable.isHeld == false)
                        {
                            if (grillableReference.AddUpdateListener(myStationReference))
                            {
                            }
                        }
                    }
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        var collisionObject = other.gameObject;
        if (collisionObject)
        {
            var grillableReference = collisionObject.GetComponent<GrillableItem>();
            if (grillableReference)
            {
                var tempInteractable = collisionObject.GetComponentInParent<PickupObject>();
                if (tempInteractable)
                {
                    if (tempInteractable.isHeld)
                    {
                        if (grillableReference.RemoveUpdateListener(myStationReference))
                        {
                        }
                    }
                    else
                    {
                        if (grillableReference.AddUpdateListener(myStationReference))
                        {
                        }
                    }
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (myStationReference)
        {
            var collisionObject = other.gameObject;
            if (collisionObject)
            {
                var grillableReference = collisionObject.GetComponent<GrillableItem>();
                if (grillableReference)
                {
                    if (grillableReference.RemoveUpdateListener(myStationReference))
                    {
                    }
                }
            }
        }
    }

    #region PAUSING
    public void ActivateEventListeners()
    {
        var manager = Operator.GetGameManager();
        if(manager)
        {
            // Removing before adding prevents double subscription when OnEnable runs more than
            // once.
            DeactivateEventListeners(manager);

            manager.PauseGameHandler += Pause;
            manager.UnPauseGameHandler += UnPause;
        }
    }
    /// <summary>
    /// With no manager passed in, it looks the manager up itself, as OnDisable and OnDestroy rely
    /// on.
    /// </summary>
    public void DeactivateEventListeners(GameManager tempscript = null)
    {
        if(tempscript)
        {
            tempscript.PauseGameHandler -= Pause;
            tempscript.UnPauseGameHandler -= UnPause;
        }
        else
        {
            tempscript = Operator.GetGameManager();
            if(tempscript)
            {
                tempscript.PauseGameHandler -= Pause;
                tempscript.UnPauseGameHandler -= UnPause;
            }
        }
    }
    public void Pause()
    {
        isPaused = true;
    }

    public void UnPause()
    {
        isPaused = false;
    }

    #endregion
}
