/// <summary>
/// What a customer can order. ConstructedFoodType.GetOrder ORs a food item's flags together and
/// casts the result to this enum, and trays OR the items they carry, so each value here is the
/// exact flag combination of its parts: a burger is its buns, patties and toppings plus COOKED,
/// fries are their box size, a drink is its flavour plus its cup size, and a meal is the OR of its
/// two items. The level data file stores these as ints.
/// </summary>
public enum OrderType
{
    NONE = 0,

    ORIGINAL_BURGER = (int)ConstructedFoodTypes.BOTTOM_BUN | (int)ConstructedFoodTypes.PATTY | (int)ConstructedFoodTypes.TOP_BUN | (int)CookedType.COOKED,
    DOUBLE_BURGER = ORIGINAL_BURGER | (int)ConstructedFoodTypes.SECOND_PATTY,
    CHEESE_BURGER = ORIGINAL_BURGER | (int)ConstructedFoodTypes.CHEESE,
    TOMATO_BURGER = ORIGINAL_BURGER | (int)ConstructedFoodTypes.TOMATO,
    KETCHUP_BURGER = ORIGINAL_BURGER | (int)ConstructedFoodTypes.KETCHUP,
    MUSTARD_BURGER = ORIGINAL_BURGER | (int)ConstructedFoodTypes.MUSTARD,

    FRIES_SMALL = (int)FriesSize.SMALL,
    FRIES_MEDIUM = (int)FriesSize.MEDIUM,
    FRIES_LARGE = (int)FriesSize.LARGE,

    SMALL_COLA = (int)ConstructedFoodTypes.COLA | (int)DrinkSize.SMALL,
    SMALL_ORANGE = (int)ConstructedFoodTypes.ORANGE | (int)DrinkSize.SMALL,
    SMALL_GRAPE = (int)ConstructedFoodTypes.GRAPE | (int)DrinkSize.SMALL,
    MEDIUM_COLA = (int)ConstructedFoodTypes.COLA | (int)DrinkSize.MEDIUM,
    MEDIUM_ORANGE = (int)ConstructedFoodTypes.ORANGE | (int)DrinkSize.MEDIUM,
    MEDIUM_GRAPE = (int)ConstructedFoodTypes.GRAPE | (int)DrinkSize.MEDIUM,
    LARGE_COLA = (int)ConstructedFoodTypes.COLA | (int)DrinkSize.LARGE,
    LARGE_ORANGE = (int)ConstructedFoodTypes.ORANGE | (int)DrinkSize.LARGE,
    LARGE_GRAPE = (int)ConstructedFoodTypes.GRAPE | (int)DrinkSize.LARGE,

    // Dynamic Duo: an original burger with fries.
    DYNAMIC_DUO_SMALL = ORIGINAL_BURGER | FRIES_SMALL,
    DYNAMIC_DUO_MEDIUM = ORIGINAL_BURGER | FRIES_MEDIUM,
    DYNAMIC_DUO_LARGE = ORIGINAL_BURGER | FRIES_LARGE,

    // Meat Flusher: a double burger with a drink.
    MEAT_FLUSHER_COLA_SMALL = DOUBLE_BURGER | SMALL_COLA,
    MEAT_FLUSHER_COLA_MEDIUM = DOUBLE_BURGER | MEDIUM_COLA,
    MEAT_FLUSHER_COLA_LARGE = DOUBLE_BURGER | LARGE_COLA,
    MEAT_FLUSHER_ORANGE_SMALL = DOUBLE_BURGER | SMALL_ORANGE,
    MEAT_FLUSHER_ORANGE_MEDIUM = DOUBLE_BURGER | MEDIUM_ORANGE,
    MEAT_FLUSHER_ORANGE_LARGE = DOUBLE_BURGER | LARGE_ORANGE,
    MEAT_FLUSHER_GRAPE_SMALL = DOUBLE_BURGER | SMALL_GRAPE,
    MEAT_FLUSHER_GRAPE_MEDIUM = DOUBLE_BURGER | MEDIUM_GRAPE,
    MEAT_FLUSHER_GRAPE_LARGE = DOUBLE_BURGER | LARGE_GRAPE
}
