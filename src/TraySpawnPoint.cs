/*
 * Keeps a tray waiting at one side of the counter. Nothing happens until StartUp. Each unpaused
 * Update then checks whether the tray it spawned is gone or inactive, and if so counts down while
 * the customer at that side has stopped moving. At zero it destroys any leftover tray and spawns a
 * new one. GameManager pause events are subscribed on enable and removed on disable or destroy. A
 * tray leaving the trigger counts as taken, which drops the reference and resets the countdown.
 */
using UnityEngine;

/// <summary>
/// Keeps one tray at this side of the counter, respawning it when taken or missing while that
/// side's customer waits.
/// </summary>
public class TraySpawnPoint : MonoBehaviour, IStationStartup, IPauseableObject
{
    #region VARIABLES
    /// <summary>
    /// Matched against the customer queue slot, and written onto every tray spawned here.
    /// </summary>
    [SerializeField] private Side mySide                   = Side.LEFT;
    [SerializeField] private GameObject spawnPrefab        = null;
    private GameObject currentSpawn                        = null;

    private bool isSpawning                                = false;
    private bool isPaused                                  = false;
    private bool hasStarted                                = false;

    /// <summary>
    /// Countdown in seconds. SpawnNewItem and OnTriggerExit reset it to 10.
    /// </summary>
    [SerializeField] [Range(2f, 20f)] private float missingTrayRespawn = 10f;
    #endregion

    #region EVENT MANAGER FUNCTIONS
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

        // Keeps Update from doing any work after destruction begins.
        hasStarted = false;
    }
    #endregion

    #region UNITY DEFAULT FUNCTIONS
    /// <summary>
    /// Stays idle until a ServiceCounter or station startup calls StartUp.
    /// </summary>
    private void Update()
    {
        if(hasStarted == true)
        {
            if (isPaused)
            {
                return;
            }

            //Checks to see if last spawn has been used or not, and respawns if it has been used or discarded
            if (currentSpawn == null)
            {
                // A destroyed tray compares equal to null under Unity's object comparison, so this
                // also covers trays destroyed elsewhere.
                UpdateMissingTraySpawn();
            }
            else if (currentSpawn.activeSelf == false)
            {
                UpdateMissingTraySpawn();
            }
        }
    }

    private void UpdateMissingTraySpawn()
    {
        CustomerActiveQueue customerQueue = Operator.GetCurrentSceneCustomerQueue();
        if (customerQueue)
        {
            GameObject currentCustomer = customerQueue.GetCustomerAtServiceCounter(mySide);
            if (currentCustomer)
            {
                CustomerMovement customerMovement = currentCustomer.GetComponent<CustomerMovement>();

                // The timer runs only while the customer is standing at the counter. With no
                // customer, or one still walking, it holds its value.
                if (customerMovement.IsMovingToPosition() == false)
                {
                    missingTrayRespawn -= Time.deltaTime;

                    if (missingTrayRespawn < 0f)
                    {
                        // Removes an inactive leftover tray before its replacement is made.
                        if (currentSpawn)
                        {
                            Destroy(currentSpawn);
                        }

                        currentSpawn = null;

                        SpawnNewItem();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clearing the reference lets Update see a missing tray and run the countdown before the next
    /// spawn.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        //If player has interacted with sppawned tray, sets current spawn back to defauly and begins spawning tray & resets the respawn timer
        if (other.gameObject == currentSpawn)
        {
            isSpawning = true;
            currentSpawn = null;
            missingTrayRespawn = 10f;
        }
    }
    #endregion

    #region STARTUP FUNCTIONS
    public void UnPause()
    {
        isPaused = false;
    }
    /// <summary>
    /// Only the first call takes effect; the argument is not used.
    /// </summary>
    public void StartUp(float newvalue = 0f)
    {
        if (hasStarted == false)
        {

            isSpawning = true;
            hasStarted = true;
        }
    }
    #endregion

    #region PAUSE & UNPAUSE FUNCTIONS
    public void ActivateEventListeners()
    {
        GameManager gamemanager = Operator.GetGameManager();
        if(gamemanager)
        {
            // Removing first means re-enabling never leaves two subscriptions of each handler.
            DeactivateEventListeners(gamemanager);
            gamemanager.PauseGameHandler += Pause;
            gamemanager.UnPauseGameHandler += UnPause;
        }
    }
    /// <summary>
    /// With no argument it looks up the GameManager itself; if none is found, nothing is removed.
    /// </summary>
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
    #endregion

    /// <summary>
    /// Does nothing while a tray is still referenced. Each new tray takes this point's pose and
    /// side, and the countdown restarts at 10.
    /// </summary>
    public void SpawnNewItem()
    {
        if (currentSpawn == null)
        {
            if (spawnPrefab)
            {
                currentSpawn = GameObject.Instantiate(spawnPrefab);
                currentSpawn.transform.position = transform.position;
                currentSpawn.transform.rotation = transform.rotation;

                Tray traymover = currentSpawn.GetComponent<Tray>();
                if (traymover)
                {
                    traymover.side = mySide;
                }

                isSpawning = false;

                missingTrayRespawn = 10f;
            }
        }
    }

    public Side GetMySide()
    {
        return mySide;
    }
}
