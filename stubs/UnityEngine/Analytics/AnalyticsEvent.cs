// Stand-in for UnityEngine.Analytics (the engine's analytics service), not the service itself: events are recorded in memory and printed, never sent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok = 0
    }

    public static class AnalyticsEvent
    {
        /// <summary>Stand-in only: every event sent since the last EngineLoop.Reset, in order.</summary>
        public static readonly List<(string name, Dictionary<string, object> parameters)> Recorded =
            new List<(string name, Dictionary<string, object> parameters)>();

        static AnalyticsEvent()
        {
            EngineLoop.OnReset += () => Recorded.Clear();
        }

        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            return Record(customEventName, eventData, -1);
        }

        public static AnalyticsResult GameStart(IDictionary<string, object> eventData = null)
        {
            return Record("game_start", eventData, -1);
        }

        public static AnalyticsResult GameOver(IDictionary<string, object> eventData = null)
        {
            return Record("game_over", eventData, -1);
        }

        public static AnalyticsResult LevelStart(int levelIndex, IDictionary<string, object> eventData = null)
        {
            return Record("level_start", eventData, levelIndex);
        }

        public static AnalyticsResult LevelComplete(int levelIndex, IDictionary<string, object> eventData = null)
        {
            return Record("level_complete", eventData, levelIndex);
        }

        public static AnalyticsResult LevelFail(int levelIndex, IDictionary<string, object> eventData = null)
        {
            return Record("level_fail", eventData, levelIndex);
        }

        public static AnalyticsResult LevelQuit(int levelIndex, IDictionary<string, object> eventData = null)
        {
            return Record("level_quit", eventData, levelIndex);
        }

        private static AnalyticsResult Record(string name, IDictionary<string, object> eventData, int levelIndex)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            if (levelIndex >= 0)
            {
                parameters["level_index"] = levelIndex;
            }
            if (eventData != null)
            {
                foreach (KeyValuePair<string, object> pair in eventData)
                {
                    parameters[pair.Key] = pair.Value;
                }
            }
            Recorded.Add((name, parameters));

            List<string> shown = new List<string>();
            foreach (KeyValuePair<string, object> pair in parameters)
            {
                shown.Add(pair.Key + "=" + pair.Value);
            }
            Console.WriteLine("[Analytics] " + name + " {" + string.Join(", ", shown) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
