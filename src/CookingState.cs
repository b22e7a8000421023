/// <summary>
/// Fry basket cooking progress, from empty through frying to good or burnt.
/// </summary>
public enum CookingState
{
    NONE,
    UNCOOKED,
    COOKING,
    GOOD_FINISH,
    BAD_FINISH
}
