/*
 * Constructed food type that reports a fries size set in the Inspector.
 */
using UnityEngine;

public class FriesType : ConstructedFoodType
{
    [SerializeField] private FriesSize myFriesSize;
    public override FriesSize GetFriesSize()
    {
        return myFriesSize;
    }
}
