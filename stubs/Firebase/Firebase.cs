// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics, Firebase.Crashlytics): events and crash logs recorded through Debug.Log.
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public sealed class FirebaseApp
    {
        /// <summary>
        /// Here this always completes at once with Available; the real Firebase call checks, and
        /// may try to fix, the device's dependencies and can report other statuses.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            Debug.Log("[Firebase] dependencies available");
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; }
        public object Value { get; }

        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }

        public override string ToString() => Name + "=" + Value;
    }

    public static class FirebaseAnalytics
    {
        public const string ParameterLevelName = "level_name";

        public static void LogEvent(string name, params Parameter[] parameters) =>
            Debug.Log("[Firebase] event " + name + " {" + string.Join(", ", (parameters ?? new Parameter[0]).Select(p => p?.ToString())) + "}");
    }
}

namespace Firebase.Crashlytics
{
    public static class Crashlytics
    {
        public static void Log(string message) => Debug.Log("[Crashlytics] " + message);
    }
}
