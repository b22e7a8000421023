// Stand-in for UnityEngine (the game engine), not the engine itself: the Animator, which keeps its parameters (nothing animates).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each parameter by name. Bools and triggers read back through GetBool; a trigger stays
    /// set until ResetTrigger, since no state machine runs to consume it. Unset parameters read as
    /// false / 0.
    /// </summary>
    public class Animator : Behaviour
    {
        // Replaced, never changed in place, so a copied animator does not share it.
        private Dictionary<string, float> parameters = new Dictionary<string, float>();

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value)
        {
            Set(name, value ? 1f : 0f);
        }

        public bool GetBool(string name)
        {
            return Get(name) != 0f;
        }

        public void SetTrigger(string name)
        {
            Set(name, 1f);
        }

        public void ResetTrigger(string name)
        {
            Set(name, 0f);
        }

        public void SetInteger(string name, int value)
        {
            Set(name, value);
        }

        public int GetInteger(string name)
        {
            return (int)Get(name);
        }

        private void Set(string name, float value)
        {
            Dictionary<string, float> copy = new Dictionary<string, float>(parameters);
            copy[name] = value;
            parameters = copy;
        }

        private float Get(string name)
        {
            float value;
            return parameters.TryGetValue(name, out value) ? value : 0f;
        }
    }
}
