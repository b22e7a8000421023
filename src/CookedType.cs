/// <summary>
/// Cooking state as bit flags; a burger ORs the states of its parts. The bits lie above
/// ConstructedFoodTypes because ConstructedFoodType.GetOrder ORs both into one OrderType.
/// </summary>
[System.Flags]
public enum CookedType
{
    NONE = 0,
    RAW = 4096,
    COOKED = 8192,
    BURNT = 16384
}
