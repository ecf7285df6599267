// Stand-in for the Elephant SDK members src does not hold (namespace ElephantSDK): events recorded through Debug.Log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElephantSDK
{
    public static class Elephant
    {
        public static void Event(string type, Params param) => Debug.Log("[Elephant] event " + type + " " + param);
    }

    public class Params
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Add(string key, object value) => values[key] = value;

        public override string ToString() => "{" + string.Join(", ", values.Select(p => p.Key + "=" + p.Value)) + "}";
    }

    /// <summary>Receives what the native wrapper sends.</summary>
    public class ElephantCallback
    {
        public static ElephantCallback Instance { get; } = new ElephantCallback();

        public void CallbackDidReceiveConfigData(string key, string data) => Debug.Log("[Elephant] config " + key + " " + data);
    }

    [Serializable]
    public class ComplianceTosResponse { }

    [Serializable]
    public class ComplianceCcpaResponse { }
}
