/// <summary>
/// A customer kind's base wait in seconds, its patience multipliers around 1.0 and its tip
/// fractions of the sale.
/// </summary>
public struct CustomerSettings
{
    public CustomerTypes customerID;
    public float waitTime;
    public float minPatienceLevel;
    public float maxPatienceLevel;
    public float minTippingLevel;
    public float maxTippingLevel;
}
