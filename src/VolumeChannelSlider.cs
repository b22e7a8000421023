/*
 * Turns a slider's place along its LinearDrive into one mixer volume in decibels, -80 at the start
 * end and 0 at the end end, and saves it to PlayerPrefs every frame. Awake places the slider from
 * the saved value under the same keys LoadAudioSettings applies. Update also refreshes every
 * VolumeKnob's rotation once the slider has moved far enough.
 */
using Valve.VR.InteractionSystem;
using UnityEngine;
using UnityEngine.Audio;

[RequireComponent(typeof(LinearDrive))]
public class VolumeChannelSlider : MonoBehaviour
{
    [SerializeField] private AudioMixer audioMixer;
    /// <summary>
    /// Picks which mixer parameter and PlayerPrefs key this slider drives; NONE lets it move
    /// without changing any volume.
    /// </summary>
    [SerializeField] private VolumeKnobs volumeKnob;
    private LinearDrive myLinearDrive;
    /// <summary>
    /// Slider position at the last knob refresh, not at the previous frame.
    /// </summary>
    private Vector3 previousPosition;

    private VolumeKnob[] volumeKnobs;

    private void Awake()
    {
        myLinearDrive = GetComponent<LinearDrive>();
        switch (volumeKnob)
        {
            case VolumeKnobs.NONE:
                break;
            case VolumeKnobs.MASTER:
                // The mixer's current value is only used to log an error when the parameter is
                // missing; the saved value replaces it below.
                if (!audioMixer.GetFloat("masterVolume", out float masterValue))
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogError("Error");
                    }
                }
                masterValue = PlayerPrefs.GetFloat("Master Volume", 0.0f);
                // Example: a saved -20 dB gives InverseLerp 0.75, placing the slider three
                // quarters of the way from start to end; values outside -80 to 0 clamp to the
                // ends.
                transform.position = Vector3.Lerp(myLinearDrive.startPosition.position,
                    myLinearDrive.endPosition.position, Mathf.InverseLerp(-80, 0, masterValue));
                break;
            case VolumeKnobs.SFX:
                if (!audioMixer.GetFloat("sfxVolume", out float sfxValue))
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogError("Error");
                    }
                }
                sfxValue = PlayerPrefs.GetFloat("SFX Volume", 0.0f);
                transform.position = Vector3.Lerp(myLinearDrive.startPosition.position,
                    myLinearDrive.endPosition.position, Mathf.InverseLerp(-80, 0, sfxValue));
                break;
            case VolumeKnobs.BGM:
                if (!audioMixer.GetFloat("bgmVolume", out float bgmValue))
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.LogError("Error");
                    }
                }
                bgmValue = PlayerPrefs.GetFloat("BGM Volume", 0.0f);
                transform.position = Vector3.Lerp(myLinearDrive.startPosition.position,
                        myLinearDrive.endPosition.position, Mathf.InverseLerp(-80, 0, bgmValue));
                break;
            default:
                break;
        }

        previousPosition = transform.position;
        volumeKnobs = FindObjectsOfType<VolumeKnob>();
    }

    private void Update()
    {
        if (Mathf.Abs(transform.position.x - previousPosition.x) > 0.2f)
        {
            // With fewer than three knobs found, it searches again and refreshes none this time;
            // either way the reference position then moves on.
            if (volumeKnobs.Length >= 3)
            {
                foreach (VolumeKnob volume in volumeKnobs)
                {
                    if (volume is null)
                        continue;

                    volume.UpdateMyRotation();
                }
            }
            else
            {
                volumeKnobs = FindObjectsOfType<VolumeKnob>();
            }

            previousPosition = transform.position;
        }

        // Runs every frame, so the mixer and PlayerPrefs follow the slider even for moves under
        // the 0.2 threshold.
        SetVolume();
    }

    private void SetVolume()
    {
        switch (volumeKnob)
        {
            case VolumeKnobs.NONE:
                break;
            case VolumeKnobs.MASTER:
                // Only x is read: halfway between the drive ends gives InverseLerp 0.5 and -40 dB.
                // If both ends share an x, InverseLerp returns 0 and the volume is -80.
                float masterValue = Mathf.Lerp(-80, 0, Mathf.InverseLerp(
                    myLinearDrive.startPosition.position.x, myLinearDrive.endPosition.position.x,
                    transform.position.x));
                audioMixer.SetFloat("masterVolume", masterValue);
                PlayerPrefs.SetFloat("Master Volume", masterValue);
                break;
            case VolumeKnobs.SFX:
                float sfxValue = Mathf.Lerp(-80, 0, Mathf.InverseLerp(
                    myLinearDrive.startPosition.position.x, myLinearDrive.endPosition.position.x,
                    transform.position.x));
                audioMixer.SetFloat("sfxVolume", sfxValue);
                PlayerPrefs.SetFloat("SFX Volume", sfxValue);
                break;
            case VolumeKnobs.BGM:
                float bgmValue = Mathf.Lerp(-80, 0, Mathf.InverseLerp(
                    myLinearDrive.startPosition.position.x, myLinearDrive.endPosition.position.x,
                    transform.position.x));
                audioMixer.SetFloat("bgmVolume", bgmValue);
                PlayerPrefs.SetFloat("BGM Volume", bgmValue);
                break;
            default:
                break;
        }
    }
}
