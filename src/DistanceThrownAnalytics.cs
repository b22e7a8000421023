/*
 * Measures how far a held food item travels after the player lets go, and reports that distance
 * tagged with the item's analytics category. Start subscribes to hand attach and detach events:
 * releasing the item records the start position and arms the throw. The throw ends when
 * FixedUpdate sees the rigidbody come to rest, or when the item is grabbed again. Both endings go
 * through UpdateDistanceThrown, whose latch means only the first completed throw is ever reported.
 */
using UnityEngine;
using Valve.VR.InteractionSystem;

public class DistanceThrownAnalytics : MonoBehaviour
{
    [SerializeField] private SpawnItemType myType = SpawnItemType.NONE;
    /// <summary>
    /// Once-only latch for the report; it is never cleared, so later throws of the same item are
    /// not reported.
    /// </summary>
    private bool isDistanceUpdated = false;

    private bool isThrown = false;
    private Rigidbody myRigidbody = null;
    private Vector3 startPosition = Vector3.zero;
    private Vector3 finalPosition = Vector3.zero;

    private void Start()
    {
        myRigidbody = GetComponent<Rigidbody>();
        InteractableHoverEvents myInteractEvents = gameObject.GetComponent<InteractableHoverEvents>();

        // Without these hover events no throw starts here, since the detach listener is the only
        // caller of StartThrow in this class.
        if (myInteractEvents)
        {
            // Grabbing the item mid-flight ends the throw at the grab point, and letting go starts
            // a new one.
            myInteractEvents.onAttachedToHand.AddListener(() => StopThrow());
            myInteractEvents.onDetachedFromHand.AddListener(() => StartThrow());
        }
    }

    private void FixedUpdate()
    {
        if(isThrown)
        {
            if(myRigidbody)
            {
                // Rest is detected either by the physics engine putting the body to sleep or by an
                // exactly zero velocity. isThrown is not cleared here, but the latch in
                // UpdateDistanceThrown turns every later call into a no-op.
                if(myRigidbody.IsSleeping())
                {
                    finalPosition = transform.position;
                    UpdateDistanceThrown();
                }
                else if(myRigidbody.velocity == Vector3.zero)
                {
                    finalPosition = transform.position;
                    UpdateDistanceThrown();
                }
            }
        }
    }

    public void StartThrow()
    {
        if(!isThrown)
        {
            // Captured at release, so the distance runs from the point where the item left the
            // hand.
            startPosition = transform.position;
            isThrown = true;
            // Waking the body keeps the sleep check in FixedUpdate from ending the throw on the
            // next step with a distance of zero.
            myRigidbody.WakeUp();
        }
    }

    public void StopThrow()
    {
        if(isThrown)
        {
            isThrown = false;
            // A regrab records the catch position as the end point; once a report has been made,
            // this call changes nothing.
            finalPosition = transform.position;
            UpdateDistanceThrown();
        }
    }

    private void UpdateDistanceThrown()
    {
        if(!isDistanceUpdated)
        {
            isDistanceUpdated = true;
            DrinkType myDrink = GetComponent<DrinkType>();
            FryBox myFryBox = GetComponent<FryBox>();

            // Uses the same mapping as the despawn analytics. Drinks are categorised by size and
            // flavour, with unfilled or unknown flavours counting as the plain cup. Fry boxes are
            // promoted from EMPTY_* to FILLED_* only when filled.
            if (myDrink)
            {
                switch (myDrink.GetDrinkSize())
                {
                    case DrinkSize.SMALL:
                        {
                            switch (myDrink.GetConstructedFoodType())
                            {
                                case ConstructedFoodTypes.COLA:
                                    myType = SpawnItemType.SMALL_DRINK_COLA;
                                    break;
                                case ConstructedFoodTypes.GRAPE:
                                    myType = SpawnItemType.SMALL_DRINK_GRAPE;
                                    break;
                                case ConstructedFoodTypes.ORANGE:
                                    myType = SpawnItemType.SMALL_DRINK_ORANE;
                                    break;
                                case ConstructedFoodTypes.UNFILLED_DRINK:
                                default:
                                    myType = SpawnItemType.SMALL_DRINK_CUP;
                                    break;
                            }
                            break;
                        }
                    case DrinkSize.MEDIUM:
                        {
                            switch (myDrink.GetConstructedFoodType())
                            {
                                case ConstructedFoodTypes.COLA:
                                    myType = SpawnItemType.MEDIUM_DRINK_COLA;
                                    break;
                                case ConstructedFoodTypes.GRAPE:
                                    myType = SpawnItemType.MEDIUM_DRINK_GRAPE;
                                    break;
                                case ConstructedFoodTypes.ORANGE:
                                    myType = SpawnItemType.MEDIUM_DRINK_ORANE;
                                    break;
                                case ConstructedFoodTypes.UNFILLED_DRINK:
                                default:
                                    myType = SpawnItemType.MEDIUM_DRINK_CUP;
                                    break;
                            }
                            break;
                        }
                    case DrinkSize.LARGE:
                        {
                            switch (myDrink.GetConstructedFoodType())
                            {
                                case ConstructedFoodTypes.COLA:
                                    myType = SpawnItemType.LARGE_DRINK_COLA;
                                    break;
                                case ConstructedFoodTypes.GRAPE:
                                    myType = SpawnItemType.LARGE_DRINK_GRAPE;
                                    break;
                                case ConstructedFoodTypes.ORANGE:
                                    myType = SpawnItemType.LARGE_DRINK_ORANE;
                                    break;
                                case ConstructedFoodTypes.UNFILLED_DRINK:
                                default:
                                    myType = SpawnItemType.LARGE_DRINK_CUP;
                                    break;
                            }
                            break;
                        }
                }
            }
            else if (myFryBox)
            {
                switch (myType)
                {
                    case SpawnItemType.EMPTY_SMALL_FRY_BOX:
                        if (myFryBox.IsFilled())
                        {
                            myType = SpawnItemType.FILLED_SMALL_FRY_BOX;
                        }
                        break;
                    case SpawnItemType.EMPTY_MEDIUM_FRY_BOX:
                        if (myFryBox.IsFilled())
                        {
                            myType = SpawnItemType.FILLED_MEDIUM_FRY_BOX;
                        }
                        break;
                    case SpawnItemType.EMPTY_LARGE_FRY_BOX:
                        if (myFryBox.IsFilled())
                        {
                            myType = SpawnItemType.FILLED_LARGE_FRY_BOX;
                        }
                        break;
                }
            }

            // Straight-line distance that includes any change in height, e.g. a start of (0, 1, 0)
            // and an end of (3, 1, 4) give 5.
            DataAnalyticsManager.FoodItemDistanceThrown(myType, Vector3.Magnitude(finalPosition - startPosition));
        }
    }
}
