// Stand-in host API (host: members only; the game never calls them): points the engine at its asset and data
// folders, steps frames, pauses and quits the application.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>host: every line logged through Debug since the last reset.</summary>
        public static readonly List<string> Logs = new List<string>();
        /// <summary>host: also print logged lines to the console.</summary>
        public static bool LogToConsole = true;
        /// <summary>host: rethrow exceptions raised inside engine messages and coroutines instead of only logging them.</summary>
        public static bool ThrowExceptions;
        /// <summary>host: the default frame length.</summary>
        public const float FrameTime = 1f / 60f;

        /// <summary>host: the folder that stands for Assets/Resources.</summary>
        public static string AssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>host: Application.persistentDataPath.</summary>
        public static string DataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-data");

        public static event Action<string> Logged;

        internal static void Log(string line)
        {
            Logs.Add(line);
            Logged?.Invoke(line);
            if (LogToConsole) Console.WriteLine(line);
        }

        /// <summary>host: quits what runs, then clears every object, scene, asset cache, timer and the time itself.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Resources.ClearCache();
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.Reload();
            Time.Reset();
            Input.Reset();
            Logs.Clear();
        }

        /// <summary>host: one frame of the given length.</summary>
        public static void Step(float dt = FrameTime) => Engine.Frame(dt);

        /// <summary>host: runs frames for the given engine-independent seconds.</summary>
        public static void RunFor(float seconds, float dt = FrameTime)
        {
            var frames = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4));
            for (int i = 0; i < frames; i++) Step(dt);
        }

        /// <summary>host: runs frames until the condition holds; false when the timeout ran out first.</summary>
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds = 30f, float dt = FrameTime)
        {
            for (float t = 0; t <= timeoutSeconds; t += dt)
            {
                if (condition()) return true;
                Step(dt);
            }
            return condition();
        }

        /// <summary>host: the application goes to the background (OnApplicationPause(true)).</summary>
        public static void Pause() => Engine.Broadcast("OnApplicationPause", true);

        /// <summary>host: the application comes back (OnApplicationPause(false)).</summary>
        public static void Resume() => Engine.Broadcast("OnApplicationPause", false);

        /// <summary>host: OnApplicationQuit to every object, then everything is destroyed; same as Reset.</summary>
        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit");
            Reset();
        }

        /// <summary>host: a key goes down this frame (Input.GetKeyDown).</summary>
        public static void PressKey(KeyCode key) => Input.Press(key);

        internal static void AddTicker(Action tick) => Engine.tickers.Add(tick);
        internal static void AddLateTicker(Action tick) => Engine.lateTickers.Add(tick);

        /// <summary>Library stand-ins clear their own state here when the host resets.</summary>
        internal static void OnReset(Action clear) => Engine.ResettingAdd(clear);
    }
}
