/*
 * Respawns a single ingredient at this transform. After StartUp, Update counts down respawnTime
 * and then instantiates the prefab. A new countdown starts when the current copy is destroyed,
 * deactivated or leaves this trigger. Leaving the trigger also shows that ingredient's cost,
 * chosen by mySpawnType. Pause and UnPause, received from game manager handlers, freeze and resume
 * the countdown.
 */
using UnityEngine;

public class IngredientSpawnPoint : MonoBehaviour, IStationStartup, IPauseableObject
{
    [SerializeField]
    private GameObject spawnPrefab = null;
    private GameObject currentSpawn = null;
    [SerializeField][Range(0.1f, 5.0f)]
    private float respawnTime = 1.0f;
    /// <summary>
    /// Counts down while isSpawning is set and is parked at -1 afterwards.
    /// </summary>
    private float currentRespawnTimer = 0.0f;
    private bool isSpawning = false;
    private bool isPaused = false;

    private bool hasStarted = false;

    [SerializeField]
    private SpawnCostUI myCostUI = null;
    [SerializeField]
    private BurgerIngredientTypes mySpawnType = BurgerIngredientTypes.NONE;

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

        hasStarted = false;//no longer listening so set to false
    }


    #region FUNCTIONAL STUFFS
    private void Update()
    {
        // Nothing spawns before StartUp.
        if(hasStarted == false)
        { return; }

        if(isPaused)
        { return; }

        if(isSpawning)
        {
            currentRespawnTimer -= Time.deltaTime;
            // For example, with respawnTime 1 at a steady 60 fps, the timer drops below zero after
            // 61 frames and the item appears.
            if(currentRespawnTimer < 0.0f)
            {
                currentRespawnTimer = -1.0f;
                isSpawning = false;
                SpawnNewItem();
            }
        }
        else
        {
            // Unity's null check is also true for a destroyed copy, so destroying an item restarts
            // the countdown.
            if(currentSpawn == null)
            {
                isSpawning = true;
                currentRespawnTimer = respawnTime;
            }
            else if(currentSpawn.activeSelf == false)
            {
                // A deactivated copy is treated as missing; its reference stays until SpawnNewItem
                // replaces it.
                isSpawning = true;
                currentRespawnTimer = respawnTime;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject == currentSpawn)
        {
            isSpawning = true;
            currentRespawnTimer = respawnTime;
            currentSpawn = null;//clear the current spawn to go into the "respawn" mode

            if (myCostUI)
            {
                // Types without a case, such as NONE, show no cost.
                switch (mySpawnType)
                {
                    case BurgerIngredientTypes.BOTTOM_BUN:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_BURGER_BOTTOM_BUN));
                        break;
                    case BurgerIngredientTypes.PATTY:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_BURGER_PATTY));
                        break;
                    case BurgerIngredientTypes.TOP_BUN:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_BURGER_TOP_BUN));
                        break;
                    case BurgerIngredientTypes.CHEESE:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_CHEESE));
                        break;
                    case BurgerIngredientTypes.TOMATO:
                        myCostUI.SpawnNewCost(LevelData.GetFoodItemValue(FoodItemValues.COST_TOMATO));
                        break;
                }
            }
        }
    }

    #region STARTUP_CHECK
    /// <summary>
    /// The first item appears respawnTime seconds after this call. Later calls change nothing.
    /// </summary>
    public void StartUp(float newvalue = 0.0f)
    {
        if(hasStarted == false)
        {
            isSpawning = true;
            currentRespawnTimer = respawnTime;
            hasStarted = true;
        }
    }
    #endregion//ENDOF STARTUP CHECK
    #endregion

    #region PAUSING
    public void ActivateEventListeners()
    {
        var manager = Operator.GetGameManager();
        if (manager)
        {
            DeactivateEventListeners(manager);

            manager.PauseGameHandler += Pause;
            manager.UnPauseGameHandler += UnPause;
        }
    }
    public void DeactivateEventListeners(GameManager tempscript = null)
    {
        if (tempscript)
        {
            tempscript.PauseGameHandler -= Pause;
            tempscript.UnPauseGameHandler -= UnPause;
        }
        else
        {
            tempscript = Operator.GetGameManager();
            if (tempscript)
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
    #endregion //PAUSINGS

    /// <summary>
    /// Without a prefab nothing is created, so currentSpawn stays null and Update starts another
    /// empty countdown on the next frame.
    /// </summary>
    private void SpawnNewItem()
    {
        if(spawnPrefab)
        {
            currentSpawn = Instantiate(spawnPrefab);
            currentSpawn.transform.position = transform.position;
            currentSpawn.transform.rotation = transform.rotation;
            isSpawning = false;
            currentRespawnTimer = -1;
        }
    }
}
