// Stand-in for SteamVR's input system (a device plug-in), not SteamVR itself: input sources and the actions, whose states the host or a test sets per source.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valve.VR
{
    public enum SteamVR_Input_Sources
    {
        Any,
        LeftHand,
        RightHand,
    }

    public static class SteamVR_Input
    {
        /// <summary>The default action set; replaced by a fresh one (all released) on EngineLoop.Reset.</summary>
        public static SteamVR_Input_ActionSet_default _default = new SteamVR_Input_ActionSet_default();

        static SteamVR_Input()
        {
            EngineLoop.OnReset += () => _default = new SteamVR_Input_ActionSet_default();
        }
    }

    public class SteamVR_Input_ActionSet_default
    {
        public class InActions
        {
            public SteamVR_Action_Boolean GrabPinch = new SteamVR_Action_Boolean();
        }

        public InActions inActions = new InActions();
    }

    public class SteamVR_Action_Boolean
    {
        private class SourceState
        {
            public bool state;
            public int changedFrame;
            public int seenFrame = -1;
        }

        private readonly Dictionary<SteamVR_Input_Sources, SourceState> states = new Dictionary<SteamVR_Input_Sources, SourceState>();

        /// <summary>
        /// Stand-in only: presses (true) or releases (false) the action on that source. The change shows in
        /// GetStateDown/GetStateUp during the first frame that asks, the current one or the next.
        /// </summary>
        public void SetState(SteamVR_Input_Sources source, bool state)
        {
            SourceState s;
            if (!states.TryGetValue(source, out s))
            {
                s = new SourceState();
                states[source] = s;
            }
            if (s.state == state)
            {
                return;
            }
            s.state = state;
            s.changedFrame = Time.frameCount;
            s.seenFrame = -1;
        }

        public bool GetStateDown(SteamVR_Input_Sources inputSource)
        {
            return Any(inputSource, true);
        }

        public bool GetStateUp(SteamVR_Input_Sources inputSource)
        {
            return Any(inputSource, false);
        }

        private bool Any(SteamVR_Input_Sources inputSource, bool pressed)
        {
            bool result = false;
            foreach (KeyValuePair<SteamVR_Input_Sources, SourceState> pair in states)
            {
                if (inputSource == SteamVR_Input_Sources.Any || pair.Key == inputSource)
                {
                    if (pair.Value.state == pressed && ChangedThisFrame(pair.Value))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        private static bool ChangedThisFrame(SourceState s)
        {
            int frame = Time.frameCount;
            if (s.seenFrame < 0 && frame - s.changedFrame <= 1)
            {
                s.seenFrame = frame;
            }
            return s.seenFrame == frame;
        }
    }

    [Serializable]
    public class SteamVR_Action_Vibration
    {
        public struct Pulse
        {
            public SteamVR_Input_Sources inputSource;
        }

        /// <summary>Stand-in only: every pulse asked for, in order.</summary>
        [NonSerialized] public List<Pulse> Executed = new List<Pulse>();

        public void Execute(float secondsFromNow, float durationSeconds, float frequency, float amplitude, SteamVR_Input_Sources inputSource)
        {
            Pulse pulse = new Pulse();
            pulse.inputSource = inputSource;
            if (Executed == null)
            {
                Executed = new List<Pulse>();
            }
            Executed.Add(pulse);
        }
    }
}
