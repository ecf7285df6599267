// Stand-in for the GameAnalytics SDK (namespace GameAnalyticsSDK): events recorded through Debug.Log.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize() => Debug.Log("[GameAnalytics] initialize");

        public static void NewDesignEvent(string eventName) => Debug.Log("[GameAnalytics] design event " + eventName);
    }
}
