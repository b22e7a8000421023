/*
 * Keeps a static queue of inactive audio objects so clips can play at a position without a new
 * instantiate each time. StartUp must run first: it stores the prefab and fills the queue with ten
 * inactive copies. PlayClip activates a queued object, and that object's AudioPoolObject requeues
 * it once its clip's length has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AudioPool
{
    public static Queue<GameObject> AudioQueue;
    private static GameObject audioPrefab;

    public static void AddAudioQueue(GameObject incomingObject)
    {
        incomingObject.SetActive(false);
        AudioQueue.Enqueue(incomingObject);
    }

    /// <summary>
    /// Dequeue throws on an empty queue, so PlayClip checks Count before calling this.
    /// </summary>
    public static GameObject RemoveAudioQueue()
    {
        GameObject gameObject = AudioQueue.Dequeue();
        gameObject.SetActive(true);
        return gameObject;
    }

    public static void StartUp(GameObject audioObject)
    {
        audioPrefab = audioObject;
        AudioQueue = new Queue<GameObject>();

        for (int i = 0; i < 10; i++)
        {
            AddAudioQueue(GameObject.Instantiate(audioObject, Vector3.zero, Quaternion.identity));
        }
    }

    public static void PlayClip(AudioClip audioClip, Vector3 position)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("Played Audio Clip: " + audioClip.name);
        }

        if (AudioQueue.Count > 0)
        {
            // Set before the object wakes, so AudioPoolObject waits out this clip and not the last one.
            AudioQueue.Peek().GetComponent<AudioSource>().clip = audioClip;
            GameObject gameObject = RemoveAudioQueue();
            gameObject.transform.position = position;
            gameObject.GetComponent<AudioSource>().clip = audioClip;
            gameObject.GetComponent<AudioSource>().Play();
        }
        else
        {
            AddAudioQueue(GameObject.Instantiate(audioPrefab, Vector3.zero, Quaternion.identity));
            // The queue now holds one object, so this call takes the first branch.
            PlayClip(audioClip, position);
        }
    }
}
