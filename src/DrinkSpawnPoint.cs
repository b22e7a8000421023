/*
 * Keeps one drink cup of a set size waiting at this point once StartUp runs. StartUp creates the
 * first cup. A cup leaving the trigger counts as taken and its cost is shown. LateUpdate then
 * waits out a 1.5 second delay before placing the next one, and does the same if the current cup
 * is destroyed or deactivated.
 */
using UnityEngine;
using UnityEngine.Analytics;
using Valve.VR.InteractionSystem;

public class DrinkSpawnPoint : MonoBehaviour, IStationStartup
{
    #region Serialized Members
    [SerializeField] private GameObject myDrinkCupPrefab = null;
    #endregion

    #region Private Members
    /// <summary>
    /// Stays false until StartUp, so LateUpdate spawns nothing before the station starts.
    /// </summary>
    private bool isStarted = false;
    private GameObject currentSpawn;
    private float respawnDelay;
    private bool isRespawning;

    [SerializeField] private SpawnCostUI myCostUI = null;
    [SerializeField] private DrinkSize mySpawnSize = DrinkSize.NONE;
    #endregion

    #region Private Methods
    private void Awake()
    {
        isStarted = false;
    }

    /// <summary>
    /// Example: after a cup is taken respawnDelay is 1.5; at 60 frames per second about 0.0167 is
    /// subtracted each frame, so the new cup appears after roughly 90 frames, once the value drops
    /// below zero.
    /// </summary>
    private void LateUpdate()
    {
        if (isStarted)
        {
            if (isRespawning)
            {
            }
            else
            {
                // Unity's equality treats a destroyed object as null, so a destroyed cup also
                // leads to a respawn.
                if (currentSpawn == null)
                {
                    if (respawnDelay < 0f)
                    {
                        currentSpawn = Instantiate(myDrinkCupPrefab);
                        currentSpawn.transform.position = transform.position;
                        respawnDelay = 1.5f;
                    }
                    else
                    {
                        respawnDelay -= Time.deltaTime;
                    }
                }
                else if(!currentSpawn.activeSelf)
                {
                    if (respawnDelay < 0f)
                    {
                        currentSpawn = Instantiate(myDrinkCupPrefab);
                        currentSpawn.transform.position = transform.position;
                        respawnDelay = 1.5f;
                    }
                    else
                    {
                        respawnDelay -= Time.deltaTime;
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only the cup this point spawned counts; its cost is shown by size, and size NONE shows
        // no cost.
        if (other.gameObject == currentSpawn)
        {
            isRespawning = false;
            currentSpawn = null;
            respawnDelay = 1.5f;

            if (myCostUI)
            {
                switch (mySpawnSize)
                {
                    case DrinkSize.SMALL:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_SMALL_DRINK_CUP));
                        break;
                    case DrinkSize.MEDIUM:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_MEDIUM_DRINK_CUP));
                        break;
                    case DrinkSize.LARGE:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_LARGE_DRINK_CUP));
                        break;
                }
            }
        }
    }


    public void StartUp(float newvalue = 0f)
    {
        // Guarded so repeated StartUp calls create no extra cups.
        if (!isStarted)
        {
            isStarted = true;
            currentSpawn = Instantiate(myDrinkCupPrefab);
            currentSpawn.transform.position = transform.position;
            respawnDelay = 1.5f;
        }
    }
    #endregion
}
