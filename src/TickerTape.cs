/*
 * After EndGame, builds end-of-game statistic lines from the active SceneController, the score
 * tracker and DataAnalyticsManager. It shuffles them into a queue, and Update scrolls active lines
 * leftward. A line that passes local x -20 goes back to the end of the queue, so the lines cycle
 * forever. A queued line is released at local (3, 1, 1) each time nextTapeTimer runs out. Before
 * EndGame, Update does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TickerTape : MonoBehaviour
{
    [SerializeField]
    private GameObject tickerText = null;
    [SerializeField]
    [Range(0.5f, 10f)]
    private float speed = 2f;

    private bool isGameOver = false;
    /// <summary>
    /// Holds built lines until EndGame shuffles them into waitingTickerTapes; activeTickerTapes
    /// holds the ones currently moving.
    /// </summary>
    private List<GameObject> tickerTapes = new List<GameObject>();
    private Queue<GameObject> waitingTickerTapes = new Queue<GameObject>();
    private List<GameObject> activeTickerTapes = new List<GameObject>();

    /// <summary>
    /// The timer only counts down after EndGame, so the first line appears about 10 seconds later.
    /// If the queue is empty when it expires, it stays negative and the next recycled line is
    /// released at once.
    /// </summary>
    private float nextTapeTimer = 10f;

    private void Awake()
    {
        tickerTapes = new List<GameObject>();
        waitingTickerTapes = new Queue<GameObject>();
        activeTickerTapes = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isGameOver)
        {
            if (waitingTickerTapes.Count + activeTickerTapes.Count > 0)
            {
                for (int i = 0; i < activeTickerTapes.Count; i++)
                {
                    GameObject temptickerobject = activeTickerTapes[i];
                    // At speed 2, a line moves 2 units per second, so the trip from x 3 to below
                    // -20 takes about 11.5 seconds.
                    temptickerobject.transform.localPosition += new Vector3(-speed * Time.deltaTime, 0f, 0f);
                    if (temptickerobject.transform.localPosition.x < -20f)
                    {
                        waitingTickerTapes.Enqueue(temptickerobject);
                        // After RemoveAt, the next element shifts into slot i, so decrementing i
                        // keeps it from being skipped.
                        activeTickerTapes.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        activeTickerTapes[i] = temptickerobject;
                    }
                }

                if (nextTapeTimer < 0)
                {
                    if (waitingTickerTapes.Count > 0)
                    {
                        nextTapeTimer = 10f;
                        GameObject tempobject = waitingTickerTapes.Dequeue();
                        tempobject.transform.localPosition = new Vector3(3f, 1f, 1f);
                        activeTickerTapes.Add(tempobject);
                    }
                }
                else
                {
                    nextTapeTimer -= Time.deltaTime;
                }
            }
        }
    }

    public void EndGame()
    {
        if (tickerText)
        {
            tickerTapes = new List<GameObject>();

            Vector3 tempposition = new Vector3(3f, 1f, 1f);
            Vector3 tempscale = new Vector3(0.02f, 0.05f, 1f);

            SceneController tempSceneController = Operator.GetActiveSceneController();
            if (tempSceneController)
            {
                int tempvalue = tempSceneController.GetCorrectOrderStreak();
                // "D0" prints the integer with no zero padding, for example 7 as "7".
                BuildNewTickerTape(tempposition, tempscale, string.Format("Longest Correct Order Streak: {0} orders.", tempvalue.ToString("D0")));

                tempvalue = tempSceneController.GetFailedOrderStreak();
                BuildNewTickerTape(tempposition, tempscale, string.Format("Longest Incorrect Order Streak: {0} orders.", tempvalue.ToString("D0")));
            }

            //get fastest perfect order
            //get slowest perfect order
            float fastestperfectorder = DataAnalyticsManager.GetFastestCustomerOrderCompletion();
            // "N1" rounds to one decimal in the current culture, so 12.345 becomes "12.3".
            BuildNewTickerTape(tempposition, tempscale, string.Format("Fastest Order Completed Correctly: {0} seconds.", fastestperfectorder.ToString("N1")));

            float slowestperfectorder = DataAnalyticsManager.GetSlowestCustomerOrderCompletion();
            BuildNewTickerTape(tempposition, tempscale, string.Format("Slowest Order Completed Correctly: {0} seconds.", slowestperfectorder.ToString("N1")));

            //get largest order
            SceneScoreTracking tempscoretracker = null;
            tempscoretracker = Operator.GetActiveSceneScoreTracker();
            if (tempscoretracker)
            {
                float moneyValue = 0f;

                moneyValue = tempscoretracker.GetHighestSingleSale();
                // "N2" gives two decimals with group separators, so 1234.5 shows as "1,234.50" in
                // an English culture.
                BuildNewTickerTape(tempposition, tempscale, string.Format("Largest Single Sale: ${0}.", moneyValue.ToString("N2")));

                moneyValue = tempscoretracker.GetLowestSingleSale();
                BuildNewTickerTape(tempposition, tempscale, string.Format("Smallest Single Sale: ${0}.", moneyValue.ToString("N2")));
            }

            //get burnt burgers
            int numofburnts = DataAnalyticsManager.GetBurntBurgersForLevel();
            // The burnt-item lines are added only when the count is positive.
            if (numofburnts > 0)
            {
                BuildNewTickerTape(tempposition, tempscale, string.Format("{0} burger patties burnt.", numofburnts));
            }

            //get burnt fry batches
            int numofburntfries = DataAnalyticsManager.GetBurntFriesForLevel();
            if (numofburntfries > 0)
            {
                BuildNewTickerTape(tempposition, tempscale, string.Format("{0} batches of fries burnt.", numofburntfries));
            }
        }
        //turn on game over flag
        waitingTickerTapes = new Queue<GameObject>();

        // Removing a random index on each pass shuffles the lines, and each one is enqueued
        // exactly once.
        while (tickerTapes.Count > 0)
        {
            int index = Random.Range(0, tickerTapes.Count);

            waitingTickerTapes.Enqueue(tickerTapes[index]);
            tickerTapes.RemoveAt(index);
        }

        isGameOver = true;
    }

    private void BuildNewTickerTape(Vector3 tempposition, Vector3 tempscale, string newstring)
    {
        GameObject tempobject = GameObject.Instantiate(tickerText);

        if (tempobject)
        {
            // The clone is parented to this object first, so the following local position,
            // rotation and scale place it relative to the ticker.
            tempobject.transform.parent = transform;
            tempobject.transform.localPosition = tempposition;
            tempobject.transform.localRotation = Quaternion.identity;
            tempobject.transform.localScale = tempscale;

            TextMeshProUGUI tempTMP = tempobject.GetComponent<TextMeshProUGUI>();
            if (tempTMP)
            {
                tempTMP.text = newstring;
                // Only clones with a TextMeshProUGUI join the list and later scroll.
                tickerTapes.Add(tempobject);
            }
        }
    }
}
