/// <summary>
/// The ingredient a FoodItem is. Burger casts every kind but PATTY to BurgerOptions, so each value
/// equals the BurgerOptions flag of the same name. The names also name the prefabs under
/// "Prefabs/Food/Burger/".
/// </summary>
public enum BurgerIngredientTypes
{
    NONE = 0,
    BOTTOM_BUN = 1,
    PATTY = 2,
    CHEESE = 8,
    TOMATO = 16,
    TOP_BUN = 128
}
