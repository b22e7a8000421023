/// <summary>
/// Keys for sale prices and ingredient costs. The food data file is read by index, so the twelve
/// sale entries must come first and the thirteen cost entries after them, in this order.
/// </summary>
public enum FoodItemValues
{
    SALE_SINGLE_BURGER,
    SALE_DOUBLE_BURGER,
    SALE_ADD_CHEESE,
    SALE_ADD_TOMATO,
    SALE_ADD_KETCHUP,
    SALE_ADD_MUSTARD,
    SALE_SMALL_FRY,
    SALE_MEDIUM_FRY,
    SALE_LARGE_FRY,
    SALE_SMALL_DRINK,
    SALE_MEDIUM_DRINK,
    SALE_LARGE_DRINK,
    COST_BURGER_BOTTOM_BUN,
    COST_BURGER_PATTY,
    COST_BURGER_TOP_BUN,
    COST_CHEESE,
    COST_TOMATO,
    COST_SMALL_FRY_BOX,
    COST_MEDIUM_FRY_BOX,
    COST_LARGE_FRY_BOX,
    COST_FRY_BASKET_FILL,
    COST_SMALL_DRINK_CUP,
    COST_MEDIUM_DRINK_CUP,
    COST_LARGE_DRINK_CUP,
    COST_DRINK_FILL_PER_SECOND,
    _COUNT
}
