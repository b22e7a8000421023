/// <summary>
/// Count of customers per happiness for one shift. A struct, so the tracker's field needs no
/// allocation and GetCustomerHappiness hands out a copy.
/// </summary>
public struct CustomerHappinessSet
{
    public int angryCustomers;
    public int averageCustomers;
    public int greatCustomers;
}
