// Stand-in for UnityEngine (the game engine), not the engine itself: coroutines, the yield instructions and Invoke scheduling.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine; yield it to wait until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object waitingFor;
        internal double resumeAt;
        internal int yieldFrame;
        internal long yieldStamp;

        internal Coroutine()
        {
        }
    }

    /// <summary>Waits this many seconds of game (scaled) time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Resumes at the end of the frame, after LateUpdate.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Resumes after the next FixedUpdate.</summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>A wait that lasts while keepWaiting is true (checked once a frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    /// <summary>A scene load or unload that advances over frames (see SceneManager).</summary>
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }

        public bool isDone { get; internal set; }

        /// <summary>While false, a scene load stops at progress 0.9 (and holds up the operations queued after it).</summary>
        public bool allowSceneActivation { get; set; } = true;

        internal AsyncOperation()
        {
        }
    }

    /// <summary>Runs the coroutines in the frame loop's phases.</summary>
    internal static class Coroutines
    {
        internal enum Phase
        {
            Fixed,
            Frame,
            EndOfFrame
        }

        private static readonly List<Coroutine> running = new List<Coroutine>();
        private static long stamp;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            running.Add(c);
            Resume(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            c.done = true;
            Engine.RemoveRef(running, c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (ReferenceEquals(c.owner, owner))
                {
                    Stop(c);
                }
            }
        }

        internal static void Clear()
        {
            running.Clear();
        }

        // Steps the routine to its next yield and notes what it waits for.
        private static void Resume(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch
            {
                // The exception is rethrown to whoever stepped the routine: StartCoroutine, or Run
                // and so the frame loop. The coroutines, Invokes and messages after it in that
                // frame are then skipped. The engine instead logs the exception, ends only this
                // coroutine and goes on with the frame.
                Stop(c);
                throw;
            }
            if (!more)
            {
                Stop(c);
                // Whoever waits on this coroutine goes on right away, as in the engine.
                foreach (Coroutine waiter in running.ToArray())
                {
                    if (!waiter.done && ReferenceEquals(waiter.waitingFor, c))
                    {
                        Resume(waiter);
                    }
                }
                return;
            }
            object wait = c.routine.Current;
            if (wait is IEnumerator nested && !(wait is CustomYieldInstruction))
            {
                wait = Start(c.owner, nested);
            }
            c.waitingFor = wait;
            if (wait is WaitForSeconds seconds)
            {
                c.resumeAt = Time.timeDouble + seconds.seconds;
            }
            c.yieldFrame = Time.frameCount;
            c.yieldStamp = ++stamp;
        }

        /// <summary>Resumes every coroutine whose wait is over in this phase (only waits begun before the phase started).</summary>
        internal static void Run(Phase phase)
        {
            long phaseStamp = stamp;
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && c.yieldStamp <= phaseStamp && IsReady(c, phase))
                {
                    Resume(c);
                }
            }
        }

        private static bool IsReady(Coroutine c, Phase phase)
        {
            object wait = c.waitingFor;
            if (wait is WaitForFixedUpdate)
            {
                return phase == Phase.Fixed;
            }
            if (wait is WaitForEndOfFrame)
            {
                return phase == Phase.EndOfFrame;
            }
            if (phase != Phase.Frame)
            {
                return false;
            }
            if (wait is Coroutine inner)
            {
                return inner.done;
            }
            if (c.yieldFrame >= Time.frameCount)
            {
                return false;
            }
            if (wait is WaitForSeconds)
            {
                return Time.timeDouble + 1e-6 >= c.resumeAt;
            }
            if (wait is CustomYieldInstruction custom)
            {
                return !custom.keepWaiting;
            }
            if (wait is AsyncOperation operation)
            {
                return operation.isDone;
            }
            return true;
        }
    }

    /// <summary>Pending Invoke calls.</summary>
    internal static class Invokes
    {
        private sealed class Pending
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal bool cancelled;
        }

        private static readonly List<Pending> pending = new List<Pending>();

        internal static void Add(MonoBehaviour owner, string method, float time)
        {
            Pending p = new Pending();
            p.owner = owner;
            p.method = method;
            p.due = Time.timeDouble + time;
            pending.Add(p);
        }

        internal static void Cancel(MonoBehaviour owner)
        {
            foreach (Pending p in pending)
            {
                if (ReferenceEquals(p.owner, owner))
                {
                    p.cancelled = true;
                }
            }
            pending.RemoveAll(p => p.cancelled);
        }

        internal static void Clear()
        {
            pending.Clear();
        }

        internal static void Run()
        {
            foreach (Pending p in pending.ToArray())
            {
                if (p.cancelled || Time.timeDouble + 1e-6 < p.due)
                {
                    continue;
                }
                p.cancelled = true;
                pending.RemoveAll(x => x.cancelled);
                if (!p.owner.destroyed)
                {
                    if (Engine.FindMethod(p.owner.GetType(), p.method, 0) == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
                    }
                    else
                    {
                        // An exception from the method comes out of Run and the frame loop, and
                        // calls that were also due stay pending until the next Run. The engine
                        // instead logs the exception and goes on.
                        Engine.Call(p.owner, p.method);
                    }
                }
            }
        }
    }
}
