// Stand-in for Unity Analytics (UnityEngine.Analytics): not Unity's code; it prints each event instead of sending it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var data = eventData == null ? "" : " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value));
            Engine.Output("[analytics] " + customEventName + data);
            return AnalyticsResult.Ok;
        }
    }
}
