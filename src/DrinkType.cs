/*
 * Drink variant of the constructed food type that stores a cup size and tells whether a flavour
 * has been assigned.
 */
using UnityEngine;

public class DrinkType : ConstructedFoodType
{
    [SerializeField] private DrinkSize myDrinkSize;
    public override DrinkSize GetDrinkSize()
    {
        return myDrinkSize;
    }

    public void SetDrinkSize(DrinkSize drinkSize)
    {
        myDrinkSize = drinkSize;
    }

    /// <summary>
    /// Only COLA, ORANGE and GRAPE count as filled; every other value reads as empty.
    /// </summary>
    public bool IsEmptyDrink()
    {
        switch (myConstructedFoodTypes)
        {
            case ConstructedFoodTypes.COLA:
            case ConstructedFoodTypes.ORANGE:
            case ConstructedFoodTypes.GRAPE:
                return false;
            case ConstructedFoodTypes.NONE:
            case ConstructedFoodTypes.UNFILLED_DRINK:
            default:
                return true;
        }
    }
}
