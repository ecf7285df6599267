// The host: plays the engine's part for the game. Points the engine stand-in at src/Resources and a data folder,
// starts the game through Galnono.Instance, steps frames and turns its commands into input.
using System;
using System.IO;
using LanroTra.Systems;
using UnityEngine;

internal static class Program
{
    private static int Main(string[] args)
    {
        var data = Path.Combine(AppContext.BaseDirectory, "data");
        int i = 0;
        for (; i < args.Length && args[i].StartsWith("--"); i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--fresh" && Directory.Exists(data)) Directory.Delete(data, true);
        }
        EngineHost.AssetsPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        EngineHost.DataPath = data;
        Start();
        if (i >= args.Length) EngineHost.RunFor(3f);
        for (; i < args.Length; i++)
        {
            var cmd = args[i];
            Console.WriteLine($"> {cmd}");
            switch (cmd)
            {
                case "run": EngineHost.RunFor(float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "pause": EngineHost.Pause(); EngineHost.Step(); break;
                case "resume": EngineHost.Resume(); EngineHost.Step(); break;
                case "restart": EngineHost.Quit(); Start(); break;
                case "quit": EngineHost.Quit(); return 0;
                default: Console.WriteLine($"unknown command '{cmd}'"); return 2;
            }
        }
        EngineHost.Quit();
        return 0;
    }

    private static void Start()
    {
        Console.WriteLine($"[host] start, data folder {EngineHost.DataPath}");
        var galnono = Galnono.Instance;
        EngineHost.Step();
    }
}
