/// <summary>
/// Fry box size. ConstructedFoodType.GetOrder ORs it into the OrderType, so its values are bits no
/// other part of an order uses.
/// </summary>
public enum FriesSize
{
    NONE = 0,
    SMALL = 262144,
    MEDIUM = 524288,
    LARGE = 1048576
}
