/*
 * Reports a launched food item to analytics once, then removes itself. On the first LaunchFoodItem
 * call, the serialized myType is refined from the object's components. A DrinkType replaces it
 * with the type for its size and contents, and a FryBox upgrades an empty box type to the filled
 * one. The result goes to DataAnalyticsManager.LaunchedFoodItems.
 */
using UnityEngine;

public class RocketedFoodItemAnalytics : MonoBehaviour
{
    [SerializeField] private SpawnItemType myType = SpawnItemType.NONE;
    bool isLaunched = false;

    public void LaunchFoodItem()
    {
        // Later calls do nothing, so one item reports one launch.
        if (!isLaunched)
        {
            isLaunched = true;

            DrinkType myDrinkType = this.GetComponent<DrinkType>();
            FryBox myFryBoxType = this.GetComponent<FryBox>();
            // A drink takes precedence if the object has both components.
            if (myDrinkType)
            {
                switch (myDrinkType.GetDrinkSize())
                {
                    case DrinkSize.SMALL:
                        {
                            switch (myDrinkType.GetConstructedFoodType())
                            {
                                case ConstructedFoodTypes.COLA: { myType = SpawnItemType.SMALL_DRINK_COLA; } break;
                                case ConstructedFoodTypes.GRAPE: { myType = SpawnItemType.SMALL_DRINK_GRAPE; } break;
                                case ConstructedFoodTypes.ORANGE: { myType = SpawnItemType.SMALL_DRINK_ORANE; } break;
                                // Any contents other than COLA, GRAPE or ORANGE are reported as
                                // the empty cup of that size.
                                default:
                                case ConstructedFoodTypes.UNFILLED_DRINK: { myType = SpawnItemType.SMALL_DRINK_CUP; } break;
                            }
                        }
                        break;
                    case DrinkSize.MEDIUM:
                        {
                            switch (myDrinkType.GetConstructedFoodType())
                            {
                                case ConstructedFoodTypes.COLA: { myType = SpawnItemType.MEDIUM_DRINK_COLA; } break;
                                case ConstructedFoodTypes.GRAPE: { myType = SpawnItemType.MEDIUM_DRINK_GRAPE; } break;
                                case ConstructedFoodTypes.ORANGE: { myType = SpawnItemType.MEDIUM_DRINK_ORANE; } break;
                                default:
                                case ConstructedFoodTypes.UNFILLED_DRINK: { myType = SpawnItemType.MEDIUM_DRINK_CUP; } break;
                            }
                        }
                        break;
                    case DrinkSize.LARGE:
                        {
                            switch (myDrinkType.GetConstructedFoodType())
                            {
                                case ConstructedFoodTypes.COLA: { myType = SpawnItemType.LARGE_DRINK_COLA; } break;
                                case ConstructedFoodTypes.GRAPE: { myType = SpawnItemType.LARGE_DRINK_GRAPE; } break;
                                case ConstructedFoodTypes.ORANGE: { myType = SpawnItemType.LARGE_DRINK_ORANE; } break;
                                default:
                                case ConstructedFoodTypes.UNFILLED_DRINK: { myType = SpawnItemType.LARGE_DRINK_CUP; } break;
                            }
                        }
                        break;
                    // A size not listed here keeps the serialized myType.
                    default:
                        break;
                }
            }
            else if (myFryBoxType)
            {
                // Only the three empty box types change, and only when the box is filled. For
                // example, EMPTY_MEDIUM_FRY_BOX on a filled box reports FILLED_MEDIUM_FRY_BOX, and
                // any other serialized type is sent unchanged.
                switch (myType)
                {
                    case SpawnItemType.EMPTY_SMALL_FRY_BOX:
                        { if (myFryBoxType.IsFilled()) { myType = SpawnItemType.FILLED_SMALL_FRY_BOX; } } break;
                    case SpawnItemType.EMPTY_MEDIUM_FRY_BOX:
                        { if (myFryBoxType.IsFilled()) { myType = SpawnItemType.FILLED_MEDIUM_FRY_BOX; } } break;
                    case SpawnItemType.EMPTY_LARGE_FRY_BOX:
                        { if (myFryBoxType.IsFilled()) { myType = SpawnItemType.FILLED_LARGE_FRY_BOX; } } break;
                    default:
                        break;
                }
            }

            DataAnalyticsManager.LaunchedFoodItems(myType);
            // The component is removed 0.125 s later, and isLaunched already blocks repeats in the
            // meantime.
            Destroy(this, 0.5f / 4.0f);
        }
    }
}
