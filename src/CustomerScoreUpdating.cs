/*
 * Shows and records a customer's payment. UpdateScore prices a good order from LevelData, adds a
 * tip scaled by customer type and the newtime value, sends both to the scene's score tracker and
 * sets isScoreSent. Update reacts to that flag by showing the subtotal and tip or the bad-order
 * image and releasing their 2D rigidbodies. It then fades them over 1.75 seconds before clearing
 * them. Nothing here clears isScoreSent again, so only the first call that marks the score sent
 * has any effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System;

public class CustomerScoreUpdating : MonoBehaviour
{
    [Header("GOOD ORDER SETTINGS")]
    [SerializeField] Rigidbody2D myScoreRigidbody = null;
    [SerializeField] AudioSource mySound = null;
    [SerializeField] TextMeshProUGUI mySaleSubTotal = null;
    [SerializeField] TextMeshProUGUI myTipTotal = null;

    [Header("BAD ORDER SETTINGS")]
    [SerializeField] Rigidbody2D myBadImageRigidbody = null;
    [SerializeField] UnityEngine.UI.Image myBadImage = null;

    /// <summary>
    /// isScoreSent gates both Update and UpdateScore; isTimerCompleted marks that the fade has run
    /// out, so Update clears the display instead of starting it again.
    /// </summary>
    bool isScoreSent = false;
    bool isGoodOrder = false;
    bool isTimerCompleted = false;
    /// <summary>
    /// Negative values mean unset; a negative scoreDisplayTimer means no fade is running.
    /// </summary>
    float subTotal = -1.0f;
    float tipAmount = -1.0f;
    float scoreDisplayTimer = -1.0f;
    // Start is called before the first frame update
    void Start()
    {
        // Hides all score visuals until a score arrives; each field is optional and is skipped
        // when unassigned.
        if (myBadImage) { myBadImage.enabled = false; }
        if (mySaleSubTotal) { mySaleSubTotal.text = ""; }
        if (myTipTotal) { myTipTotal.text = ""; }
    }

    // Update is called once per frame
    void Update()
    {
        if (isScoreSent)
        {
            // A timer below zero means the display either has not started or has just finished;
            // isTimerCompleted tells the two apart.
            if (scoreDisplayTimer < 0.0f)
            {
                if (isTimerCompleted)
                {
                    // Finished: the text is blanked and the bad image made transparent, and this
                    // repeats every frame after the fade ends.
                    if (mySaleSubTotal) { mySaleSubTotal.text = ""; }
                    if (myTipTotal) { myTipTotal.text = ""; }
                    if (myBadImage) { myBadImage.color = Color.clear; }
                }
                else 
                {
                    if (isGoodOrder)
                    {
                        if (mySaleSubTotal)
                        {
                            // C2 formats as currency with two decimals in the current culture, for
                            // example 4.5 becomes $4.50 under US English.
                            mySaleSubTotal.text = subTotal.ToString("C2");
                        }
                        if (myTipTotal)
                        {
                            // A zero tip shows nothing rather than +$0.00.
                            if(tipAmount > 0.0f)
                            {
                                myTipTotal.text = string.Format("+{0}", tipAmount.ToString("C2"));
                            }
                            else { myTipTotal.text = ""; }
                        }
                        if (myScoreRigidbody)
                        {
                            // Removing the constraints and waking the body lets physics move the
                            // score display.
                            myScoreRigidbody.constraints = RigidbodyConstraints2D.None;
                            myScoreRigidbody.WakeUp();
                        }
                        if (mySound) { mySound.Play(); }
                        // Starts the 1.75-second fade, so the following frames take the countdown
                        // branch below.
                        scoreDisplayTimer = 1.75f;
                        subTotal = -1.0f;
                    }
                    else 
                    {
                        if (myBadImage) 
                        {
                            myBadImage.enabled = true;
                            myBadImage.color = Color.white;
                        }
                        if (myBadImageRigidbody)
                        {
                            myBadImageRigidbody.constraints = RigidbodyConstraints2D.None;
                            myBadImageRigidbody.WakeUp();
                        }
                        scoreDisplayTimer = 1.75f;
                    }  
                }
            }
            else 
            { 
                // Counts down by frame time. On the frame the timer crosses zero, isTimerCompleted
                // is set, so the next frame clears the display.
                scoreDisplayTimer -= Time.deltaTime;
                isTimerCompleted = scoreDisplayTimer < 0.0f? true : false;
                if (isGoodOrder)
                {
                    if (mySaleSubTotal)
                    {
                        // Alpha is 1.5 times the remaining fraction of 1.75 seconds: 1.5 at the
                        // start, 1 at about 1.17 seconds left, 0.75 at 0.875, and zero when the
                        // timer runs out.
                        mySaleSubTotal.color = new Color(0.0f, 1.0f, 0.0f, Mathf.InverseLerp(0.0f, 1.75f, scoreDisplayTimer) * 1.5f);
                    }
                }
                else 
                {
                    if (myBadImage) 
                    { 
                        myBadImage.color = new Color(1.0f, 1.0f, 1.0f, Mathf.InverseLerp(0.0f, 1.75f, scoreDisplayTimer) * 1.5f); ;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A bad order only marks the score sent, so Update shows the bad image. A good order is priced
    /// and tipped. If no score tracker is active, the flag stays false and a later call can try
    /// again.
    /// </summary>
    public void UpdateScore(CustomerTypes newcustomer, bool isgoodorder, float newtime, OrderType neworder)
    {
        if (!isScoreSent)
        {
            isGoodOrder = isgoodorder;
            if (isgoodorder)
            {
                float saleTotal = 0.0f;
                float tipTotal = 0.0f;
                //Calculate new total based on order
                switch (neworder)
                {
                    case OrderType.ORIGINAL_BURGER:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SINGLE_BURGER);
                        break;
                    case OrderType.DOUBLE_BURGER:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_DOUBLE_BURGER);
                        break;
                    case OrderType.CHEESE_BURGER:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SINGLE_BURGER);
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_ADD_CHEESE);
                        break;
                    case OrderType.TOMATO_BURGER:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SINGLE_BURGER);
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_ADD_TOMATO);
                        break;
                    case OrderType.FRIES_SMALL:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SMALL_FRY);
                        break;
                    case OrderType.FRIES_MEDIUM:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_MEDIUM_FRY);
                        break;
                    case OrderType.FRIES_LARGE:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_LARGE_FRY);
                        break;
                    case OrderType.SMALL_COLA:
                    case OrderType.SMALL_ORANGE:
                    case OrderType.SMALL_GRAPE:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SMALL_DRINK);
                        break;
                    case OrderType.MEDIUM_COLA:
                    case OrderType.MEDIUM_ORANGE:
                    case OrderType.MEDIUM_GRAPE:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_MEDIUM_DRINK);
                        break;
                    case OrderType.LARGE_COLA:
                    case OrderType.LARGE_ORANGE:
                    case OrderType.LARGE_GRAPE:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_LARGE_DRINK);
                        break;
                    case OrderType.DYNAMIC_DUO_SMALL:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SINGLE_BURGER);
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SMALL_FRY);
                        break;
                    case OrderType.DYNAMIC_DUO_MEDIUM:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SINGLE_BURGER);
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_MEDIUM_FRY);
                        break;
                    case OrderType.DYNAMIC_DUO_LARGE:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SINGLE_BURGER);
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_LARGE_FRY);
                        break;
                    case OrderType.MEAT_FLUSHER_COLA_SMALL:
                    case OrderType.MEAT_FLUSHER_ORANGE_SMALL:
                    case OrderType.MEAT_FLUSHER_GRAPE_SMALL:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_DOUBLE_BURGER);
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SMALL_DRINK);
                        break;
                    case OrderType.MEAT_FLUSHER_COLA_MEDIUM:
                    case OrderType.MEAT_FLUSHER_ORANGE_MEDIUM:
                    case OrderType.MEAT_FLUSHER_GRAPE_MEDIUM:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_DOUBLE_BURGER);
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_MEDIUM_DRINK);
                        break;
                    case OrderType.MEAT_FLUSHER_COLA_LARGE:
                    case OrderType.MEAT_FLUSHER_ORANGE_LARGE:
                    case OrderType.MEAT_FLUSHER_GRAPE_LARGE:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_DOUBLE_BURGER);
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_LARGE_DRINK);
                        break;
                    case OrderType.KETCHUP_BURGER:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SINGLE_BURGER);
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_ADD_KETCHUP);
                        break;
                    case OrderType.MUSTARD_BURGER:
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_SINGLE_BURGER);
                        saleTotal += LevelData.GetFoodItemValue(FoodItemValues.SALE_ADD_MUSTARD);
                        break;
                    default:
                        break;
                }

                //Calculate tip based on customer type
                float defaultMin = 0.0f;
                float defaultMax = 0.0f;
                float tipPercentage = 0.0f;
                LevelData.GetCustomerTippingLevels(newcustomer, out defaultMin, out defaultMax);
                // Mathf.Lerp clamps newtime to 0–1 and the result is clamped to 0–1 again, so the
                // tip never exceeds the sale. Example: rates from 0.1 to 0.3 with newtime 0.5 give
                // 0.2, so a 5.00 sale tips 1.00.
                tipPercentage = Mathf.Clamp(Mathf.Lerp(defaultMin, defaultMax, newtime), 0.0f, 1.0f) ;
                tipAmount = saleTotal * tipPercentage;

                // Only the subtotal is rounded to cents; the tip is passed on unrounded, and
                // Update formats both to two decimals.
                subTotal = (float)Math.Round(saleTotal, 2);

                //Update Order Summary
                SceneScoreTracking tracker = Operator.GetActiveSceneScoreTracker();
                if (tracker)
                {
                    // The score is marked sent only once a tracker has received it, and that flag
                    // is what starts the display in Update.
                    tracker.AddNewScore(subTotal, tipAmount);
                    isScoreSent = true;
                    isTimerCompleted = false;
                }
            }
            else 
            {
                isScoreSent = true;
                isTimerCompleted = false;
            }
        }
    }
}
