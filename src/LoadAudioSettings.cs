/*
 * Applies the saved master, SFX and BGM volumes to the mixer, then starts the AudioPool with the
 * audio prefab; in Start the volumes come first.
 */
using UnityEngine;
using UnityEngine.Audio;

public class LoadAudioSettings : MonoBehaviour
{
    [SerializeField] private AudioMixer audioMixer;

    [SerializeField] private GameObject audioPrefab;

    private void Start()
    {
        LoadAudioChannelsSettings();
        AudioPool.StartUp(audioPrefab);
    }

    /// <summary>
    /// Retrieves saved data containing volume settings and applies them to the game.
    /// </summary>
    private void LoadAudioChannelsSettings()
    {
        // A missing mixer makes the whole test false through ?? false, so it is logged the same
        // way as a failed SetFloat. Saved values default to 0 dB and are read under the same keys
        // VolumeChannelSlider writes.
        if (!(audioMixer?.SetFloat("masterVolume", PlayerPrefs.GetFloat("Master Volume", 0.0f)) ?? false))
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("Master Group Volume was not set.");
            }
        }

        if (!(audioMixer?.SetFloat("sfxVolume", PlayerPrefs.GetFloat("SFX Volume", 0.0f)) ?? false))
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("SFX Group Volume was not set.");
            }
        }

        if (!(audioMixer?.SetFloat("bgmVolume", PlayerPrefs.GetFloat("BGM Volume", 0.0f)) ?? false))
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("BGM Group Volume was not set.");
            }
        }
    }
}
