/*
 * Runs a pool of customers walking past outside. Start launches a coroutine that creates 50
 * inactive instances from random prefabs, one per frame, and Update moves nobody until that is
 * done. Each frame, Update moves the customers in the eight slots along x and returns any that
 * passed xMinimum or xMaximum to the pool. When the spawn timer runs out, it takes a random pooled
 * customer into a random slot with a random direction and speed. Customers circulate between
 * availableCustomers and activecustomers and are never destroyed here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OutsideCustomerQueue : MonoBehaviour
{
    // -- VARIABLES -- //

    [SerializeField] [Range(-50.0f, 50.0f)] private float xMaximum = 15.0f;
    [SerializeField] [Range(-50.0f, 50.0f)] private float xMinimum = -15.0f;
    [SerializeField] [Range(1.0f, 20.0f)] private float newCustomerDelay = 10.0f;
    [SerializeField] [Range(0.0f, 20.0f)] private float newCustomerDelayRandomizer = 7.0f;
    /// <summary>
    /// Counts down by frame time; Start gives it the first random delay.
    /// </summary>
    private float nextCustomerTimer = 0.0f;
    [SerializeField] private List<GameObject> customerPrefabs = new List<GameObject>();

    /// <summary>
    /// The slot index also picks the customer's lane: z = 23 + 3 × slot, so slots 0 to 7 walk at z
    /// 23 to 44.
    /// </summary>
    private OutsideCustomer[] activecustomers = new OutsideCustomer[8];
    private List<GameObject> availableCustomers = new List<GameObject>(50);
    /// <summary>
    /// Stays false until the pool holds 50 customers, and stays false for good when customerPrefabs
    /// is empty.
    /// </summary>
    bool isCustomerListReady = false;


    // -- FUNCTIONS -- //

    private void Start()
    {
        nextCustomerTimer = GetNewCustomerSpawnTimer();
        activecustomers = new OutsideCustomer[8];
        isCustomerListReady = false;
        StartCoroutine(LoadAvailabilityPool());

    }

    private void Update()
    {
        if (isCustomerListReady)
        {
            for (int i = 0; i < activecustomers.Length; i++)
            {
                OutsideCustomer customer = activecustomers[i];
                if (customer.customerObject)
                {
                    //move customer
                    customer.customerObject.transform.position +=
                        ((customer.isCustomerMovingLeft) ? Vector3.left : Vector3.right)
                        * Time.deltaTime * customer.moveSpeed;

                    if (customer.isCustomerMovingLeft)
                    {
                        // A customer is released only after crossing the limit on the side it
                        // walks toward; it goes back to the pool inactive and its slot becomes
                        // free.
                        if (customer.customerObject.transform.position.x < xMinimum)
                        {
                            availableCustomers.Add(customer.customerObject);
                            customer.customerObject.SetActive(false);
                            customer.customerObject = null;
                        }
                    }
                    else
                    {
                        if (customer.customerObject.transform.position.x > xMaximum)
                        {
                            availableCustomers.Add(customer.customerObject);
                            customer.customerObject.SetActive(false);
                            customer.customerObject = null;
                        }
                    }
                }
                activecustomers[i] = customer;
            }

            //spawn customer
            if (nextCustomerTimer < 0.0f)
            {
                // The timer is reset before the pool is checked, so a spawn that finds no free
                // customer or slot still waits a full new delay.
                nextCustomerTimer = GetNewCustomerSpawnTimer();

                if (availableCustomers.Count > 0)
                {
                    int counter = 0;
                    counter = Random.Range(0, availableCustomers.Count);

                    //allocate new data hold
                    OutsideCustomer newcustomer = new OutsideCustomer();
                    newcustomer.customerObject = availableCustomers[counter];
                    // An even draw from 0 to 8999 covers half the values, so each direction is
                    // equally likely.
                    newcustomer.isCustomerMovingLeft = Random.Range(0, 9000) % 2 == 0;
                    newcustomer.moveSpeed = Random.Range(2.0f, 9.0f);
                    availableCustomers.RemoveAt(counter);

                    //find an open spot
                    counter = Random.Range(0, 8);
                    // The slot is drawn at random rather than searched, so if it is taken this
                    // spawn is dropped and the customer goes straight back to the pool.
                    if (activecustomers[counter].customerObject == null)
                    {
                        //set up instance
                        newcustomer.customerObject.SetActive(true);
                        newcustomer.customerObject.transform.position = new
                            Vector3((newcustomer.isCustomerMovingLeft ? 14.0f : -14.0f), 0.0f, (23 + (counter * 3)));
                        newcustomer.customerObject.transform.rotation = Quaternion.Euler(0.0f,(newcustomer.isCustomerMovingLeft ? 270.0f:90.0f),0.0f);

                        //store data
                        activecustomers[counter] = newcustomer;
                    }
                    else //spot taken, return customer to the pool
                    {
                        availableCustomers.Add(newcustomer.customerObject);
                    }
                }
            }
            else
            {
                nextCustomerTimer -= Time.deltaTime;
            }
        }

    }

    //helper function
    private float GetNewCustomerSpawnTimer()
    {
        float newtimer = 1.0f;
        // The extra delay is up to half the randomizer, so with the defaults of 10 and 7 the
        // total is 1 to 13.5 seconds.
        newtimer = Random.Range(1.0f, newCustomerDelay) + (Random.Range(0.0f, newCustomerDelayRandomizer) * 0.5f);
        return newtimer;
    }

    private IEnumerator LoadAvailabilityPool()
    {
        // Without prefabs the coroutine ends after one frame and the ready flag stays false.
        if (customerPrefabs == null) { yield return null; yield break; }
        if (customerPrefabs.Count <= 0) { yield return null; yield break; }

        isCustomerListReady = false;
        int total = 0;
        availableCustomers = new List<GameObject>(50);
        // Waits one frame, then adds one instance per frame, so filling the pool takes about 50
        // frames.
        yield return null;
        do
        {
            //pick random index
            int index = 0;
            index = Random.Range(0, customerPrefabs.Count);
            //spawn and add instance
            GameObject tempobject = Instantiate(customerPrefabs[index], new Vector3(15.0f,0.0f,20.0f), Quaternion.identity);
            availableCustomers.Add(tempobject);
            tempobject.SetActive(false);
            yield return null;
            total = availableCustomers.Count;
        }
        while(total<50);
        isCustomerListReady = true;
        yield return null;
    }

    // -- END OF CLASS -- //
}
