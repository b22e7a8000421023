/// <summary>
/// Which hand a controller belongs to.
/// </summary>
public enum HandIDs
{
    NONE,
    LEFT_HAND,
    RIGHT_HAND
}
