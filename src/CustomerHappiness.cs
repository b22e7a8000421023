/// <summary>
/// How a customer left: ANGRY for a bad order or a time out, AVERAGE or GREAT for a good one.
/// </summary>
public enum CustomerHappiness
{
    ANGRY,
    AVERAGE,
    GREAT
}
