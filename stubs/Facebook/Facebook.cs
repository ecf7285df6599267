// Stand-in for the Facebook SDK (Facebook.Unity, Facebook.Unity.Example.MenuBase): calls recorded through Debug.Log; there is no Graph API to reach.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public enum HttpMethod { GET }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult { }

    internal class GraphResult : IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
    }

    public static class FB
    {
        public static void Init() => Debug.Log("[Facebook] init");

        /// <summary>The stand-in has no network: the callback gets the error the SDK gives when a request cannot be sent.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Debug.Log("[Facebook] API " + method + " " + query + " {" + string.Join(", ", (formData ?? new Dictionary<string, string>()).Select(p => p.Key + "=" + p.Value)) + "}");
            callback?.Invoke(new GraphResult { Error = "No network connection", RawResult = "" });
        }
    }
}

namespace Facebook.Unity.Example
{
    /// <summary>The SDK's sample menu base: a screen that draws its buttons and logs results.</summary>
    public abstract class MenuBase : MonoBehaviour
    {
        protected abstract void GetGui();

        protected void GUIHorizontal(Action first, Action second)
        {
            first();
            second();
        }

        protected void LogResult(IResult result) =>
            Debug.Log("[Facebook] result " + (result == null ? "null" : !string.IsNullOrEmpty(result.Error) ? "error: " + result.Error : result.Cancelled ? "cancelled" : result.RawResult));
    }
}
