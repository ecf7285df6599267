// The host: plays the engine's part for the game. Points the engine stand-in at src/Resources and a data folder,
// starts the game through Galnono.Instance, steps frames and turns its commands into finger presses and clicks.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Lean.Touch;
using LanroTra.Constants;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Synthesize;
using LanroTra.Systems.Windows;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game from the command line. Leading "--" options set up the data folder and keys, and
/// each later argument is a command run in order. Each command steps at least one frame so the game
/// can react before the next command runs.
/// </summary>
internal static class Program
{
    /// <summary>
    /// Returns 0 after "quit" or once the arguments run out, and 2 at the first unknown command.
    /// Any commands after an unknown one are not run.
    /// </summary>
    private static int Main(string[] args)
    {
        // By default the save data lives in "data" under the working directory; "--data" replaces
        // this path.
        var data = Path.Combine(Directory.GetCurrentDirectory(), "data");
        // i is shared by both loops: options stop at the first argument not starting with "--",
        // and commands start from there.
        int i = 0;
        for (; i < args.Length && args[i].StartsWith("--"); i++)
        {
            // Options apply in order, so "--data X --fresh" deletes X, while "--fresh --data X"
            // deletes the default folder. "--key" presses its key before the game starts.
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--fresh" && Directory.Exists(data)) Directory.Delete(data, true);
            else if (args[i] == "--key") EngineHost.PressKey(Enum.Parse<KeyCode>(args[++i]));
        }
        // Assets are read from a Resources folder beside the built program, whatever the working
        // directory is.
        EngineHost.AssetsPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        EngineHost.DataPath = data;
        Start();
        // With no commands given, the game runs for three seconds and its status is printed.
        if (i >= args.Length) { EngineHost.RunFor(3f); Status(); }
        for (; i < args.Length; i++)
        {
            var cmd = args[i];
            Console.WriteLine($"> {cmd}");
            switch (cmd)
            {
                case "run": EngineHost.RunFor(Float(args[++i])); break;
                case "board": Board(); break;
                case "status": Status(); break;
                // Link takes every following argument that contains a comma and returns the index
                // after them. The minus one lets the loop's i++ land there. Example: for "link 0,0
                // 1,0 2,0 status", Link(args, 1) returns 4, i becomes 3, and the next pass reads
                // "status".
                case "link": i = Link(args, i + 1) - 1; break;
                case "tap": Tap(new Vector2(Float(args[++i]), Float(args[++i]))); break;
                case "click": Click(args[++i]); break;
                case "toggle": Toggle(args[++i]); break;
                case "key": EngineHost.PressKey(Enum.Parse<KeyCode>(args[++i])); EngineHost.Step(); break;
                case "pause": EngineHost.Pause(); EngineHost.Step(); break;
                case "resume": EngineHost.Resume(); EngineHost.Step(); break;
                // Restarting keeps the same data folder and then lets three seconds run, like the
                // first start.
                case "restart": EngineHost.Quit(); Start(); EngineHost.RunFor(3f); break;
                case "quit": EngineHost.Quit(); return 0;
                default: Console.WriteLine($"unknown command '{cmd}'"); return 2;
            }
        }
        EngineHost.Quit();
        return 0;
    }

    /// <summary>
    /// Invariant culture makes a dot the decimal separator on any machine locale.
    /// </summary>
    private static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    private static void Start()
    {
        Console.WriteLine($"[host] start, data folder {EngineHost.DataPath}");
        // Reading Galnono.Instance is all the start needs; the local is not used again. One frame
        // step follows so the game gets its first update.
        var galnono = Galnono.Instance;
        EngineHost.Step();
    }

    /// <summary>
    /// Turns "x,y" board coordinates into the screen point of that cell through the main camera.
    /// </summary>
    private static Vector2 CellPoint(string xy)
    {
        var p = xy.Split(',');
        int x = int.Parse(p[0]), y = int.Parse(p[1]);
        var cell = GridManager.Instance.GridElements.Get(x, y);
        // A cell outside the board is the screen point where the grid would place it.
        var world = cell != null ? cell.WorldSpacePosition
            : GridManager.Instance.GridElements.Get(0, 0).WorldSpacePosition + new Vector3(x, y) * SynthesizeGridUtil.ElementHeightNew;
        // Example: on a board seven cells wide, "7,0" lies one cell past the right edge, at cell
        // (0,0) plus seven cell heights to the right. This lets a drag end off the board.
        return Camera.main.WorldToScreenPoint(world);
    }

    /// <summary>Finger down on the first cell, moved over the next ones, up on the last.</summary>
    private static int Link(string[] args, int i)
    {
        // The chain is the run of arguments after "link" that contain a comma; the first argument
        // without one ends it.
        var cells = args.Skip(i).TakeWhile(a => a.Contains(',')).ToList();
        // The press and each move get their own frame, so the game's input handling sees every
        // cell in turn.
        LeanTouch.SimulateDown(CellPoint(cells[0]));
        EngineHost.Step();
        foreach (var c in cells.Skip(1))
        {
            LeanTouch.SimulateMove(CellPoint(c));
            EngineHost.Step();
        }
        // Release happens over the last cell; for a one-cell chain, press and release land on the
        // same point.
        LeanTouch.SimulateUp(CellPoint(cells[^1]));
        EngineHost.Step();
        // Two seconds leave time for the collect and the falling pieces before the next command.
        EngineHost.RunFor(2f);
        return i + cells.Count;
    }

    /// <summary>
    /// Press and release on one point with a single frame between them, then half a second for the
    /// game to react.
    /// </summary>
    private static void Tap(Vector2 point)
    {
        LeanTouch.SimulateDown(point);
        EngineHost.Step();
        LeanTouch.SimulateUp(point);
        EngineHost.RunFor(0.5f);
    }

    /// <summary>Clicks the active button whose object has the given name; as in Unity, one that is not interactable does not respond.</summary>
    private static void Click(string name)
    {
        // Matches the end of the full hierarchy path, so "Play" matches ".../Play" but not
        // ".../Replay", and "Panel/Play" also pins the parent. Only the first match is used.
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => PathOf(b.transform).EndsWith("/" + name));
        if (button == null) { Console.WriteLine($"[host] no active button '{name}'"); return; }
        if (!button.interactable) { Console.WriteLine($"[host] button '{name}' is not interactable"); return; }
        // Invoking onClick directly skips pointer events and raycasts.
        button.onClick.Invoke();
        EngineHost.RunFor(1f);
    }

    /// <summary>
    /// Builds the path by recursing up to a null parent. Example: "Play" under root "Canvas" gives
    /// "/Canvas/Play".
    /// </summary>
    private static string PathOf(Transform t) => t == null ? "" : PathOf(t.parent) + "/" + t.name;

    /// <summary>Flips the active toggle whose object has the given name.</summary>
    private static void Toggle(string name)
    {
        // Unlike Click, this matches the object's own name exactly and ignores interactable.
        var toggle = UnityEngine.Object.FindObjectsOfType<Toggle>().FirstOrDefault(t => t.name == name);
        if (toggle == null) { Console.WriteLine($"[host] no active toggle '{name}'"); return; }
        // Setting isOn runs the toggle's value-changed listeners, as a user flip does.
        toggle.isOn = !toggle.isOn;
        EngineHost.RunFor(1f);
    }

    /// <summary>
    /// Rows print from the top down so the output matches the screen, followed by a row of column
    /// numbers.
    /// </summary>
    private static void Board()
    {
        var grid = GridManager.Instance?.GridElements;
        if (grid == null) { Console.WriteLine("[board] none"); return; }
        var cells = grid.Values.ToList();
        // Size comes from the highest coordinates. Example: cells up to (6,8) give 7 columns and 9
        // rows.
        int w = cells.Max(c => c.Coordinates.x) + 1, h = cells.Max(c => c.Coordinates.y) + 1;
        for (int y = h - 1; y >= 0; y--)
            Console.WriteLine($"[board] {y} " + string.Join(" ", Enumerable.Range(0, w).Select(x =>
                grid.Get(x, y).GridObject is GridObject o && o ? o.GridObjectType.ToString().PadRight(10) : "-".PadRight(10))));
        Console.WriteLine("[board]   " + string.Join(" ", Enumerable.Range(0, w).Select(x => x.ToString().PadRight(10))));
    }

    /// <summary>
    /// Null-conditional reads make a system that does not exist yet print blank instead of stopping
    /// the host.
    /// </summary>
    private static void Status()
    {
        var orders = OrderSystem.Instance;
        Console.WriteLine($"[status] stage {LevelSystem.Instance?.CurrentLevelNumber}, player level {orders?.Level}, experience {orders?.Exp}, " +
                          $"coins {CurrencySystem.Instance?.GetCurrency(GalnonoConstants.GOLD_CURRENCY)?.Currency}");
        if (orders != null)
            foreach (var c in orders.collectedGridObjects) Console.WriteLine($"[status] collected {c.gridObjectType} x{c.count}");
        // The empty list lets the loop run when OrderCreator is missing; order UIs with no order
        // are skipped.
        foreach (var ui in OrderCreator.Instance?.OrderUIs ?? new System.Collections.Generic.List<OrderUI>())
            if (ui.Order != null)
                Console.WriteLine("[status] order: " + string.Join(", ", ui.Order.orderItems.Select(o =>
                    $"{o.objectData.GridObjectType} {orders.GetCollectedObjectCount(o.objectData.GridObjectType)}/{o.targetCount}")) +
                    $" -> {ui.Order.GetPrice()} coins, {ui.Order.GetExperience()} xp");
        foreach (var o in LanroTra.OrderLinker.Upgrade.UpgradeSystem.Instance?.UpgradeSaveData?.Objects ?? new System.Collections.Generic.List<LanroTra.OrderLinker.Upgrade.ObjectSaveData>())
            Console.WriteLine($"[status] upgrade {o.Name} level {o.UpgradeLevel}");
        // Lists the type names of all windows whose IsVisible is true.
        var open = UnityEngine.Object.FindObjectsOfType<BaseWindow>().Where(w => w.IsVisible).Select(w => w.GetType().Name);
        Console.WriteLine("[status] windows: " + string.Join(", ", open ?? Enumerable.Empty<string>()));
    }
}
