/*
 * Starts the attached AudioSource at a random point in its clip and snaps the SteamVR view to
 * black, then fades it to clear over 7 seconds. When fadeintime is positive, Update ramps the
 * volume from near zero up to the inspector volume over that many seconds.
 */
using UnityEngine;
using Valve.VR;

public class AmbientSound : MonoBehaviour
{
    public bool fadeblack = false;
    AudioSource s;

    public float fadeintime;
    float t;
    float vol;

    void Start()
    {
        AudioListener.volume = 1;
        s = GetComponent<AudioSource>();
        s.time = Random.Range(0f, s.clip.length);
        if (fadeintime > 0)
            t = 0;
        // vol keeps the configured volume as the fade target; with fadeintime 4, t grows by
        // deltaTime/4 each frame and the volume reaches full after about 4 seconds.
        vol = s.volume;
        // The zero-duration black fade must come first so the following 7-second fade starts from
        // black rather than from the current colour.
        SteamVR_Fade.Start(Color.black, 0);
        SteamVR_Fade.Start(Color.clear, 7);
    }

    void Update()
    {
        if (fadeintime > 0 && t < 1)
        {
            t += Time.deltaTime / fadeintime;
            s.volume = t * vol;
        }
    }
}
