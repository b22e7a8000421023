/// <summary>
/// Page action of a tutorial hover button.
/// </summary>
public enum TutorialButton
{
    NONE,
    PREVIOUS,
    NEXT
}
