/*
 * Destroys a food item that stays on a floor-tagged surface for more than five seconds in a row,
 * reporting the despawn to analytics first. Separately, it destroys launched items after a fixed
 * delay. Collision enter and exit reset the floor timer, collision stay accumulates it, and
 * LateUpdate keeps a resting item awake so the stay callbacks keep arriving.
 */
using UnityEngine;

public class FiveSecondRule : MonoBehaviour
{
    static readonly float ruleTimeLimit = 5.0f;
    private float currentRuleTime = 0.0f;

    private Rigidbody myRigidbody = null;

    private bool didHitFloor = false;
    private bool isLaunched = false;
    private float killTimer = 10.0f;

    private void LateUpdate()
    {
        if (isLaunched)
        {
            // Counts down only after ActivateSelfDestruct, which replaces the initial 10 seconds
            // with 30.
            killTimer -= Time.deltaTime;
            if (killTimer < 0.0f)
            {
                Destroy(gameObject);
            }
        }

        if (didHitFloor)
        {
            if (!myRigidbody)
            {
                myRigidbody = GetComponent<Rigidbody>();
            }

            if (myRigidbody?.constraints == RigidbodyConstraints.None)
            {
                // A sleeping rigidbody stops producing OnCollisionStay, so without this wake-up an
                // item resting on the floor would never reach the limit.
                if (myRigidbody?.IsSleeping() ?? false)
                {
                    myRigidbody?.WakeUp();
                }
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision?.gameObject?.CompareTag("Floor") ?? false)
        {
            enabled = true;
            currentRuleTime = 0.0f;
            myRigidbody = GetComponent<Rigidbody>();
            didHitFloor = false;
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        // Unity still sends collision messages to disabled behaviours, so this check is what makes
        // a disabled component ignore them.
        if(enabled)
        {
            if (collision?.gameObject?.CompareTag("Floor") ?? false)
            {
                // Each stay callback adds the frame time; the count restarts whenever the item
                // leaves the floor or lands again.
                currentRuleTime += Time.deltaTime;
                didHitFloor = true;
                if (currentRuleTime > ruleTimeLimit)
                {
                    DespawnedFoodItemAnalytics myDespawnAnalytics = GetComponent<DespawnedFoodItemAnalytics>();
                    if (myDespawnAnalytics)
                    {
                        myDespawnAnalytics.DespawningFoodItem();
                    }
                    Destroy(gameObject);
                }
            }
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if(collision?.gameObject?.CompareTag("Floor") ?? false)
        {
            currentRuleTime = 0.0f;
            didHitFloor = false;
        }
    }

    public void ActivateSelfDestruct()
    {
        enabled = true;
        isLaunched = true;
        killTimer = 30.0f;
        RocketedFoodItemAnalytics myRocketItemAnalytics = GetComponent<RocketedFoodItemAnalytics>();
        if(myRocketItemAnalytics)
        {
            myRocketItemAnalytics.LaunchFoodItem();
        }
    }
}
