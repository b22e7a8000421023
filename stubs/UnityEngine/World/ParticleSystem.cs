// Stand-in for UnityEngine (the game engine), not the engine itself: the particle system and its main module (nothing is simulated).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear = 0,
        StopEmitting = 1
    }

    public enum ParticleSystemStopAction
    {
        Callback = 3
    }

    public enum ParticleSystemGradientMode
    {
        Color = 0
    }

    /// <summary>
    /// Keeps its play state: playing until Stop (a non-looping system does not end by itself here;
    /// the host ends it with Contacts.ParticleSystemStopped). Emit adds to particleCount, which
    /// only a clearing stop empties.
    /// </summary>
    public class ParticleSystem : Component
    {
        private bool playing;
        private bool paused;
        private int particles;
        private bool mainLoop = true;
        private float mainDuration = 5f;
        private ParticleSystemStopAction mainStopAction;
        private MinMaxGradient mainStartColor = new MinMaxGradient(Color.white);

        public bool isPlaying
        {
            get { return playing && !paused; }
        }

        public bool isPaused
        {
            get { return paused; }
        }

        public bool isStopped
        {
            get { return !playing; }
        }

        public int particleCount
        {
            get { return particles; }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.playing = true;
                ps.paused = false;
            }
        }

        public void Pause(bool withChildren = true)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.paused = ps.playing;
            }
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                // Here both stop behaviours end playing at once, so isPlaying turns false and
                // isStopped turns true even while particles remain. In Unity, a system stopped
                // with StopEmitting still counts as playing until its remaining particles have
                // died.
                ps.playing = false;
                ps.paused = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
                {
                    ps.particles = 0;
                }
            }
        }

        public void Emit(int count)
        {
            particles += Math.Max(0, count);
        }

        private List<ParticleSystem> Systems(bool withChildren)
        {
            List<ParticleSystem> list = new List<ParticleSystem>();
            list.Add(this);
            if (withChildren)
            {
                foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
                {
                    if (ps != this)
                    {
                        list.Add(ps);
                    }
                }
            }
            return list;
        }

        /// <summary>A handle onto the system: setting a property changes the system.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool loop
            {
                get { return system.mainLoop; }
                set { system.mainLoop = value; }
            }

            public float duration
            {
                get { return system.mainDuration; }
                set { system.mainDuration = value; }
            }

            public ParticleSystemStopAction stopAction
            {
                get { return system.mainStopAction; }
                set { system.mainStopAction = value; }
            }

            public MinMaxGradient startColor
            {
                get { return system.mainStartColor; }
                set { system.mainStartColor = value; }
            }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
                mode = ParticleSystemGradientMode.Color;
                this.color = color;
            }

            public ParticleSystemGradientMode mode { get; set; }
            public Color color { get; set; }
        }
    }
}
