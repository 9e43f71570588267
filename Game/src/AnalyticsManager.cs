using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Sends the game's events to the analytics service.
/// </summary>
public class AnalyticsManager
{
    private static AnalyticsManager s_instance;

    public static AnalyticsManager Instance
    {
        get { return s_instance ?? (s_instance = new AnalyticsManager()); }
    }

    public void LogCustomEvent(string eventName, string value)
    {
        Analytics.CustomEvent(eventName, new Dictionary<string, object> { { "value", value } });
    }
}
