/// <summary>
/// Serializable pairing of a burger ingredient kind with its cooked state.
/// </summary>
[System.Serializable]
public class FoodType
{
    public BurgerIngredientTypes myFoodIngredientType;
    public CookedType myCookedType;
}
