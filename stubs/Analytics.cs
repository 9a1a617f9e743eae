// Stand-in for Unity Analytics (UnityEngine.Analytics, a service, not rebuilt): written for this project; only the members the game's code calls.
// Each event is kept in memory (Events, for the host and tests) and logged.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events =
            new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            var data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Debug.Log("Analytics: " + customEventName + " {" + data + "}");
            return AnalyticsResult.Ok;
        }
    }
}
