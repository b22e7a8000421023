/*
 * Returns a pooled audio object to AudioPool after its clip has played. Enabling plays the clip
 * and starts a wait of the clip's length, after which the object stops and requeues itself, which
 * deactivates it. Disabling stops any pending wait, so a deactivated object keeps no scheduled
 * return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioPoolObject : MonoBehaviour
{
    private AudioSource myAudioSource;
    private Coroutine coroutine;

    private void OnEnable()
    {
        if (myAudioSource == null)
        {
            myAudioSource = GetComponent<AudioSource>();
        }

        // PlayClip assigns the new clip before activating, so this plays that clip.
        if (!myAudioSource.isPlaying)
        {
            myAudioSource.Play();
        }

        if (myAudioSource.clip != null)
        {
            coroutine = StartCoroutine(WaitForClip());
        }
    }

    private IEnumerator WaitForClip()
    {
        yield return new WaitForSeconds(myAudioSource.clip.length);

        myAudioSource.Stop();
        AudioPool.AddAudioQueue(gameObject);
    }

    private void OnDisable()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            coroutine = null;
        }
    }
}
