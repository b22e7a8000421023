/// <summary>
/// Cup size. ConstructedFoodType.GetOrder ORs it into the OrderType, so its values are bits no
/// other part of an order uses.
/// </summary>
public enum DrinkSize
{
    NONE = 0,
    SMALL = 32768,
    MEDIUM = 65536,
    LARGE = 131072
}
