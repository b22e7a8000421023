/// <summary>
/// A level's saved progress and its three best scores, highest first. -1 marks an empty score.
/// </summary>
public struct LevelCompletedData
{
    public LevelCompletedState highestStar;
    public float topScore;
    public float secondTopScore;
    public float thirdTopScore;
}
