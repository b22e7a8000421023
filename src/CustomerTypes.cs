/// <summary>
/// The five customer kinds come first, as 0 to 4, because the environment tables pick one with
/// Random.Range(0, 5). NONE marks an unknown kind and stays outside that range. The level and
/// customer data files store these as ints.
/// </summary>
public enum CustomerTypes
{
    DEFAULT = 0,
    IMPATIENT = 1,
    LAX = 2,
    GENEROUS = 3,
    STINGY = 4,
    NONE = 5
}
