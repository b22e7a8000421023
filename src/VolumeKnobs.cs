/// <summary>
/// Mixer channel a volume knob or slider controls.
/// </summary>
public enum VolumeKnobs
{
    NONE,
    MASTER,
    SFX,
    BGM
}
