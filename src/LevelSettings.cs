using System.Collections.Generic;

/// <summary>
/// Everything one level sets up: time limit, star targets, stations, customers, the orders they
/// draw from and the customer pacing. It is a value, so a copy shares only the lists.
/// </summary>
public struct LevelSettings
{
    public int levelID;
    public float levelTimeLimit;
    public LevelRequirement levelStarSettings;
    public List<StationList> levelStations;
    public List<CustomerList> levelCustomers;
    public List<OrderType> availableOrders;
    public CustomerSpawnControls levelSpawnSettings;
}
