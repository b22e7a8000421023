/// <summary>
/// A level's pacing of new customers, in seconds except peakTimeRatio, which is a point of the
/// remaining-time ratio (1 at the start of the shift, 0 at the end). -1 in every field marks a
/// level with no settings.
/// </summary>
public struct CustomerSpawnControls
{
    public float minimumTime;
    public float maximumTime;
    public float varianceRatio;
    public float peakTimeRatio;
}
