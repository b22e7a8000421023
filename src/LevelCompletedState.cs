/// <summary>
/// A level's progress. The order matters: the state only ever rises, and anything above COMPLETED
/// means at least one star. The save file stores these as ints.
/// </summary>
public enum LevelCompletedState
{
    CLOSED = 0,
    OPENED = 1,
    COMPLETED = 2,
    ONESTAR = 3,
    TWOSTAR = 4,
    THREESTAR = 5
}
