// Stand-in for UnityEngine (the game engine), not the engine itself: UnityEvent and UnityAction, listeners added at run time.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Listeners added by code are not serialized, so a copy made by Instantiate starts without them.</summary>
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> listeners;

        public void AddListener(UnityAction call)
        {
            (listeners ??= new List<UnityAction>()).Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            listeners?.Remove(call);
        }

        public void Invoke()
        {
            if (listeners == null)
            {
                return;
            }
            // A copy, so a listener may add or remove listeners while the event runs.
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> listeners;

        public void AddListener(UnityAction<T0> call)
        {
            (listeners ??= new List<UnityAction<T0>>()).Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners?.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            if (listeners == null)
            {
                return;
            }
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
