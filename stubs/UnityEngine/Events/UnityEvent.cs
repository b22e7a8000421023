// Stand-in for UnityEngine (the game engine), not the engine itself: UnityEvent and UnityAction, listeners added at run time or set in the editor.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners added by code are not serialized, so a copy made by Instantiate starts without them. Persistent
    /// listeners (set in the editor) are serialized: a copy gets them, pointed at the copied objects.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> listeners;
        private List<UnityAction> persistentCalls;

        public void AddListener(UnityAction call)
        {
            (listeners ??= new List<UnityAction>()).Add(call);
        }

        /// <summary>Stand-in only: what the editor does when a listener is set on the event in a scene or prefab file.</summary>
        public void AddPersistentListener(UnityAction call)
        {
            (persistentCalls ??= new List<UnityAction>()).Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in persistentCalls?.ToArray() ?? new UnityAction[0])
            {
                call();
            }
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
