// Stand-in for the Unity engine (UnityEngine.Analytics): Analytics.CustomEvent printing a line, plain implementation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0 }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(kv => kv.Key + "=" + kv.Value));
            Console.Out.WriteLine("Analytics: " + customEventName + (data.Length > 0 ? " " + data : ""));
            // Always Ok in this stub; Unity Analytics can return other results, such as
            // AnalyticsDisabled or NotInitialized.
            return AnalyticsResult.Ok;
        }
    }
}
