/*
 * Keeps one fry box of a set size ready at this point after StartUp. StartNewSpawn clears the
 * current box and starts a countdown of respawnTimer seconds. Update then creates the box at this
 * object's position and rotation, frees its rigidbody and enables its colliders. A box leaving the
 * trigger, or one that becomes inactive, starts the next countdown; a box leaving also shows its
 * cost by size.
 */
using UnityEngine;

public class FryBoxSpawn : MonoBehaviour, IStationStartup
{
    #region Serialized Members
    [SerializeField] private FriesSize mySize = FriesSize.NONE;
    [SerializeField] private GameObject myFoodItemPrefab = null;
    /// <summary>
    /// Seconds before each box appears, the first one after StartUp included.
    /// </summary>
    [SerializeField] private float respawnTimer = 1f;
    #endregion

    #region Private Members
    private GameObject currentPickupObject = null;
    private float currentSpawnSequenceTimer;
    /// <summary>
    /// True while counting down to the next box; Update watches the current box only while this is
    /// false.
    /// </summary>
    private bool isSpawnCycling;
    private bool isStarted = false;

    [SerializeField] private SpawnCostUI myCostUI = null;
    #endregion

    #region Built In Methods
    void Update()
    {
        if (isSpawnCycling)
        {
            // With no prefab assigned the timer stays below zero and nothing spawns; the check
            // repeats each frame.
            if (currentSpawnSequenceTimer < 0)
            {
                if (myFoodItemPrefab)
                {
                    isSpawnCycling = false;
                    gameObject.GetComponent<Collider>().isTrigger = true;
                    currentPickupObject = Instantiate(myFoodItemPrefab);
                    currentPickupObject.transform.position = transform.position;
                    currentPickupObject.transform.rotation = transform.rotation;

                    Rigidbody tempboxRB = currentPickupObject.GetComponent<Rigidbody>();
                    if (tempboxRB)
                    {
                        // Clears every constraint on the prefab's rigidbody so the box moves
                        // freely.
                        tempboxRB.constraints = RigidbodyConstraints.None;
                    }

                    ToggleColliders(currentPickupObject, true);

                    currentSpawnSequenceTimer = 1f;
                }
            }
            else
            {
                currentSpawnSequenceTimer -= Time.deltaTime;
            }
        }
        else
        {
            // Before StartUp nothing is tracked, so Update returns here.
            if (currentPickupObject == null)
            {
                return;
            }

            if (currentPickupObject?.activeSelf != true)
            {
                StartNewSpawn();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == currentPickupObject)
        {
            StartNewSpawn();

            if(myCostUI)
            {
                switch (mySize)
                {
                    // SMALL and any other size, NONE included, use the small fry box cost.
                    case FriesSize.SMALL:
                    default:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_SMALL_FRY_BOX));
                        break;
                    case FriesSize.MEDIUM:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_MEDIUM_FRY_BOX));
                        break;
                    case FriesSize.LARGE:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_LARGE_FRY_BOX));
                        break;
                }
            }
        }
    }
    #endregion

    #region Interface Access Methods
    public void StartUp(float newvalue = 0f)
    {
        if (!isStarted)
        {
            isStarted = true;
            StartNewSpawn();
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// GetComponentsInChildren also returns the object's own colliders, so those are set twice, to
    /// the same value.
    /// </summary>
    private void ToggleColliders(GameObject referenceobject, bool newstate)
    {
        Collider[] tempcolliders = referenceobject.GetComponents<Collider>();
        if (tempcolliders?.Length > 0)
        {
            foreach (Collider referencecollider in tempcolliders)
            {
                if (referencecollider)
                {
                    referencecollider.enabled = newstate;
                }
            }
        }

        tempcolliders = referenceobject.GetComponentsInChildren<Collider>();
        if (tempcolliders?.Length > 0)
        {
            foreach (Collider referencecollider in tempcolliders)
            {
                if (referencecollider)
                {
                    referencecollider.enabled = newstate;
                }
            }
        }
    }

    /// <summary>
    /// Clearing the reference first means the old box, even while still in the trigger, no longer
    /// matches in OnTriggerExit.
    /// </summary>
    private void StartNewSpawn()
    {
        currentPickupObject = null;
        gameObject.GetComponent<Collider>().isTrigger = true;
        isSpawnCycling = true;
        currentSpawnSequenceTimer = respawnTimer;
    }
    #endregion
}
