/// <summary>
/// One station of a level and the waypoint direction it is placed at.
/// </summary>
public struct StationList
{
    public StationTypes stationID;
    public CardinalDirections stationWaypoint;
}
