/// <summary>
/// Side of the service counter. LEFT and RIGHT are cast to int as the index of the customer at the
/// counter (spot 0 is LEFT, spot 1 is RIGHT), so they stay 0 and 1; NONE is never used as an index.
/// </summary>
public enum Side
{
    NONE = -1,
    LEFT = 0,
    RIGHT = 1
}
