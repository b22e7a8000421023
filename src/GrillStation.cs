/*
 * Serves as the frame clock for grill items: each LateUpdate while unpaused it raises GrillUpdate
 * with the frame delta. NewBurgerGrill passes this station to GrillableItem's AddUpdateListener
 * and RemoveUpdateListener. Pause state comes from game manager handlers subscribed in OnEnable.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrillStation : MonoBehaviour, IPauseableObject
{
    [SerializeField]
    private List<AudioSource> myAudioChannels = new List<AudioSource>();

    private bool isPaused = false;

    public delegate void _GrillUpdate(float newdelta);
    public event _GrillUpdate GrillUpdate;

    private void OnEnable()
    {
        ActivateEventListeners();
    }
    private void OnDisable()
    {
        DeactivateEventListeners();
    }
    private void OnDestroy()
    {
        DeactivateEventListeners();
    }

    private void LateUpdate()
    {
        if(isPaused)
        { return; }

        // Skipping the event while paused freezes every grill timer that depends on it.
        GrillUpdate?.Invoke(Time.deltaTime);
    }

    #region PAUSING

    public void ActivateEventListeners()
    {
        var manager = Operator.GetGameManager();
        if(manager)
        {
            DeactivateEventListeners(manager);

            manager.PauseGameHandler += Pause;
            manager.UnPauseGameHandler += UnPause;
        }
    }
    public void DeactivateEventListeners(GameManager tempscript = null)
    {
        if(tempscript)
        {
            tempscript.PauseGameHandler -= Pause;
            tempscript.UnPauseGameHandler -= UnPause;
        }
        else
        {
            tempscript = Operator.GetGameManager();
            if(tempscript)
            {
                tempscript.PauseGameHandler -= Pause;
                tempscript.UnPauseGameHandler -= UnPause;
            }
        }
    }

    public void Pause()
    {
        isPaused = true;
    }
    public void UnPause()
    {
        isPaused = false;
    }
    #endregion

    /// <summary>
    /// Plays on the first channel that is not already playing, so overlapping sounds use separate
    /// sources. For example, if A is playing and B is idle, B plays. When every channel is busy, no
    /// sound plays.
    /// </summary>
    public void PlayGoodCookSound()
    {
        foreach(var src in myAudioChannels)
        {
            if(src.isPlaying)
            { continue; }

            src.Play();
            break;
        }
    }
}
