/*
 * Sends two Unity Analytics custom events: WorldMap with no data, and MapLevel carrying
 * GameConstants.MapLevelNo under the key MapLevelNo.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// The world map's analytics events.
/// </summary>
public static class AnalyticConstants
{
    public static void InitalCalls()
    {
        Analytics.CustomEvent("WorldMap");
    }

    public static void UpdateAnalytics()
    {
        Analytics.CustomEvent("MapLevel", new Dictionary<string, object> { { "MapLevelNo", GameConstants.MapLevelNo } });
    }
}
