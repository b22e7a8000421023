/// <summary>
/// Burger parts as bit flags. BurgerType ORs them into its ConstructedFoodTypes, and Burger casts
/// BurgerIngredientTypes straight to these, so the same names keep the same values in
/// BurgerOptions, BurgerIngredientTypes and ConstructedFoodTypes.
/// </summary>
[System.Flags]
public enum BurgerOptions
{
    NONE = 0,
    BOTTOM_BUN = 1,
    PATTY = 2,
    SECOND_PATTY = 4,
    CHEESE = 8,
    TOMATO = 16,
    KETCHUP = 32,
    MUSTARD = 64,
    TOP_BUN = 128
}
