// Stand-in for Unity Analytics, UnityEngine.Analytics (the members the game calls): a custom event is logged with its parameters.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled,
        TooManyItems,
        SizeLimitReached,
        TooManyRequests,
        InvalidData,
        UnsupportedPlatform
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName))
            {
                return AnalyticsResult.InvalidData;
            }
            string parameters = eventData == null ? string.Empty : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            // Here the event is only written to the log; Unity Analytics sends it to its service.
            Debug.Log("Analytics event " + customEventName + ": " + parameters);
            return AnalyticsResult.Ok;
        }
    }
}
