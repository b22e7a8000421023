/// <summary>
/// The score a level needs for one, two and three stars.
/// </summary>
public struct LevelRequirement
{
    public float oneStar;
    public float twoStar;
    public float threeStar;
}
