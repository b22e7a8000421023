// Stand-in for UnityEngine.Video (the engine's video playback), not the engine itself: VideoClip and a VideoPlayer that keeps its state; nothing is shown.
using System;

namespace UnityEngine.Video
{
    public class VideoClip : UnityEngine.Object
    {
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        /// <summary>Raised when the clip reaches its end; the stand-in raises it from RaiseEnd.</summary>
        [field: NonSerialized]
        public event EventHandler loopPointReached;

        public VideoClip clip { get; set; }

        private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        /// <summary>Stand-in only: the host or a test says the clip has played to its end.</summary>
        public void RaiseEnd()
        {
            playing = false;
            loopPointReached?.Invoke(this);
        }
    }
}
