/*
 * Holds the flag value describing an assembled food item and merges it with cooked state, drink
 * size and fries size into one OrderType. Subclasses override whichever getters apply, and the
 * rest return their NONE values.
 */
using UnityEngine;

public class ConstructedFoodType : MonoBehaviour
{
    [SerializeField] public ConstructedFoodTypes myConstructedFoodTypes;

    public ConstructedFoodTypes GetConstructedFoodType()
    {
        return myConstructedFoodTypes;
    }
    public void SetConstructedFoodType(ConstructedFoodTypes constructedFood)
    {
        myConstructedFoodTypes = constructedFood;
    }
    public virtual CookedType GetCookedType() { return CookedType.NONE; }
    public virtual DrinkSize GetDrinkSize() { return DrinkSize.NONE; }
    #region Fries
    public virtual FriesSize GetFriesSize() { return FriesSize.NONE; }
    #endregion
    public OrderType GetOrder()
    {
        // The four values are OR-ed as plain integers, so the resulting OrderType is the union of
        // their bits.
        return (OrderType)((int)GetConstructedFoodType() | (int)GetCookedType() | (int)GetDrinkSize() | (int)GetFriesSize());
    }
}
