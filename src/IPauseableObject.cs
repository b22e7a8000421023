/// <summary>
/// Scene objects that stop and resume with the game's pause.
/// </summary>
public interface IPauseableObject
{
    void Pause();
    void UnPause();
}
