// Stand-in for UnityEngine.Video (the engine's video playback), not the engine itself: VideoClip and a VideoPlayer that keeps its state; nothing is shown.
namespace UnityEngine.Video
{
    public class VideoClip : UnityEngine.Object
    {
    }

    public class VideoPlayer : Behaviour
    {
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
    }
}
