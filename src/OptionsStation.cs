/*
 * Holds the master, sound-effect and music levels of an AudioMixer and shows them on two fill
 * bars. Awake reads the three cached levels from the mixer parameters named in the inspector, so
 * later Set calls and bar updates start from what the mixer already holds. Each Set method clamps
 * the request into the GlobalConstants volume range, writes it with SetFloat and redraws the bars
 * it affects. Only when the mixer write succeeds does it play a preview source and store the value
 * in PlayerPrefs. UpdateRotation turns a mixer level into a knob angle between two given limits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class OptionsStation : MonoBehaviour
{
    #region VARIABLES
    [Header("SOUND SETTINGS")]
    [SerializeField] private AudioMixer myAudioMixerReference       = null;
    /// <summary>
    /// Preview source for a master or SFX change; it is started only when not already playing.
    /// </summary>
    [SerializeField] private AudioSource mySFXAudio                 = null;
    /// <summary>
    /// Preview source for a music change, started under the same rule as the SFX one.
    /// </summary>
    [SerializeField] private AudioSource myBGMAudio                 = null;
    
    [Header("AUDIO CHANNEL SETTINGS")]
    [SerializeField] private string masterVolume                    ;
    [SerializeField] private string sfxVolume                       ;
    [SerializeField] private string bgmVolume                       ;

    [Header("UI SETTINGS")]
    [SerializeField] private Image mySFXBar                         = null;
    [SerializeField] private Image myBGMBar                         = null;

    #region PLAYER PREFERENCES
    /// <summary>
    /// Cached level in mixer units. After any Set call it lies within
    /// MIN_VOLUME_LEVEL..MAX_VOLUME_LEVEL, and both bar updates read it to scale their fill.
    /// </summary>
    private float currentMasterVolume;
    private float currentSFXVolume;
    private float currentBGMVolume;
    #endregion
    #endregion

    #region UNITY DEFAULT FUNCTIONS
    private void Awake()
    {
        // If the mixer is missing the call is skipped and the field keeps its current value, 0 on
        // a fresh component.
        myAudioMixerReference?.GetFloat(masterVolume, out currentMasterVolume);
        myAudioMixerReference?.GetFloat(sfxVolume, out currentSFXVolume);
        myAudioMixerReference?.GetFloat(bgmVolume, out currentBGMVolume);
    }
    #endregion

    #region VOLUME CHANGER FUNCTIONS
    #region SET FUNCTIONS
    /// <summary>
    /// Returns whether the mixer accepted the value. The clamped level is cached even on failure,
    /// so the bars still move.
    /// </summary>
    public bool SetMasterVolume(float newvalue)
    {
        bool hasSucceeded = true;

        //Clamping the Volume Value to be between -80 to -20
        if (newvalue < GlobalConstants.MIN_VOLUME_LEVEL)
        {
            // For a range of -80 to -20, a request of -90 is stored as -80 and -10 as -20.
            currentMasterVolume = GlobalConstants.MIN_VOLUME_LEVEL;
        }
        else if (newvalue > GlobalConstants.MAX_VOLUME_LEVEL)
        {
            currentMasterVolume = GlobalConstants.MAX_VOLUME_LEVEL;
        }
        else
        {
            currentMasterVolume = newvalue;
        }

        //Setting the Reference value in the AudioMixer
        hasSucceeded = myAudioMixerReference?.SetFloat(masterVolume, currentMasterVolume) ?? false;

        //Updating the UIs and returning if has succeeded
        UpdateSFXUI();
        // Both bars are scaled by the master level, so a master change must redraw the BGM bar as
        // well as the SFX one.
        UpdateBGMUI();

        //If the Ammount was set...
        if(hasSucceeded)
        {
            // The master preview uses the SFX source, not the music one.
            PlayTestSFX();

            // This class never reads the key back; Awake takes its starting values from the mixer.
            PlayerPrefs.SetFloat("Master Volume", currentMasterVolume);

            // The log line is written only in development builds.
            if (Debug.isDebugBuild)
            {
                Debug.Log("Volume when setting Master : " + currentMasterVolume);
            }
        }

        // False when the mixer is unassigned or SetFloat does not find the named exposed
        // parameter.
        return hasSucceeded;
    }
    /// <summary>
    /// Clamps like SetMasterVolume but redraws only the SFX bar, since the master scaling is
    /// unchanged.
    /// </summary>
    public bool SetSFXVolume(float newvalue)
    {
        bool hasSucceeded = true;

        if (newvalue < GlobalConstants.MIN_VOLUME_LEVEL)
        {
            currentSFXVolume = GlobalConstants.MIN_VOLUME_LEVEL;
        }
        else if (newvalue > GlobalConstants.MAX_VOLUME_LEVEL)
        {
            currentSFXVolume = GlobalConstants.MAX_VOLUME_LEVEL;
        }
        else
        {
            currentSFXVolume = newvalue;
        }

        //Setting the Reference value in the AudioMixer
        hasSucceeded = myAudioMixerReference?.SetFloat(sfxVolume, currentSFXVolume) ?? false;
        UpdateSFXUI();

        if(hasSucceeded)
        {
            PlayTestSFX();
            PlayerPrefs.SetFloat("SFX Volume", currentSFXVolume);
        }

        return hasSucceeded;
    }
    /// <summary>
    /// Same clamp-write-save order, but it previews through the music source and redraws only the
    /// BGM bar.
    /// </summary>
    public bool SetBGMVolume(float newvalue)
    {
        bool hasSucceeded = true;

        if (newvalue < GlobalConstants.MIN_VOLUME_LEVEL)
        {
            currentBGMVolume = GlobalConstants.MIN_VOLUME_LEVEL;
        }
        else if (newvalue > GlobalConstants.MAX_VOLUME_LEVEL)
        {
            currentBGMVolume = GlobalConstants.MAX_VOLUME_LEVEL;
        }
        else
        {
            currentBGMVolume = newvalue;
        }

        //Setting the Reference value in the AudioMixer
        hasSucceeded = myAudioMixerReference?.SetFloat(bgmVolume, currentBGMVolume) ?? false;
        UpdateBGMUI();

        if (hasSucceeded)
        {
            PlayTestBGM();
            PlayerPrefs.SetFloat("BGM Volume", currentBGMVolume);
        }

        return hasSucceeded;
    }
    #endregion
    #region HOLD AUDIO SOURCES TO PLAY TESTS
    private void PlayTestSFX()
    {
        // When the source is null the comparison is null == false, which is false, so nothing
        // plays. A source already playing is not restarted, so repeated slider moves do not
        // retrigger it.
        if (mySFXAudio?.isPlaying == false)
        {
            mySFXAudio?.Play();
        }
    }
    private void PlayTestBGM()
    {
        if (myBGMAudio?.isPlaying == false)
        {
            myBGMAudio?.Play();
        }
    }
    #endregion
    #endregion

    #region CHANGE UI FUNCTION
    /// <summary>
    /// InverseLerp clamps to 0..1. Example: master at 75% of the range and SFX at 50% gives a fill
    /// of 0.75 × 0.5 = 0.375.
    /// </summary>
    private void UpdateSFXUI()
    {
        //Gets percentage that the volume currently is to show an accurate indicator when changing SFX Volume
        float MasterPercentage = Mathf.InverseLerp(GlobalConstants.MIN_VOLUME_LEVEL, GlobalConstants.MAX_VOLUME_LEVEL, currentMasterVolume);
        float percentage = Mathf.InverseLerp(GlobalConstants.MIN_VOLUME_LEVEL, GlobalConstants.MAX_VOLUME_LEVEL, currentSFXVolume);
        percentage *= MasterPercentage;

        //Set the SFX UI Bar to what placement the SFX Volume is at
        if (mySFXBar)
        {
            mySFXBar.fillAmount = percentage;
        }
    }
    private void UpdateBGMUI()
    {
        //Gets percentage that the volume currently is to show an accurate indicator when changing BGM Volume
        float MasterPercentage = Mathf.InverseLerp(GlobalConstants.MIN_VOLUME_LEVEL, GlobalConstants.MAX_VOLUME_LEVEL, currentMasterVolume);
        float percentage = Mathf.InverseLerp(GlobalConstants.MIN_VOLUME_LEVEL, GlobalConstants.MAX_VOLUME_LEVEL, currentBGMVolume);
        percentage *= MasterPercentage;

        //Set the BGM UI Bar to what placement the BGM Volume is at
        if (myBGMBar)
        {
            myBGMBar.fillAmount = percentage;
        }
    }
    /// <summary>
    /// Public entry that redraws both bars from the cached levels without touching the mixer.
    /// </summary>
    public void UpdateAllUIs()
    {
        UpdateSFXUI();
        UpdateBGMUI();
    }
    #endregion

    /// <summary>
    /// Reads the mixer directly by literal parameter names, not by the inspector fields, and maps
    /// the level onto the angle range. Example: a level halfway through the volume range with
    /// angles 0 and 270 gives 135. NONE and any unlisted value give 0.
    /// </summary>
    public float UpdateRotation(VolumeKnobs volumeKnob, float minAngle, float maxAngle)
    {
        switch (volumeKnob)
        {
            default:
            case VolumeKnobs.NONE:
                return 0f;
            case VolumeKnobs.MASTER:
                float mastervol = 0f;
                bool hasvol = myAudioMixerReference.GetFloat("masterVolume", out mastervol);
                return Mathf.Lerp(minAngle, maxAngle, Mathf.InverseLerp(GlobalConstants.MIN_VOLUME_LEVEL, GlobalConstants.MAX_VOLUME_LEVEL, mastervol));
            case VolumeKnobs.SFX:
                float sfxvol = 0f;
                bool sfxhasvol = myAudioMixerReference.GetFloat("sfxVolume", out sfxvol);
                return Mathf.Lerp(minAngle, maxAngle, Mathf.InverseLerp(GlobalConstants.MIN_VOLUME_LEVEL, GlobalConstants.MAX_VOLUME_LEVEL, sfxvol));
            case VolumeKnobs.BGM:
                float bgmvol = 0f;
                bool bgmhasvol = myAudioMixerReference.GetFloat("bgmVolume", out bgmvol);
                return Mathf.Lerp(minAngle, maxAngle, Mathf.InverseLerp(GlobalConstants.MIN_VOLUME_LEVEL, GlobalConstants.MAX_VOLUME_LEVEL, bgmvol));

        }
    }
}
