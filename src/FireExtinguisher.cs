/*
 * Turns a SteamVR hand's button events into spraying. OnButtonUp starts the particle stream, a
 * start clip, a haptic pulse and a fade-in of this object's audio source. OnButtonDown stops all
 * of it and plays an end clip. The volumeFade handle links the two, so a fade still running can be
 * cancelled.
 */
using Valve.VR.InteractionSystem;
using UnityEngine;

public class FireExtinguisher : MonoBehaviour
{
    [SerializeField] private ParticleSystem particleSystem;

    AudioSource myAudioSource;
    Coroutine volumeFade;

    private void Awake()
    {
        myAudioSource = GetComponent<AudioSource>();
        // Starting silent lets the first VolumeLerp fade in from zero.
        myAudioSource.volume = 0.0f;
    }

    public void OnButtonUp(Hand fromHand)
    {
        fromHand.TriggerHapticPulse(5000);
        particleSystem.Play();

        //Fire extinguisher sound
        AudioPool.PlayClip(Resources.Load("Audio Clips/FIN_Fire_Ext_Start_01") as AudioClip, transform.position);
        volumeFade = StartCoroutine(VolumeLerp());
    }

    public void OnButtonDown(Hand fromHand)
    {
        particleSystem.Stop();
        AudioPool.PlayClip(Resources.Load("Audio Clips/FIN_Fire_Ext_End_01") as AudioClip, transform.position);
        myAudioSource.Stop();
        // The fade is stopped and the volume goes back to 0 so the next spray fades in from silence.
        if (volumeFade != null)
        {
            StopCoroutine(volumeFade);
        }
        myAudioSource.volume = 0.0f;
    }

    private System.Collections.IEnumerator VolumeLerp()
    {
        float volume = 0;
        
        myAudioSource.Play();
        while(volume < 1.0f)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            volume = Mathf.Lerp(volume, 1.0f, Time.deltaTime);
            myAudioSource.volume = volume;
        }

        
    }
}
