/// <summary>
/// What an assembled food item is made of, as bit flags. The burger parts equal the BurgerOptions
/// flags (BurgerType casts between them); the drink flags sit above them. ConstructedFoodType.GetOrder
/// ORs this with CookedType, DrinkSize and FriesSize into an OrderType, so those enums use other
/// bits. A burger's value names its prefab "Prefabs/Food/Burger/" + ToString(), for example
/// "BOTTOM_BUN, PATTY, TOP_BUN".
/// </summary>
[System.Flags]
public enum ConstructedFoodTypes
{
    NONE = 0,
    BOTTOM_BUN = 1,
    PATTY = 2,
    SECOND_PATTY = 4,
    CHEESE = 8,
    TOMATO = 16,
    KETCHUP = 32,
    MUSTARD = 64,
    TOP_BUN = 128,
    UNFILLED_DRINK = 256,
    COLA = 512,
    ORANGE = 1024,
    GRAPE = 2048
}
