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
        private List<ArgumentCall> argumentCalls;

        public void AddListener(UnityAction call)
        {
            (listeners ??= new List<UnityAction>()).Add(call);
        }

        /// <summary>Stand-in only: what the editor does when a listener is set on the event in a scene or prefab file.</summary>
        public void AddPersistentListener(UnityAction call)
        {
            (persistentCalls ??= new List<UnityAction>()).Add(call);
        }

        /// <summary>Stand-in only: a listener set in the editor with an int argument of its own, which it is called with.</summary>
        public void AddPersistentListener(UnityAction<int> call, int argument)
        {
            (argumentCalls ??= new List<ArgumentCall>()).Add(new ArgumentCall { call = call, argument = argument });
        }

        public void Invoke()
        {
            foreach (UnityAction call in persistentCalls?.ToArray() ?? new UnityAction[0])
            {
                call();
            }
            foreach (ArgumentCall call in argumentCalls?.ToArray() ?? new ArgumentCall[0])
            {
                call.call(call.argument);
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

        [Serializable]
        private class ArgumentCall
        {
            public UnityAction<int> call;
            public int argument;
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] private List<UnityAction<T0>> listeners;
        private List<UnityAction<T0>> persistentCalls;

        public void AddListener(UnityAction<T0> call)
        {
            (listeners ??= new List<UnityAction<T0>>()).Add(call);
        }

        /// <summary>Stand-in only: what the editor does when a listener is set on the event in a scene or prefab file.</summary>
        public void AddPersistentListener(UnityAction<T0> call)
        {
            (persistentCalls ??= new List<UnityAction<T0>>()).Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in persistentCalls?.ToArray() ?? new UnityAction<T0>[0])
            {
                call(arg0);
            }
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
