// Stand-in for UnityEngine.Audio (the game engine's mixer), not the engine itself: mixers keep their exposed float parameters; groups are routing targets.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    /// <summary>SetFloat keeps the value (and returns true); GetFloat reads it back, false for a name never set.</summary>
    public class AudioMixer : Object
    {
        // Replaced, never changed in place, so a copied mixer does not share it.
        private Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            Dictionary<string, float> copy = new Dictionary<string, float>(parameters);
            copy[name] = value;
            parameters = copy;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
    }
}
