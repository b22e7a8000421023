using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class CustomerActiveQueue : MonoBehaviour
{
    [Header("GAME SETTINGS")]
    [SerializeField]
    private SceneController mySceneControllerReference = null;

    [Header("AUDIO SETTINGS")]
    [SerializeField]
    private List<AudioMixerGroup> serviceCounterAudioChannels = null;
    [SerializeField]
    private List<AudioMixerGroup> waitingLineAudioChannels = null;

    [Header("WAYPOINT SETTINGS")]
    [SerializeField]
    private List<GameObject> serviceCounterWaypoints = null;
    [SerializeField]
    private List<GameObject> waitingLineWaypoints = null;
    [SerializeField]
    private List<GameObject> departingWaypoints = null;

    [Header("CUSTOMER SETTINGS")]
    [SerializeField]
    private List<CustomerPrefab> customerTypePrefabs = null;
    
    private List<CustomerList> customersToLoad = null;
    private Queue<GameObject> outsideWaitingCustomers = null;
    private List<GameObject> customerAtServiceCounterWaypoint = null;
    private List<GameObject> customerAtWaitingLineWaypoint = null;
    private int customersInWaitingLine;
    private bool isGameStarted;
    private CustomerSpawnControls levelCustomerSpawnTimers;
    private float inversePeakRatio;
    private float halfVarianceRatio;
    private float nextOutsideCustomerTimer;
    private bool isPaused;
    
    private void Awake()
    {
        outsideWaitingCustomers = new Queue<GameObject>();
        
        // When a waypoint list is empty, fallback slot counts of 2 and 4 are used. Slot counts
        // otherwise match the waypoint lists, because the same index picks both a slot and its
        // waypoint.
        int newCount = serviceCounterWaypoints.Count > 0 ? serviceCounterWaypoints.Count : 2;
        customerAtServiceCounterWaypoint = new List<GameObject>(newCount);
        for (int i = 0; i < newCount; i++)
        {
            customerAtServiceCounterWaypoint.Add(null);
        }
        
        newCount = waitingLineWaypoints.Count > 0 ? waitingLineWaypoints.Count : 4;
        customerAtWaitingLineWaypoint = new List<GameObject>(newCount);
        for (int i = 0; i < newCount; i++)
        {
            customerAtWaitingLineWaypoint.Add(null);
        }        
        customersInWaitingLine = 0;
        
        customersToLoad = new List<CustomerList>();
        isGameStarted = false;
    }
    
    private void Start()
    {
        //grasping for connections again
        Operator.SetCurrentSceneCustomerQueue(this);
    }
    
    private void Update()
    {
        //if paused, don't do anything with the queues
        if (isPaused)
            return;
        
        //check if we've won first
        if (isGameStarted)
        {
            // Checked before any movement, so the end of the game is reported on the first frame
            // that every slot and the outside queue are empty.
            if (AreAllCustomersFinished())
            {
                //reset game status booleans
                isGameStarted = false;
                
                //little game win confirmation
                if (mySceneControllerReference)
                {
                    mySceneControllerReference.EndGameTime();
                }
                return;
            }
                  
            //the "cycle the next customer already" variable
            bool didCycleNextCustomer = false;

            //quick waiting line query to see if we need to reset
            if (customersInWaitingLine < 1)
            {
                //reduce count to next customer count
                CycleNextOutsideCustomerTimer();
                didCycleNextCustomer = true;
            }
            //check service counter spots first
            didCycleNextCustomer = CheckServiceCounterSpots(didCycleNextCustomer);

            //then cycle waiting line customers
            didCycleNextCustomer = CycleWaitingLineCustomers(didCycleNextCustomer);
        }
    }
    
    private void OnDestroy()
    {
        //another failed connection attempt on destroy
        Operator.SetCurrentSceneCustomerQueue(null);
    }

    /// <summary>
    /// Unity's implicit bool check also treats destroyed objects as empty, so customers destroyed
    /// elsewhere count as finished.
    /// </summary>
    private bool AreAllCustomersFinished()
    {
        //a var to keep 
        bool isAllFinished = true;
        
        //check service counter customers
        foreach (GameObject customerObject in customerAtServiceCounterWaypoint)
        {
            if (customerObject)
            {
                isAllFinished = false;
            }
        }
        
        //check waiting line customers
        foreach (GameObject customerObject in customerAtWaitingLineWaypoint)
        {
            if (customerObject)
            {
                isAllFinished = false;
            }
        }
        
        //and also check waiting counts
        if (outsideWaitingCustomers.Count > 0)
        {
            isAllFinished = false;
        }

        //return it
        return isAllFinished;
    }

    /// <summary>
    /// Pausing only stops Update, so while paused the spawn timer does not run and nobody is moved.
    /// </summary>
    public void Pause()
    {
        if (!isPaused)
        {
            isPaused = true;
        }
    }

    public void UnPause()
    {
        if (isPaused)
        {
            isPaused = false;
        }
    }

    /// <summary>
    /// Clears every slot that holds this object, not just the first one.
    /// </summary>
    public void RemoveCustomerFromServiceCounter(GameObject newcustomer)
    {
        //check for index matches and remove the object at that index
        for (int i = 0; i < customerAtServiceCounterWaypoint.Count; i++)
        {
            if (customerAtServiceCounterWaypoint[i] == newcustomer)
            {
                customerAtServiceCounterWaypoint[i] = null;
            }
        }
    }
    
    /// <summary>
    /// Indexes outside the slot range and null customers are ignored without any change.
    /// </summary>
    public void AddCustomerToServiceCounter(GameObject newcustomer, int index)
    {
        //what kind of idiot tries to set it to something out of these bounds?
        if (index > -1 && index < customerAtServiceCounterWaypoint.Count)
        {
            //null checks are for the weak
            if (newcustomer)
            {
                //add it to the correct index
                customerAtServiceCounterWaypoint[index] = newcustomer;
            }
        }
    }

    public void PrepareCustomerQueue(CustomerList newlist)
    {
        //debug null checks here may be a bit excessive, but it can't hurt to have them here
        if (customersToLoad != null)
        {
            //add the list to be randomized into waiting lines when the game starts
            customersToLoad.Add(newlist);
        }
    }

    /// <summary>
    /// Expands every prepared list into one entry per customer, draws them in random order, and
    /// spawns them inactive into the outside queue.
    /// </summary>
    public void LoadCustomerQueues()
    {
        //list of all customers
        List<CustomerTypes> tempCustomerList = new List<CustomerTypes>();
        Queue<CustomerTypes> randomQueueList = new Queue<CustomerTypes>();
        //fill the temp list with the total customer population
        foreach (CustomerList newList in customersToLoad)
        {
            for (int i = 0; i < newList.quantity; i++)
            {
                tempCustomerList.Add(newList.customerID);
            }
        }
        //massive check to prevent crashes - a while loop
        while (tempCustomerList.Count > 0)
        {
            //add a random customer to the queue from the temp list
            int randomNumber = Random.Range(0, tempCustomerList.Count);
            randomQueueList.Enqueue(tempCustomerList[randomNumber]);
            tempCustomerList.RemoveAt(randomNumber);
        }

        //massive check to prevent crashes
        while (randomQueueList.Count > 0)
        {
            //store a local variable of the top item of the queue and remove this item
            CustomerTypes spawnCustomer = randomQueueList.Dequeue();

            //go through the spawn queue we want
            foreach (CustomerPrefab prefabToSpawn in customerTypePrefabs)
            { 
                // Every prefab whose customerID matches spawns an object, so duplicate IDs in
                // customerTypePrefabs spawn more than one customer per entry.
                if (spawnCustomer == prefabToSpawn.customerID)
                {
                    GameObject newObject = null;
                    // Spawned at z 20, away from the waypoints; they are deactivated a few lines
                    // below until they are called in.
                    newObject = Instantiate(prefabToSpawn.prefab,
                        new Vector3(0,0,20), Quaternion.identity);

                    //double check we have the movement component on the customer prefab
                    if (newObject)
                    {
                        //this only returns reliably from the main child object
                        CustomerMovement newCustomerMovement = 
                            newObject.GetComponent<CustomerMovement>();

                        if (newCustomerMovement)
                        {
                            CustomerOrder newCustomerOrder = 
                                newObject.GetComponentInChildren<CustomerOrder>();
                            // Only objects that have both a CustomerMovement and a CustomerOrder
                            // in their children are queued. Other spawned objects are never
                            // enqueued.
                            if (newCustomerOrder)
                            {
                                //set the order and so we can refer to it later
                                newCustomerOrder.SetCustomerType(spawnCustomer);
                                //me setting exteme boundaries out here...?
                                newCustomerMovement.SetQueueReference(this);
                                //enqueue the object here
                                outsideWaitingCustomers.Enqueue(newObject);
                                newObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

    public void StartGame()
    {
        isGameStarted = true;
        
        //check with said level
        int levelNumber = mySceneControllerReference?.GetCurrentLevelDataNumber() ?? -1;
        //set the counter right off the bat once we have the skip boolean check passed
        if (levelNumber > -1)
        {
            //can't rely on this reference being 1:1 with these fields so this is pure test code
            this.levelCustomerSpawnTimers = LevelData.GetCustomerSpawnSettings(levelNumber);
            //set both inverses
            inversePeakRatio = 1 / this.levelCustomerSpawnTimers.peakTimeRatio;
            halfVarianceRatio = this.levelCustomerSpawnTimers.varianceRatio / 2;
        }
        else
        {
            // Setting minimumTime to -1 is the sentinel that makes RestartNextOutsideCustomerTimer
            // use its fixed fallback.
            this.levelCustomerSpawnTimers.minimumTime = -1.0f;
            this.levelCustomerSpawnTimers.maximumTime = -1.0f;
            this.levelCustomerSpawnTimers.varianceRatio = -1.0f;
            this.levelCustomerSpawnTimers.peakTimeRatio = -1.0f;

            //neither of these two should ever be defaulted
            inversePeakRatio = 1;
            halfVarianceRatio = 0;
        }

        //restart the timer for the next outside customer
        RestartNextOutsideCustomerTimer();

        //also reset the waiting line count in a manual fashion
        customersInWaitingLine = 0;

        //little extra feedback since we're not assigning new orders to the service counter anymore
        UpdateCustomerCountDisplay();
    }

    /// <summary>
    /// The count is outside-queue customers plus occupied line and counter slots. Customers already
    /// walking to departure have had their slots cleared, so they are not counted.
    /// </summary>
    private void UpdateCustomerCountDisplay()
    {
        //reset the total customer count and count 'em all up again
        int totalCustomerCount = 0;
        //this is a little bit of a double counting, so right away the count should be correct
        //add all the outside customers in the queue
        totalCustomerCount += outsideWaitingCustomers.Count;
        //we also need to double check whether all the remaining lines and queue spots are full
        foreach (GameObject customerAtWaitingLine in customerAtWaitingLineWaypoint)
        {
            if (customerAtWaitingLine)
            {
                ++totalCustomerCount;
            }
        }

        foreach (GameObject customerAtServiceCounter in customerAtServiceCounterWaypoint)
        {
            if (customerAtServiceCounter)
            {
                ++totalCustomerCount;
            }
        }
        
        //nothing major, just a nice touch
        ServiceCounter currentServiceCounter = Operator.GetCurrentSceneServiceCounter();
        if (currentServiceCounter)
        {
            //feedback for only the sevices counter
            currentServiceCounter.UpdateCustomerCount(totalCustomerCount);
        }

        //assign it to the corner counter
        CustomerRemainingDisplay customerRemainingCounter = Operator.GetCustomerRemainingDisplay();
        if (customerRemainingCounter)
        {
            customerRemainingCounter.UpdateCustomerRemainingCount(totalCustomerCount);
        }
    }

    /// <summary>
    /// Outside customers are dropped from the queue here without being destroyed. Line and counter
    /// customers are destroyed and their slots emptied.
    /// </summary>
    public void EndGame()
    {
        //yeah, this should be enough
        isGameStarted = false;
        
        //clear queue(s)
        outsideWaitingCustomers.Clear();
        
        //basically, I need to kill all the customers right now.
        for (int i = 0; i < customerAtServiceCounterWaypoint.Count; i++)
        {
            GameObject customerObject = customerAtServiceCounterWaypoint[i];
            if (customerObject)
            {
                Destroy(customerObject);
            }

            customerAtServiceCounterWaypoint[i] = null;
        }
        
        //also kill whatever's left in the queue(s)
        for (int i = 0; i < customerAtWaitingLineWaypoint.Count; i++)
        {
            GameObject customerObject = customerAtWaitingLineWaypoint[i];
            if (customerObject)
            {
                Destroy(customerObject);
            }

            customerAtWaitingLineWaypoint[i] = null;
        }
        
        //aaaand double-check for game over purposes
        CustomerRemainingDisplay customerRemainingCounter = Operator.GetCustomerRemainingDisplay();
        if (customerRemainingCounter)
        {
            customerRemainingCounter.SetGameOver();
        }
    }

    /// <summary>
    /// Returns null when the object holds no waiting-line slot or that slot has no matching
    /// channel.
    /// </summary>
    public AudioMixerGroup GetWaitingLineAudioChannel(GameObject newobject)
    {
        AudioMixerGroup returnGroup = null;
        
        for (int i = 0; i < customerAtWaitingLineWaypoint.Count; i++)
        {
            if (customerAtWaitingLineWaypoint[i] == newobject)
            {
                //double safety check
                if (waitingLineAudioChannels.Count > i)
                {
                    returnGroup = waitingLineAudioChannels[i];
                    //familiar 'get out of a loop'
                    break;
                }
            }
        }

        return returnGroup;
    }
    
    public AudioMixerGroup GetServiceCounterAudioChannel(GameObject newobject)
    {
        AudioMixerGroup returnGroup = null;
        
        for (int i = 0; i < customerAtServiceCounterWaypoint.Count; i++)
        {
            if (customerAtServiceCounterWaypoint[i] == newobject)
            {
                //double safety check
                if (serviceCounterAudioChannels.Count > i)
                {
                    returnGroup = serviceCounterAudioChannels[i];
                    //familiar 'get out of a loop'
                    break;
                }
            }
        }

        return returnGroup;
    }

    /// <summary>
    /// Sends a served counter customer to the departing waypoint with the same index.
    /// departingWaypoints therefore needs at least as many entries as there are counter spots.
    /// </summary>
    public void TransferToDeparting(GameObject newobject)
    {
        int checkLength = customerAtServiceCounterWaypoint?.Count ?? 0;
        for (int i = 0; i < checkLength; i++)
        {
            if (customerAtServiceCounterWaypoint[i] == newobject)
            {
                CustomerMovement newObjectMovement = 
                    customerAtServiceCounterWaypoint[i].GetComponent<CustomerMovement>();
                if (newObjectMovement)
                {
                    //this assumes that there's only two of each anyway, unsafely
                    newObjectMovement.TranslateToPosition(departingWaypoints[i].transform.position,
                        false,
                        (i == 0) ? Side.LEFT : Side.RIGHT,
                        Random.Range(3.0f, 6.5f));
                }
                
                //and this is necessary to reset the counter, this may be redundant though
                customerAtServiceCounterWaypoint[i] = null;
                
                //assign extra feedback
                UpdateCustomerCountDisplay();
                
                break;
            }
        }
    }

    /// <summary>
    /// This returns the live list and not a copy, so changes made by a caller affect the queue's
    /// own slots.
    /// </summary>
    public List<GameObject> GetCustomersAtCounter()
    {
        return customerAtServiceCounterWaypoint;
    }

    public GameObject GetCustomerAtServiceCounter(Side newside)
    {
        GameObject returnObject = null;
        switch (newside)
        {
            case Side.LEFT:
            {
                returnObject = customerAtServiceCounterWaypoint[0];
                break;
            }
            default:
                returnObject = customerAtServiceCounterWaypoint[1];
                break;
        
        }

        return returnObject;
    }

    /// <summary>
    /// Fills each empty counter spot. A waiting-line customer always takes priority, and an outside
    /// customer is used only when the line count is zero and the outside timer has run out.
    /// </summary>
    private bool CheckServiceCounterSpots(bool didCycleNextCustomer)
    {
        //check service counter
        for (int i = 0; i < customerAtServiceCounterWaypoint.Count; i++)
        {
            GameObject currentObject = customerAtServiceCounterWaypoint[i];
            if (currentObject == null)
            {
                // This relies on the count from the previous frame's CycleWaitingLineCustomers
                // plus the changes made since then.
                if (customersInWaitingLine > 0)
                {
                    for (int j = 0; j < customerAtWaitingLineWaypoint.Count; j++)
                    {
                        // safety null check
                        GameObject waitingLineObject = 
                            customerAtWaitingLineWaypoint[j];
                        if (waitingLineObject)
                        {
                            CustomerMovement customerMovement = 
                                waitingLineObject.GetComponent<CustomerMovement>();
                            if (customerMovement)
                            {
                                customerMovement.SetQueueReference(this);
                                // Spot 0 is walked to as LEFT and every other spot as RIGHT, the
                                // same mapping used in TransferToDeparting and
                                // MoveNextOutsideCustomerToServiceCounter.
                                customerMovement.TranslateToPosition(serviceCounterWaypoints[i].transform.position,
                                    true, (i == 0) ? Side.LEFT : Side.RIGHT,
                                    Random.Range(2.0f, 4.0f));
                                if (serviceCounterAudioChannels.Count > i)
                                {
                                    customerMovement.SetAudioMixerChannel(serviceCounterAudioChannels[i]);
                                }
                                customerAtServiceCounterWaypoint[i] = waitingLineObject;
                                customerAtWaitingLineWaypoint[j] = null;
                                --customersInWaitingLine;
                                //little performance saving break cause I feel like it
                                break;
                            }
                        }
                    }
                }
                else
                {
                    //then get the next outside customers if needed
                    if (nextOutsideCustomerTimer < 0.0f)
                    {
                        if (MoveNextOutsideCustomerToServiceCounter(i))
                        {
                            // Clearing the flag after a move lets the waiting-line pass tick the
                            // freshly restarted timer in this same frame.
                            didCycleNextCustomer = false;
                        }
                    }
                }
            }
        }

        return didCycleNextCustomer;
    }

    /// <summary>
    /// Rebuilds customersInWaitingLine from scratch on every call. Occupied slots are counted in
    /// the else branch, and slots filled by a move are counted where the move happens.
    /// </summary>
    private bool CycleWaitingLineCustomers(bool didCycleNextCustomer)
    {
        //a bool or something to detect whether we need to 'cycle the next waiting customer'
        customersInWaitingLine = 0;

        for (int i = 0; i < customerAtWaitingLineWaypoint.Count; i++)
        {
            //and let's also check if it's null
            GameObject currentObject = customerAtWaitingLineWaypoint[i];
            //now let's check the next waiting line customer
            if (currentObject == null)
            {
                // Compacting the line comes first. An outside customer is only brought in when
                // nobody behind this slot can step forward.
                if (!CheckNextWaitingLinePositions(i))
                {
                    //then an outside customer - I'm assigning the order here, little concerning
                    if (outsideWaitingCustomers.Count > 0)
                    {
                        //& waiting a few seconds in-between waiting customers. So cycletimer needs to only be called in !cycledoncecustomer
                        if (!didCycleNextCustomer)
                        {
                            CycleNextOutsideCustomerTimer();
                            //cycled next customer after at this point, don't forget
                            didCycleNextCustomer = true;
                        }
                        
                        if (nextOutsideCustomerTimer < 0.0f)
                        {
                            if (MoveNextOutsideCustomerToWaitingLine(i))
                            {
                                didCycleNextCustomer = false;
                            }
                        }
                    }
                }
            }
            else
            {
                ++customersInWaitingLine;
            }
        }

        return didCycleNextCustomer;
    }

    /// <summary>
    /// Moves the first customer found behind index forward into index and empties their old slot. A
    /// later loop pass may then refill that emptied slot.
    /// </summary>
    private bool CheckNextWaitingLinePositions(int index)
    {
        //check if there's any remaining next customers
        bool didMoveOne = false;
        for (int j = index + 1; j < customerAtWaitingLineWaypoint.Count; j++)
        {
            GameObject nextWaitingLineObject = customerAtWaitingLineWaypoint[j];
            if (nextWaitingLineObject)
            {
                CustomerMovement customerMovement = 
                    nextWaitingLineObject.GetComponent<CustomerMovement>();
                if (customerMovement)
                {
                    customerAtWaitingLineWaypoint[index] = nextWaitingLineObject;
                    customerMovement.SetQueueReference(this);
                    customerMovement.TranslateToPosition(waitingLineWaypoints[index].transform.position,
                        false, Side.RIGHT, 5.0f);
                    if (waitingLineAudioChannels.Count > index)
                    {
                        customerMovement.SetAudioMixerChannel(waitingLineAudioChannels[index]);
                    }

                    //get rid of the reference to the next customer as well
                    customerAtWaitingLineWaypoint[j] = null;
                    didMoveOne = true;
                    // This is counted here because the outer loop has already passed index and
                    // will not see the customer now standing there.
                    ++customersInWaitingLine;
                    //hell I didn't know this existed
                    break;
                }
            }
        }

        return didMoveOne;
    }

    /// <summary>
    /// Precondition: outsideWaitingCustomers must not be empty, because Dequeue throws on an empty
    /// queue. The caller checks the count first.
    /// </summary>
    private bool MoveNextOutsideCustomerToWaitingLine(int index)
    {
        bool didMove = false;
        // The customer leaves the queue even if the component checks below fail, and in that case
        // it is not placed anywhere.
        GameObject nextOutsideCustomer = outsideWaitingCustomers.Dequeue();
        if (nextOutsideCustomer)
        {
            // Customers are kept inactive from loading until this point, so they stay hidden and
            // idle while outside.
            nextOutsideCustomer.SetActive(true);
            CustomerMovement nextOutsideCustomerMovement = 
                nextOutsideCustomer.GetComponent<CustomerMovement>();
            if (nextOutsideCustomerMovement)
            {
                nextOutsideCustomerMovement.SetQueueReference(this);
                nextOutsideCustomerMovement.TranslateToPosition(waitingLineWaypoints[index].transform.position,
                    false, Side.RIGHT, Random.Range(4.0f, 7.0f));
                if (waitingLineAudioChannels.Count > index)
                {
                    //send the approriate audio to this customer automatically
                    nextOutsideCustomerMovement.SetAudioMixerChannel(waitingLineAudioChannels[index]);
                }
                customerAtWaitingLineWaypoint[index] = nextOutsideCustomer;
                
                //little bit of feedback
                RestartNextOutsideCustomerTimer();
                ++customersInWaitingLine;
                didMove = true;
            }
        }

        return didMove;
    }

    /// <summary>
    /// Counts the delay down by frame time. Once it passes zero it is pinned at -1, so it stays
    /// "ready" until a Restart call sets a new delay, and a long frame cannot bank extra negative
    /// time.
    /// </summary>
    private void CycleNextOutsideCustomerTimer()
    {
        //decrement the next waiting time
        nextOutsideCustomerTimer -= Time.deltaTime;
        if (nextOutsideCustomerTimer < 0.0f)
        {
            nextOutsideCustomerTimer = -1.0f;
        }
    }

    private bool MoveNextOutsideCustomerToServiceCounter(int index)
    {
        bool didMove = false;
        //another outside customer check
        if (outsideWaitingCustomers.Count > 0)
        {
            GameObject nextOutsideCustomer = outsideWaitingCustomers.Dequeue();
            if (nextOutsideCustomer)
            {
                nextOutsideCustomer.SetActive(true);
                            
                CustomerMovement nextOutsideCustomerMovement = 
                    nextOutsideCustomer.GetComponent<CustomerMovement>();
                if (nextOutsideCustomerMovement)
                {
                    nextOutsideCustomerMovement.SetQueueReference(this);
                    nextOutsideCustomerMovement.TranslateToPosition(serviceCounterWaypoints[index].transform.position,
                        true, (index == 0) ? Side.LEFT : Side.RIGHT,
                        Random.Range(4.0f, 6.0f));
                    if (serviceCounterAudioChannels.Count > index)
                    {
                        nextOutsideCustomerMovement.SetAudioMixerChannel(serviceCounterAudioChannels[index]);
                    }
                    customerAtServiceCounterWaypoint[index] = nextOutsideCustomer;
                    //restart the outside waiting customer timer please *** ugh
                    RestartNextOutsideCustomerTimer();
                    didMove = true;
                }
            }
        }
        else
        {
            //well, at least there's a 'Game Over' on-screen once they all get served eventually
        }

        return didMove;
    }
    
    /// <summary>
    /// Sets the delay before the next outside customer may step in, scaled by how close the level's
    /// remaining-time ratio is to the peak ratio. Example: peakTimeRatio 0.5 gives inversePeakRatio
    /// 2; at ratio 0.5 the difference is 0 and the wait is maximumTime, and at ratio 1.0 the
    /// difference is 0.5 * 2 = 1 and the wait is minimumTime.
    /// </summary>
    private void RestartNextOutsideCustomerTimer()
    {
        //and here we go, complicated timer functions with referenced level time incoming
        float ratio = mySceneControllerReference?.GetTimeRemainingRatio() ?? -1;
        // The -1 values written by StartGame, or a missing scene controller, send this to the
        // fixed 4 to 10 second fallback.
        if (levelCustomerSpawnTimers.minimumTime > -1 & ratio > -1)
        {
            float difference = Mathf.Abs(levelCustomerSpawnTimers.peakTimeRatio -
                                         ratio) * inversePeakRatio; //it will always be between 0.0f and 1.0f
        
            //I could literally inline this, but I figure the readability is more important
            float maximumWaitingTime = Mathf.Lerp(levelCustomerSpawnTimers.maximumTime, 
                levelCustomerSpawnTimers.minimumTime,
                difference);
            
            //set variance
            float randomVariance = Random.Range(0.0f, levelCustomerSpawnTimers.varianceRatio) - halfVarianceRatio;

            //assign it - I wonder how this equation came out with correct results
            nextOutsideCustomerTimer = maximumWaitingTime + randomVariance;
        }
        else
        {
            //default just in case
            nextOutsideCustomerTimer = Random.Range(4.0f, 10.0f);
        }
    }
}
