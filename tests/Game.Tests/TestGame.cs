using System;
using System.IO;
using System.Linq;
using LanroTra.Systems;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the game the way the example host does, in a fresh data folder, with the engine stand-in.</summary>
    public static class TestGame
    {
        public static string DataPath { get; private set; }

        public static string NewDataPath() =>
            Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        /// <summary>Quits what runs, then starts the game from the given (or a fresh) data folder and runs it for the given seconds.</summary>
        public static Galnono Start(string dataPath = null, float seconds = 3f)
        {
            EngineHost.Quit();
            EngineHost.LogToConsole = false;
            EngineHost.ThrowExceptions = true;
            EngineHost.AssetsPath = Path.Combine(AppContext.BaseDirectory, "Resources");
            EngineHost.DataPath = DataPath = dataPath ?? NewDataPath();
            UnityEngine.Random.InitState(7);
            var galnono = Galnono.Instance;
            EngineHost.RunFor(seconds);
            return galnono;
        }

        /// <summary>Quits and starts again from the same data folder.</summary>
        public static Galnono Restart(float seconds = 3f) => Start(DataPath, seconds);

        public static bool Logged(string text) => EngineHost.Logs.Exists(l => l.Contains(text));

        /// <summary>Clicks the active button whose object is named NAME or ends the path PARENT/NAME, as the example host does, then runs a second.</summary>
        public static void Click(string path)
        {
            UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>().First(b => PathOf(b.transform).EndsWith("/" + path)).onClick.Invoke();
            EngineHost.RunFor(1f);
        }

        private static string PathOf(Transform t) => t == null ? "" : PathOf(t.parent) + "/" + t.name;
    }
}
