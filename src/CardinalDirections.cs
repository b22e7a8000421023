/// <summary>
/// Where a station waypoint sits in the kitchen, clockwise from north. North and south take long
/// stations, east and west side stations, and the diagonals corner stations. The level data file
/// stores these as ints.
/// </summary>
public enum CardinalDirections
{
    NORTH = 0,
    NORTHEAST = 1,
    EAST = 2,
    SOUTHEAST = 3,
    SOUTH = 4,
    SOUTHWEST = 5,
    WEST = 6,
    NORTHWEST = 7
}
