/*
 * Keeps a queue of pre-spawned ingredient items. Slot 0 waits at the initial spawn point with
 * physics and colliders on, while the other slots sit frozen with colliders off at the back
 * points. StartUp fills the queue once, and LateUpdate does nothing until it has run. When the
 * front item leaves the trigger, or is destroyed or deactivated, SpawnNewItem shifts every slot
 * forward and adds a new item at the back. LateUpdate then slides all items to their new points
 * over spawnDelay seconds before freeing the new front item.
 */
using System.Collections.Generic;
using UnityEngine;

public class BurgerPattySpawn : MonoBehaviour, IStationStartup
{
    [SerializeField]
    private uint spawnCount = 5;
    [SerializeField]
    private GameObject burgerPattyPrefab;
    [SerializeField]
    private Transform initialSpawnPoint;
    [SerializeField]
    private List<Transform> backSpawnPoints;
    [SerializeField]
    private SpawnCostUI myCostUI = null;
    [SerializeField]
    private BurgerIngredientTypes mySpawnType = BurgerIngredientTypes.NONE;
    /// <summary>
    /// Slot i rests at initialSpawnPoint when i is 0 and at backSpawnPoints[i - 1] otherwise, so
    /// backSpawnPoints needs one entry per slot. The last entry is where SpawnNewItem places the
    /// newest item before it moves in.
    /// </summary>
    private List<GameObject> pattySpawnList;
    [SerializeField]
    private float spawnDelay;
    private float currentSpawnCounter;
    private bool isSpawning;
    /// <summary>
    /// True from Awake until StartUp ends, so LateUpdate does nothing before the queue exists.
    /// </summary>
    private bool isStartingUp;
    private bool isStarted;

    private void Awake()
    {
        isStartingUp = true;
    }

    private void LateUpdate()
    {
        if (isStartingUp)
            return;

        //If spawning.
        if (isSpawning)
        {
            //Check if spawn timer is done.
            if (currentSpawnCounter >= 0f)
            {
                currentSpawnCounter -= Time.deltaTime;
                // Fraction of the slide done, from 0 to 1. With spawnDelay 0.5, after 0.2 s the
                // counter is 0.3 and lerp is 0.4. On the last frame the counter can drop below
                // zero and lerp go above 1, which Vector3.Lerp clamps to the target point.
                float lerp = 1f - currentSpawnCounter / spawnDelay;

                int count = pattySpawnList?.Count ?? 0;
                for (int i = 0; i < count; i++)
                {
                    GameObject tempitem = pattySpawnList[i];
                    if (tempitem)
                    {
                        // Each item moves from the point of the slot it came from toward the point
                        // of its new slot, one step forward.
                        if (i == 0)
                        {
                            tempitem.transform.position = Vector3.Lerp(backSpawnPoints[i].position, initialSpawnPoint.position, lerp);
                        }
                        else
                        {
                            tempitem.transform.position = Vector3.Lerp(backSpawnPoints[i].position, backSpawnPoints[i - 1].position, lerp);
                        }
                    }
                }
            }
            else
            {
                // The slide is finished, and only now does the new front item get its physics and
                // colliders back, so it doesn't collide while sliding.
                isSpawning = false;
                currentSpawnCounter = 1000f;

                //Add colliders.
                if (pattySpawnList?[0])
                {
                    //Check if it has a rigidbody.
                    Rigidbody temprigidbody = pattySpawnList[0].GetComponent<Rigidbody>();
                    if (temprigidbody)
                    {
                        temprigidbody.constraints = RigidbodyConstraints.None;
                    }

                    //Get all colliders.
                    Collider[] tempcolliders = pattySpawnList[0].GetComponents<Collider>();
                    foreach (var item in tempcolliders)
                    {
                        if (item)
                        {
                            item.enabled = true;
                        }
                    }
                    //Get mesh colliders.
                    MeshCollider tempmesh = pattySpawnList[0].GetComponent<MeshCollider>();
                    if (tempmesh)
                    {
                        tempmesh.enabled = true;
                    }
                }
            }
        }
        //Not spawning.
        else
        {
            // A front item that is destroyed (by Unity's null check) or deactivated without
            // leaving the trigger is replaced here.
            if (pattySpawnList?.Count > 0)
            {
                //Check if first item got destroyed.
                if (pattySpawnList[0] == null)
                {
                    SpawnNewItem();
                }
                else
                {
                    //Check if first item is not active/missing
                    if (!pattySpawnList[0].activeSelf)
                    {
                        SpawnNewItem();
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        //Check if its the a spawned item.
        if (other.gameObject.GetComponent<ItemSpawn>())
        {
            // Only the front item counts. Destroying its ItemSpawn component means later exits of
            // the same object fail the check above, so it is replaced and charged once.
            if (other.gameObject == pattySpawnList[0])
            {
                Destroy(other.gameObject.GetComponent<ItemSpawn>());

                SpawnNewItem();

                if (myCostUI)
                {
                    // Charges the cost matching this spawner's ingredient type; NONE and unlisted
                    // types charge nothing.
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
                        case BurgerIngredientTypes.NONE:
                        default:
                            break;
                    }
                }
            }       
        }
    }

    /// <summary>
    /// Runs its body only on the first call, and the argument is unused.
    /// </summary>
    public void StartUp(float newvalue = 0F)
    {
        if (!isStarted)
        {
            isStarted = true;

            //Generate spawn list.
            int mincount = spawnCount > 0 ? (int)spawnCount : 5;
            pattySpawnList = new List<GameObject>(mincount);
            //Fill the list with emptys.
            for (int i = 0; i < mincount; i++)
            {
                // Null placeholders let the loop below assign by index.
                pattySpawnList.Add(null);
            }

            //Check if you have a prefab.
            if (burgerPattyPrefab)
            {
                //Spawn all prefabs for the list.
                for (int i = 0; i < mincount; i++)
                {
                    //Get the first position first.
                    GameObject tempitem = Instantiate(burgerPattyPrefab, i == 0 ? initialSpawnPoint.position : backSpawnPoints[i - 1].position,
                                                                        i == 0 ? initialSpawnPoint.rotation : backSpawnPoints[i - 1].rotation);
                    if (tempitem)
                    {
                        //Check if it has a rigidbody.
                        Rigidbody temprigidbody = tempitem.GetComponent<Rigidbody>();
                        if (temprigidbody)
                        {
                            // Only slot 0 gets free physics and live colliders; the rest stay
                            // frozen and without colliders until they reach the front.
                            temprigidbody.constraints = i > 0 ? RigidbodyConstraints.FreezeAll : RigidbodyConstraints.None;
                        }

                        //Get all colliders.
                        Collider[] tempcolliders = tempitem.GetComponents<Collider>();
                        foreach (var item in tempcolliders)
                        {
                            if (item)
                            {
                                item.enabled = i > 0 ? false : true;
                            }
                        }
                        //Get mesh colliders.
                        MeshCollider tempmesh = tempitem.GetComponent<MeshCollider>();
                        if (tempmesh)
                        {
                            tempmesh.enabled = i > 0 ? false : true;
                        }

                        //Set the spawn item.
                        pattySpawnList[i] = tempitem;
                    }
                }
            }

            isSpawning = false;
            // Clearing this last lets LateUpdate start watching the front item.
            isStartingUp = false;
        }
    }


    public void SpawnNewItem()
    {
        // A call during a slide is ignored, so the slots never shift twice before the items reach
        // their points.
        if (isSpawning)
        {
            return;
        }

        // Moves every slot forward by one, dropping the old front item from the list without
        // destroying it. With 5 slots, slots 1 through 4 move to 0 through 3, and slot 4 gets the
        // new item.
        for (int i = 1; i < pattySpawnList.Count; i++)
        {
            pattySpawnList[i - 1] = pattySpawnList[i];
        }
        int backindex = pattySpawnList.Count - 1;
        //Get the new spawned item.
        GameObject tempitem = Instantiate(burgerPattyPrefab, backSpawnPoints[backindex].position, backSpawnPoints[backindex].rotation);
        if (tempitem)
        {
            //Check if it has a rigidbody.
            Rigidbody temprigidbody = tempitem.GetComponent<Rigidbody>();
            if (temprigidbody)
            {
                temprigidbody.constraints = RigidbodyConstraints.FreezeAll;
            }

            //Get all colliders.
            Collider[] tempcolliders = tempitem.GetComponents<Collider>();
            foreach (var item in tempcolliders)
            {
                if (item)
                {
                    item.enabled = false;
                }
            }

            //Set the spawn item.
            pattySpawnList[backindex] = tempitem;
        }

        // Starts the slide that LateUpdate runs for spawnDelay seconds.
        isSpawning = true;
        currentSpawnCounter = spawnDelay;
    }
}
