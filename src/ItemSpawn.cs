/*
 * Links a spawned ingredient to its spawner until it is taken away, and removes it after it has
 * lain still on the floor for five seconds. While it is linked, the spawner's SpawnStackTranslate
 * event moves it with the stack through TranslateMe. LeaveSpawner unsubscribes and calls
 * SetSpawnDelay on the spawner.
 */
using UnityEngine;

public class ItemSpawn : MonoBehaviour
{
    [SerializeField] private PickupObject myPickupObjectReferece = null;
    private IngredientSpawn mySpawner = null;
    private float fiveSecondRule;
    private bool isRuleActive;

    public void SetSpawner(IngredientSpawn newspawner)
    {
        mySpawner = newspawner;
        mySpawner.SpawnStackTranslate += new IngredientSpawn._StackTranslate(this.TranslateMe);
    }


    private void OnCollisionEnter(Collision collision)
    {
    }

    private void OnCollisionStay(Collision collision)
    {
        if (!isRuleActive)
        {
            if (collision.gameObject.CompareTag("Floor"))
            {
                Rigidbody currentObjectBody = this.gameObject.GetComponent<Rigidbody>();
                if (currentObjectBody)
                {
                    // A speed at or below 0.1 counts as resting. The timer is armed once and is
                    // not rearmed while it runs.
                    if (currentObjectBody.velocity.sqrMagnitude <= 0.01f)
                    {
                        fiveSecondRule = 5;
                        isRuleActive = true;
                    }
                }
            }
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (isRuleActive)
        {
            if (collision.gameObject.CompareTag("Floor"))
            {
                // Leaving the floor cancels the countdown, and the next rest starts a full five
                // seconds again.
                fiveSecondRule = 5;
                isRuleActive = false;
            }
        }
        else
        {
            if (mySpawner)
            {
                if (myPickupObjectReferece)
                {
                    if (myPickupObjectReferece.isHeld)
                    {
                        // A held item that leaves any contact unlinks after half a second. Invoke
                        // finds the method by name, so renaming LeaveSpawner breaks this call.
                        Invoke("LeaveSpawner",0.5f);
                    }
                }
            }
        }
    }

    private void LateUpdate()
    {
        if (isRuleActive)
        {
            if (fiveSecondRule < 0)
            {
                Destroy(this.gameObject);
            }
            else
            {
                fiveSecondRule -= Time.deltaTime;
            }
        }
    }


    private void OnDestroy()
    {
        if (mySpawner)
        {
            LeaveSpawner();
        }
    }

    private void OnDisable()
    {
        if (mySpawner)
        {
            LeaveSpawner();
        }
    }

    public void TranslateMe(Vector3 newmove)
    {
        this.transform.Translate(newmove, Space.World);
    }

    private void LeaveSpawner()
    {
        // Clearing mySpawner means OnDisable followed by OnDestroy tells the spawner only once.
        if (mySpawner)
        {
            mySpawner.SpawnStackTranslate -= new IngredientSpawn._StackTranslate(this.TranslateMe);
            mySpawner.SetSpawnDelay();
            mySpawner = null;
        }
    }
}
