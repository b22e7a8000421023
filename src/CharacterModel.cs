/// <summary>
/// Which customer model is shown; it also picks the voice.
/// </summary>
public enum CharacterModel
{
    NONE,
    GUY,
    WERID_GUY,
    GIRL,
    CAT
}
