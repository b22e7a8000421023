// Stand-in for UnityEngine (the game engine), not the engine itself: PlayerPrefs, kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>Saved preferences. Read from PlayerPrefs.txt (lines "key=value") on first use; written back at the end of a frame that changed them.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, float> values;
        private static bool dirty;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, float> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, float>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int split = line.LastIndexOf('=');
                            if (split > 0 && float.TryParse(line.Substring(split + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                            {
                                values[line.Substring(0, split)] = value;
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out float value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            // The same value again changes nothing to write.
            if (Values.TryGetValue(key, out float old) && old.Equals(value))
            {
                return;
            }
            Values[key] = value;
            dirty = true;
        }

        internal static void Flush()
        {
            if (!dirty)
            {
                return;
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, float> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value.ToString("R", CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(FilePath, lines);
            dirty = false;
        }

        // Saves, then forgets the cache so the next use reads the (maybe other) folder again.
        internal static void Reset()
        {
            Flush();
            values = null;
        }
    }
}
