/*
 * Plays or stops this object's AudioSource whenever Operator raises its static SetFireAlarm event
 * with true or false, and listens only while enabled.
 */
using UnityEngine;

public class FireAlarm : MonoBehaviour
{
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

    private void ActivateAlarm(bool ison)
    {
        AudioSource lSpeaker = GetComponent<AudioSource>();

        if ( lSpeaker )
        {
            if ( ison )
            {
                lSpeaker.Play();
            }
            else
            {
                lSpeaker.Stop();
            }
        }
    }

    private void ActivateEventListeners()
    {
        // Removing first leaves a single subscription after repeated enables, and the extra
        // removal in OnDestroy does nothing once OnDisable has run.
        DeactivateEventListeners();
        Operator.SetFireAlarm += ActivateAlarm;
    }

    private void DeactivateEventListeners()
    {
        Operator.SetFireAlarm -= ActivateAlarm;
    }
}
