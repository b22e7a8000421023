/*
 * Runs one fire. On creation it raises the fire alarm, gathers its particle objects, dims the
 * tagged scene lights, turns on the alarm lights and adds itself to a static fire count.
 * Extinguisher particles hitting it raise a hit counter, and Update shrinks every flame toward a
 * size in proportion to the hits still needed. When the flames are nearly gone the fire leaves the
 * count, and the fire that sees the count at zero switches the alarm off and restores the saved
 * light intensities. Pause and unpause events from the game manager pause and replay the particle
 * systems.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    [SerializeField] int particlesCountToExtinguish = 0;
    int particlesCollided = 0;
    [SerializeField] float peakScale;
    float desiredScale = 0;
    System.Collections.Generic.List<GameObject> particles;
    Vector3 destroyScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
    bool destroySelf = false;
    /// <summary>
    /// Shared by every fire; reaching zero, in Update or OnDestroy, is what resets the alarm and
    /// the lights.
    /// </summary>
    private static int firesCurrently = 0;
    GameObject[] fireAlarms;
    GameObject[] lights;
    /// <summary>
    /// Filled by the first fire to hold the original light levels, so fires burning with it don't
    /// store the already dimmed 0.2 value; cleared when the last fire is gone.
    /// </summary>
    public static float[] intensities;

    //audio
    AudioSource myAudioSource;

    private void OnEnable()
    {
        //remove if one already exist
        Operator.GetGameManager().PauseGameHandler -= PauseParticle;
        // Unsubscribing first keeps a re-enabled fire from being added to the events twice.
        Operator.GetGameManager().UnPauseGameHandler -= StartParticle;

        Operator.GetGameManager().PauseGameHandler += PauseParticle;
        Operator.GetGameManager().UnPauseGameHandler += StartParticle;
    }

    private void Awake()
    {
        Operator.TurnOnFireAlarm();
        particles = new System.Collections.Generic.List<GameObject>();
        desiredScale = peakScale;
        // Only grandchildren are collected, so particle objects must sit two levels under the
        // fire; the direct children are neither scaled nor paused.
        for(int i = 0; i < transform.childCount; i++)
        {
            for(int k = 0; k < transform.GetChild(i).childCount; k++)
            {
                particles.Add(transform.GetChild(i).GetChild(k).gameObject);
            }
            
        }
        fireAlarms = GameObject.FindGameObjectsWithTag("Fire Alarm");
        lights = GameObject.FindGameObjectsWithTag("Light");
        if(intensities == null)
        {
            intensities = new float[lights.Length];
            for (int i = 0; i < intensities.Length; i++)
            {
                intensities[i] = lights[i].GetComponent<Light>().intensity;
                lights[i].GetComponent<Light>().intensity = 0.2f;
            }
        }
        
        foreach (GameObject fireAlarm in fireAlarms)
        {
            fireAlarm.GetComponent<Light>().enabled = true;
        }
        firesCurrently++;

        myAudioSource = GetComponent<AudioSource>();

    }

    // Start is called before the first frame update
    void Start()
    {
        //start fire clip
        AudioPool.PlayClip(Resources.Load("Audio Clips/FIN_Fire_Start_01") as AudioClip, transform.position);

        StartCoroutine(VolumeLerp());
    }

    // Called when particle hit a game object.
    private void OnParticleCollision(GameObject other)
    {
        if (!Operator.GetGameManager().Paused())
        {
            if (other.CompareTag("Fire Extinguisher"))
            {
                // The post-increment compares the count as it stood before this hit.
                if (particlesCollided++ > particlesCountToExtinguish)
                {
                    desiredScale = 0;
                }
            }
        }
        
    }

    void Update()
    {
        // Mathf.Lerp clamps its fraction to 0..1, so with 10 hits needed and 5 landed the flames
        // aim for 0.05, and at 10 or more hits they aim for 0.
        float newparticlescale = Mathf.Lerp(0, 0.1f,
            ((float)(particlesCountToExtinguish - particlesCollided) / (float)particlesCountToExtinguish));

        foreach (GameObject particle in particles)
        {
            // Each frame the scale moves a deltaTime*10 share of the way to the target, so flames
            // shrink smoothly and cross the 0.0001 threshold once the target has dropped to 0.
            particle.transform.localScale = Vector3.Lerp(particle.transform.localScale,
                new Vector3(newparticlescale, newparticlescale, newparticlescale), Time.deltaTime * 10);
            if(particle.transform.localScale.x <= destroyScale.x)
            {
                destroySelf = true;
                
            }
        }
        if (destroySelf)
        {
            firesCurrently--;
        }
        // Every fire checks the shared count, so the restore runs in whichever fire's Update sees
        // zero; setting intensities to null lets the next fire capture fresh light levels.
        if(firesCurrently == 0)
        {
            Operator.TurnOffFireAlarm();
            foreach (GameObject fireAlarm in fireAlarms)
            {
                fireAlarm.GetComponent<Light>().enabled = false;
            }
            for(int i = 0; i < lights.Length; i++)
            {
                lights[i].GetComponent<Light>().intensity = intensities[i];
            }
            intensities = null;
        }
        if (destroySelf)
        {
           Destroy(gameObject);
        }

    }




    private System.Collections.IEnumerator VolumeLerp()
    {
        float volume = 0;

        while (volume < 1.0f)
        {
            // Each step raises the volume by a deltaTime share of the gap to 1: at 0.02 it goes 0,
            // 0.02, 0.0396.
            yield return new WaitForSeconds(Time.deltaTime);
            volume = Mathf.Lerp(volume, 1.0f, Time.deltaTime);
            myAudioSource.volume = volume;
        }
    }

    public void StartParticle()
    {


        foreach (GameObject particle in particles)
        {
            particle.GetComponent<ParticleSystem>().Play();
        }
    }

    public void PauseParticle()
    {
        foreach (GameObject particle in particles)
        {
            particle.GetComponent<ParticleSystem>().Pause();
        }
    }

    private void OnDisable()
    {
        

        Operator.GetGameManager().PauseGameHandler -= PauseParticle;
        Operator.GetGameManager().UnPauseGameHandler -= StartParticle;
    }

    /// <summary>
    /// A fire that goes with its scene, not put out, still leaves the count, so the next level's
    /// fires can turn the alarm off again.
    /// </summary>
    private void OnDestroy()
    {
        // A fire that put itself out already left the count in Update, so only the other fires
        // decrement here.
        if (!destroySelf && --firesCurrently == 0)
        {
            intensities = null;
        }
    }
}
