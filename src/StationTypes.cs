/// <summary>
/// Station kinds a level can place on a StationWaypoint. The level data file stores these as ints,
/// so the values are fixed by their order here. COUNTERA to COUNTERC have no prefab of their own on
/// a waypoint and get the empty filler, as NONE does.
/// </summary>
public enum StationTypes
{
    NONE = 0,
    COUNTERA = 1,
    COUNTERB = 2,
    COUNTERC = 3,
    SERVICE_COUNTER_TWOSLOT = 4,
    SERIVCE_COUNTER_THREESLOT = 5,
    SERVICE_COUNTER_FOURSLOT = 6,
    BURGER_STATION_SINGLE_GRILL = 7,
    BURGER_STATION_DOUBLE_GRILL = 8,
    BURGER_STATION_TRIPLE_GRILL = 9,
    BURGER_STATION_QUAD_GRILL = 10,
    BURGER_INGREDIENTS_STATION = 11,
    FRYER_STATION_SINGLE = 12,
    FRYER_STATION_DOUBLE = 13,
    DRINK_STATION_SINGLE = 14,
    DRINK_STATION_DOUBLE = 15,
    ICECREAM_STATION_SINGLE = 16,
    ICECREAM_STATION_DOUBLE = 17,
    OPTIONS_COUNTER = 18
}
