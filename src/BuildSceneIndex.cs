/// <summary>
/// Build indices of the scenes GameManager loads additively. Index 0 is the startup scene that
/// holds the GameManager itself and is never loaded through this enum. NONE lies outside
/// 0..GAME_LEVEL, the range GameManager.GetCurrentLevel accepts.
/// </summary>
public enum BuildSceneIndex
{
    NONE = -1,
    MAIN_MENU = 1,
    GAME_LEVEL = 2
}
