/*
 * Stores a burger's cooked state and ingredient set as bit flags on top of the flag field
 * inherited from ConstructedFoodType, adding with OR and removing with AND-NOT.
 */
using UnityEngine;

public class BurgerType : ConstructedFoodType
{
    [SerializeField] private CookedType myCookedType;

    public override CookedType GetCookedType()
    {
        return myCookedType;
    }
    public void SetCookedType(CookedType cookedType)
    {
        myCookedType = cookedType;
    }
    public void AddCookedType(CookedType cookedType)
    {
        // OR-ing means cooked states from several patties build up in one value rather than
        // replacing each other.
        myCookedType |= cookedType;
    }
    public void AddIngredient(BurgerOptions constructedFood)
    {
        myConstructedFoodTypes |= (ConstructedFoodTypes)constructedFood;
    }
    public void SubtractCookedType(CookedType cookedType)
    {
        myCookedType &= ~cookedType;
    }
    public void SubtractIngredient(BurgerOptions constructedFood)
    {
        myConstructedFoodTypes &= ~(ConstructedFoodTypes)constructedFood;
    }

    /// <summary>
    /// True only when every bit of the given option is set, so an option made of several bits needs
    /// all of them.
    /// </summary>
    public bool CheckIngredient(BurgerOptions burgerIngredient)
    {
        if ((myConstructedFoodTypes & (ConstructedFoodTypes)burgerIngredient) == (ConstructedFoodTypes)burgerIngredient)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
