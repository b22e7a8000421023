/*
 * Works out the analytics category of a food item from its drink or fry box components and reports
 * it once, when the item is despawned. DespawningFoodItem and GetMyFoodType use the same mapping,
 * and both write their result into the serialized myType field. That field therefore holds the
 * category set in the Inspector at first and the last computed category afterwards. A DrinkType
 * takes precedence over a FryBox when both are present; with neither, the serialized value is used
 * as it stands.
 */
using UnityEngine;

public class DespawnedFoodItemAnalytics : MonoBehaviour
{
    /// <summary>
    /// Category set in the Inspector. A fry box must start as one of the EMPTY_*_FRY_BOX values for
    /// the filled upgrade below to apply, while a drink of a known size replaces this value from
    /// its components.
    /// </summary>
    [SerializeField] private SpawnItemType myType = SpawnItemType.NONE;
    /// <summary>
    /// Latched on the first call, so a despawn is reported at most once per component however many
    /// times it is called.
    /// </summary>
    private bool isDespawned = false;
    public void DespawningFoodItem()
    {
        if (!isDespawned)
        {
            // Set before any lookup or report, so the latch holds even when the category below is
            // left unchanged.
            isDespawned = true;
            DrinkType myDrink = GetComponent<DrinkType>();
            FryBox myFryBox = GetComponent<FryBox>();

            // Unity object truthiness: true only when the component exists and has not been
            // destroyed.
            if (myDrink)
            {
                // The drink category comes from size and flavour together; a size other than
                // SMALL, MEDIUM or LARGE matches no case and leaves myType unchanged.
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
                                // Unfilled cups and any unlisted flavour count as the plain cup of
                                // that size, e.g. a SMALL drink with UNFILLED_DRINK reports
                                // SMALL_DRINK_CUP.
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
                // Fry boxes switch on the current myType rather than on a size read from the box.
                // EMPTY_SMALL_FRY_BOX with IsFilled() true becomes FILLED_SMALL_FRY_BOX, while an
                // unfilled box or any other starting value is reported unchanged.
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

            // Reports the final category, which stays NONE when the item has neither component and
            // myType was left at its default.
            DataAnalyticsManager.DespawnedFoodItem(myType);
        }
    }

    /// <summary>
    /// Recomputes the category on every call with the same mapping as the despawn path, but without
    /// the once-only latch and without a report, and stores the result back in myType. A box
    /// already promoted to FILLED_* matches no case on later calls, so repeated calls keep
    /// returning the filled value.
    /// </summary>
    public SpawnItemType GetMyFoodType()
    {
        DrinkType myDrink = GetComponent<DrinkType>();
        FryBox myFryBox = GetComponent<FryBox>();

        if (myDrink)
        {
            // A size with no case keeps whatever myType held before, including a value stored by
            // an earlier call.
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
            // Only the three EMPTY_* values can be promoted, e.g. EMPTY_LARGE_FRY_BOX on a filled
            // box returns FILLED_LARGE_FRY_BOX.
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

        // Returns the serialized value untouched when the object has neither a DrinkType nor a
        // FryBox.
        return myType;
    }
}
