// Stand-in for the GameAnalytics SDK: initialising and design events print a line each.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GameAnalytics
    {
        public static void Initialize()
        {
            Debug.Log("GameAnalytics initialized");
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GameAnalytics design event " + eventName + " " + eventValue);
        }
    }
}
