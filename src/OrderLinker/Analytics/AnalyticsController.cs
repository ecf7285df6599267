/*
 * Sends game analytics events to the Elephant SDK. For an IAnalyticsEvent, the name is logged to
 * the Unity console, its EventParams entries are copied into an Elephant Params object, and
 * Elephant.Event is called with both. The three single-parameter overloads wrap one key and value
 * in a new EventParams and AnalyticsEvent, then follow the same path.
 */
using ElephantSDK;
using LanroTra.OrderLinker.Analytics.Events;
using LanroTra.Systems.Levels;
using UnityEngine;

namespace LanroTra.OrderLinker.Analytics
{
    public class AnalyticsController
    {
        private static LevelSystem _levelSystem;
        
        /// <summary>
        /// Fetched from LevelSystem.Instance on first read and cached in _levelSystem. While the
        /// cached value is still null, it is fetched again on every read.
        /// </summary>
        private static LevelSystem LevelSystem
        {
            get
            {
                if (_levelSystem == null)
                {
                    _levelSystem = LevelSystem.Instance;
                }

                return _levelSystem;
            }
        }
        

        public static void SendAnalyticsEvent(IAnalyticsEvent analyticsEvent)
        {
            Debug.Log($"{analyticsEvent.Name}");
            Elephant.Event(analyticsEvent.Name, ConvertToElephantParameters(analyticsEvent.Parameters));
        }

        /// <summary>
        /// Builds a new Params and adds each entry of the event's dictionary under the same key. An
        /// event with no entries yields an empty Params.
        /// </summary>
        private static Params ConvertToElephantParameters(EventParams analyticsEventParameters)
        {
            var elephantEventParameters = new Params();

            foreach (var parameter in analyticsEventParameters.Parameters)
            {
                elephantEventParameters.Add(parameter.Key, parameter.Value);
            }

            return elephantEventParameters;
        }
        
        public static void SendAnalyticsEvent(string eventName, string parameterKey, string parameterValue)
        {
            SendSingleParameterEvent(eventName, parameterKey, parameterValue);
        }
        
        public static void SendAnalyticsEvent( string eventName, string parameterKey, double parameterValue)
        {
            SendSingleParameterEvent(eventName, parameterKey, parameterValue);
        }
        
        public static void SendAnalyticsEvent(string eventName, string parameterKey, int parameterValue) {
            SendSingleParameterEvent(eventName, parameterKey, parameterValue);
        }

        /// <summary>
        /// Shared by the public overloads. The value is boxed to object, so one EventParams entry
        /// can hold a string, double or int.
        /// </summary>
        private static void SendSingleParameterEvent(string eventName, string parameterKey, object parameterValue)
        {
            var eventParams = EventParams.Create().Add(parameterKey, parameterValue);

            SendAnalyticsEvent(AnalyticsEvent.Create(eventName, eventParams));
        }

        /// <summary>
        /// Adds one to CumulativeLevelNumber, so a stored 4 gives 5.
        /// </summary>
        private static int GetCumulativeLevel()
        {
            return LevelSystem.CumulativeLevelNumber + 1;
        }

        public static void SendLevelCompleted(int cumulativeLevel, string stageName)
        {
        }
        
        public static void SendLevelStarted(int cumulativeLevel, string stageName)
        {
        }
    }
}
