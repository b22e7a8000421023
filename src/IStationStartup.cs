/// <summary>
/// Station parts started once the station is placed; every caller passes 0.
/// </summary>
public interface IStationStartup
{
    void StartUp(float newvalue);
}
