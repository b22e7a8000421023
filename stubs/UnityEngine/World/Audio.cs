// Stand-in for UnityEngine (the game engine), not the engine itself: audio sources, clips and the listener (nothing is heard).
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>A clip of a given length; the host and tests make them with Create.</summary>
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }

        public float length
        {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.frequency = frequency;
            return clip;
        }
    }

    /// <summary>
    /// Keeps its settings. isPlaying is true after Play until Stop or Pause, or until the clip's
    /// length has passed in game time (Time.time, sped up by pitch) unless it loops; it is worked
    /// out when read. A source without a clip, disabled or on an inactive object does not play.
    /// Play on a paused source resumes it. Play-on-awake is not modelled: the host calls Play.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool playing;
        private bool paused;
        private float startedAt;      // Time.time when playback last (re)started
        private float startPosition;  // clip position at that moment (also the paused position)

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!playing || paused || clip == null || !enabled || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                return loop || Position() < clip.length;
            }
        }

        /// <summary>Playback position in seconds; setting it seeks (or sets where Play starts).</summary>
        public float time
        {
            set
            {
                startPosition = value;
                startedAt = Time.time;
            }
        }

        public void Play()
        {
            if (paused)
            {
                UnPause();
                return;
            }
            if (clip == null || !enabled || !gameObject.activeInHierarchy)
            {
                return;
            }
            if (playing)
            {
                startPosition = 0f;
            }
            playing = true;
            startedAt = Time.time;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            startPosition = 0f;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                startPosition = Position();
                paused = true;
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                startedAt = Time.time;
            }
        }

        private float Position()
        {
            return startPosition + (Time.time - startedAt) * pitch;
        }
    }

    public class AudioListener : Behaviour
    {
        static AudioListener()
        {
            EngineLoop.OnReset += () => volume = 1f;
        }

        public static float volume { get; set; } = 1f;
    }
}
