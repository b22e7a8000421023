/*
 * Sprays ketchup when an upside-down bottle is shaken toward its top and then stopped or reversed.
 * FixedUpdate keeps the last ten rigidbody velocities, and LateUpdate averages them and compares
 * the result with the current velocity. A spray emits particles, pulses the holding hand and
 * restarts the audio. While the bottle is held, the holding hand is looked up lazily, and it is
 * dropped on release.
 */
using System.Collections.Generic;
using UnityEngine;

using Valve.VR.InteractionSystem;

public class KetchupBottle : PickupObject
{
    [Header("PARTICLE SETTINGS")]
    [SerializeField] private int bottleSprayCount = 1;
    private ParticleSystem myParticleSystemReference = null;
    private List<Vector3> velocityList = new List<Vector3>(10);

    [Header("HAPTIC SETTINGS")]
    [SerializeField] private float hapticDuration = 0.25f;
    [SerializeField, Range(0, 320)] private float hapticFrequency = 75.0f;
    [SerializeField, Range(0, 1)] private float hapticStrength = 0.5f;
    private Hand holdingHand = null;

    private AudioSource myAudio = null;

    private new void Awake()
    {
        base.Awake();
    }

    // Start is called before the first frame update
    void Start()
    {
        myRigidbody = this.GetComponent<Rigidbody>();
        myParticleSystemReference = this.GetComponent<ParticleSystem>();
        myAudio = this.GetComponent<AudioSource>();
    }

    private void FixedUpdate()
    {
        if (myRigidbody)
        {
            Vector3 currentVelocity = myRigidbody.velocity;

            // This keeps a sliding window of ten physics steps, oldest first.
            if (velocityList?.Count == 10)
            {
                velocityList.RemoveAt(0);
            }
            velocityList.Add(currentVelocity);
        }
    }

    private void LateUpdate()
    {
        RunVelocityCalculations();

        if (isHeld)
        {
            if (holdingHand == null)
            {
                FindMyHoldingHand();
            }
        }
        else
        {
            holdingHand = null;
        }
    }

    private void RunVelocityCalculations()
    {
        Vector3 OBJECTUP = transform.up;

        // A value below -0.45 means the bottle's up axis points more than about 117 degrees away
        // from world up.
        if (Vector3.Dot(OBJECTUP, Vector3.up) < -0.45f)
        {
            Vector3 AVERAGEVELOCITY = CalculateAverageVelocity();
            Vector3 RIGIDBODYVELOCITY = myRigidbody?.velocity ?? Vector3.zero;

            // The recent motion must lie within 60 degrees of the bottle's up axis.
            if (Vector3.Dot(AVERAGEVELOCITY.normalized, OBJECTUP.normalized) > 0.5f)
            {
                // It sprays when the current velocity has turned against the average or has fallen
                // below half of it. For example, an average of 2 m/s against 0.8 m/s now gives a
                // ratio of 0.4.
                if (Vector3.Dot(AVERAGEVELOCITY.normalized, RIGIDBODYVELOCITY.normalized) < 0)
                {
                    PerformSprayEffects();
                }
                else if (Mathf.Abs(RIGIDBODYVELOCITY.magnitude / AVERAGEVELOCITY.magnitude) < 0.5f)
                {
                    PerformSprayEffects();
                }
            }
        }
    }

    private void PerformSprayEffects()
    {
        if (myParticleSystemReference) { myParticleSystemReference.Emit(bottleSprayCount); }
        if (holdingHand) { holdingHand.hapticAction.Execute(0.01f, hapticDuration, hapticFrequency, hapticStrength, holdingHand.handType); }
        if (myAudio) { myAudio.Stop(); myAudio.Play(); }

        // Clearing the history means the next spray needs a fresh shake instead of firing again on
        // the next frame.
        velocityList?.Clear();
    }

    public void FindMyHoldingHand()
    {
        Hand leftHand = Operator.GetLeftHand();
        Hand rightHand = Operator.GetRightHand();

        if (rightHand)
        {
            // The right hand is searched first. If neither hand lists this object, holdingHand
            // stays null and LateUpdate retries on the next frame.
            foreach (Hand.AttachedObject currentAO in rightHand.AttachedObjects)
            {
                if (currentAO.attachedObject == this.gameObject)
                {
                    holdingHand = rightHand; return;
                }
            }
        }


        if (leftHand)
        {
            foreach (Hand.AttachedObject currentAO in leftHand.AttachedObjects)
            {
                if (currentAO.attachedObject == this.gameObject)
                {
                    holdingHand = leftHand; return;
                }
            }
        }
    }

    Vector3 CalculateAverageVelocity()
    {
        Vector3 AVERAGE = Vector3.zero;
        float TOTALVALID = 0;

        foreach (Vector3 currentVelocity in velocityList)
        {
            // Only samples faster than 0.5 m/s count, so pauses in the shake don't drag the
            // average down.
            if (currentVelocity.sqrMagnitude > 0.25f)
            {
                TOTALVALID++;
                AVERAGE += currentVelocity;
            }
        }

        return AVERAGE / TOTALVALID;
    }
}
