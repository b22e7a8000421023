using UnityEngine;

//<summary>
//Processing to automatically control a customer character's animation when certain events happen
//</summary>
public class CustomerAnimationController : MonoBehaviour
{
    // =================================
    // Anim Variables
    // =================================
    private Animator myDirector = null;

    // =================================
    // Reference Storing Variables
    // =================================
    private CustomerMovement myMoveReference = null;
    /// <summary>
    /// Both references come from parent objects, so this component must sit under the customer that
    /// holds the movement and order scripts.
    /// </summary>
    private CustomerOrder myOrderReference = null;

    // ===================================
    // MonoBehaviour Functions
    // ===================================
    private void OnEnable()
    {
        // =========================================
        // Grabbing Components On Object At Start
        // =========================================
        // Grabbing Animator Component
        myDirector = GetComponent<Animator>();

        // Grabbing Movement Script
        myMoveReference = GetComponentInParent<CustomerMovement>();

        // Grabbing Order Script
        myOrderReference = GetComponentInParent<CustomerOrder>();

        // =====================================
        // Adding Event Triggers
        // =====================================
        ActivateEventListeners();
    }

    // =========================
    // Custom Made Functions
    // =========================
    private void DeltaUpdate(float newratio)
    {
        // Ratio 0 gives speed 1.25 and ratio 1 gives 0.20; a ratio of 0.5 gives about 0.725.
        // Values outside 0 to 1 are clamped by Mathf.Lerp.
        float tempvalue = 0.0f;

        // Increasing Speed of Animation
        tempvalue = Mathf.Lerp(1.25f, 0.20f, newratio);

        // Applying Speed To Animator
        if (myDirector)
        {
            myDirector.speed = tempvalue;
        }
    }

    /// <summary>
    /// Idle speed is slowed to 0.20 rather than 0 so the animation keeps playing faintly while the
    /// customer stands still.
    /// </summary>
    private void StopMoving()
    {
        if (myDirector)
        {
            myDirector.speed = 0.20f;
        }
    }

    /// <summary>
    /// Sets a fixed walking speed; a later DeltaUpdate from the order overrides it.
    /// </summary>
    private void StartMoving()
    {
        if (myDirector)
        {
            myDirector.speed = 0.35f;
        }
    }

    // =========================
    // Event Trigger Functions
    // =========================
    private void OnDisable()
    {
        // ===============================
        // Removing Event Triggers
        // ===============================
        DeactivateEventListeners();
    }

    /// <summary>
    /// Listeners are removed here as well as in OnDisable so no handler stays attached to a
    /// destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        // ===============================
        // Removing Event Triggers
        // ===============================
        DeactivateEventListeners();
    }

    // =======================================
    // Event Handlers + Trigger Handlers
    // =======================================
    private void ActivateEventListeners()
    {
        // Removing first keeps OnEnable from adding a handler twice, which would make each event
        // call it twice.
        DeactivateEventListeners();

        if (myMoveReference)
        {
            myMoveReference.MovingEvent += StartMoving;
            myMoveReference.StopEvent += StopMoving;
        }

        if (myOrderReference)
        {
            myOrderReference.DeltaUpdate += DeltaUpdate;
        }
    }
    private void DeactivateEventListeners()
    {
        if (myMoveReference)
        {
            myMoveReference.MovingEvent -= StartMoving;
            myMoveReference.StopEvent -= StopMoving;
        }

        if (myOrderReference)
        {
            myOrderReference.DeltaUpdate -= DeltaUpdate;
        }
    }
}
