/*
 * Covers game states, level loading and generation, scene loading, windows and touch input. Record
 * registers a list as an event handler, so every event of a type is collected in the order it is
 * sent. GeneratingController exposes the default controller's level generation, so a config can be
 * generated without a level load. Several tests reach private fields and methods through
 * reflection to set up cases that the public calls don't reach.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Informant;
using LanroTra.Systems.Input;
using LanroTra.Systems.Input.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Levels.LevelController;
using LanroTra.Systems.Levels.LevelGenerator;
using LanroTra.Systems.Levels.Managers;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Scenes;
using LanroTra.Systems.Scenes.Events;
using LanroTra.Systems.Waypoints;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.Loading;
using LanroTra.Systems.Windows.MainUIWindows;
using LanroTra.UI.GameOpenLoadings;
using Lean.Touch;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StatesLevelsTests
    {
        /// <summary>Records every event of type T sent while the test runs.</summary>
        private static List<T> Record<T>() where T : CustomEvent
        {
            var list = new List<T>();
            // list.Add becomes the handler, so the list fills as events are sent; nothing
            // unregisters it later.
            EventManager.RegisterHandler<T>(list.Add);
            return list;
        }

        /// <summary>Hands a generation config to the default controller and runs its level generation.</summary>
        private class GeneratingController : DefaultLevelController
        {
            public IEnumerator Generate(LevelGenerationData config)
            {
                // The same config serves as both config and level data. The controller's own
                // transform is the parent, so generated pieces become its children, which the
                // ground test reads through GetChild(0).
                _config = _levelData = config;
                _levelParent = transform;
                // Returns the generation enumerator without starting it; the caller drives it with
                // MoveNext.
                return GenerateLevel();
            }
        }

        [Fact]
        public void StateChangesRaiseTheirEventsWonAfterHalfASecond()
        {
            TestGame.Start();
            var won = Record<GameWonEvent>();
            var paused = Record<GamePausedEvent>();
            // The ready state is in place one step after StartGame.
            GameStateSystem.Instance.StartGame();
            EngineHost.Step();
            Assert.True(GameStateSystem.Instance.CurrentGameState is GameReadyState);
            // The paused event arrives after one step, exactly once.
            GameStateSystem.Instance.PauseGame();
            EngineHost.Step();
            Assert.Single(paused);

            // Winning is delayed: no won event by 0.4 seconds, and exactly one by 0.6 seconds.
            GameStateSystem.Instance.WinGame();
            EngineHost.RunFor(0.4f);
            Assert.Empty(won);
            EngineHost.RunFor(0.2f);
            Assert.Single(won);
            Assert.True(GameStateSystem.Instance.IsGameWon);
        }

        [Fact]
        public void ReadyStateTurnsRandomLevelsOffAndTakesTheWaypointsOfTheTaggedLevel()
        {
            TestGame.Start();
            // Set to true first, so the assertion shows that entering the ready state turned it
            // off.
            _GameVariables.EnableRandomLevels = true;
            // The level object carries the waypoint tag, and its controller's level data lists the
            // level's own transform as the only waypoint.
            var level = new GameObject("Level") { tag = WaypointTag.WAYPOINT };
            var controller = new GameObject("Controller").AddComponent<BaseLevelController>();
            controller.transform.SetParent(level.transform);
            controller.levelData = new LevelGenerationData();
            controller.levelData.waypointPath.Add(level.transform);
            // Half a second after StartGame, _GameVariables.Waypoints must equal that one-entry
            // path.
            GameStateSystem.Instance.StartGame();
            EngineHost.RunFor(0.5f);
            Assert.False(_GameVariables.EnableRandomLevels);
            Assert.Equal(new[] { level.transform }, _GameVariables.Waypoints);
        }

        [Fact]
        public void WithHistoryForInitialStateAndNoStateYetTheInitialStateStarts()
        {
            TestGame.Start();
            var states = GameStateSystem.Instance;
            // The private flag is forced on, and current state and history are cleared, to reach
            // the case where history is used but holds nothing.
            typeof(GameStateSystem).GetField("useHistoryForInitialState", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(states, true);
            states.CurrentGameState = null;
            states.GameStateHistory = null;
            // The private InitializeState is invoked directly, so no restart refills the nulled
            // fields first.
            typeof(GameStateSystem).GetMethod("InitializeState", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(states, null);
            Assert.True(states.IsGameInitialState);
        }

        [Fact]
        public void UnknownStateFallsBackToTheFirstAndHistoryIsSaved()
        {
            TestGame.Start();
            GameStateSystem.Instance.PauseGame();
            EngineHost.Step();
            Assert.True(GameStateSystem.Instance.IsGamePaused);
            // BaseGameState is not a state the system moves to, so it falls back to the first
            // (initial) state.
            GameStateSystem.Instance.MoveToState(typeof(BaseGameState));
            EngineHost.Step();
            Assert.True(GameStateSystem.Instance.IsGameInitialState);

            // Paused again, so the paused state is on top of the history when it is saved.
            GameStateSystem.Instance.PauseGame();
            EngineHost.Step();
            TestGame.Restart();
            // The saved history comes back (gaps: the state itself is chosen before the save is read).
            Assert.Equal(typeof(GamePausedState), GameStateSystem.Instance.GameStateHistory.Peek());
        }

        [Fact]
        public void StartLoadsTheLevelToLevelLoadedEventBehindTheLoadingWindow()
        {
            TestGame.Start(seconds: 0);
            var loaded = Record<LevelLoadedEvent>();
            // With no time run before the recorder is registered, it sees the first level load.
            Assert.True(EngineHost.RunUntil(() => loaded.Count > 0, 5f));
            // The event carries the very LevelData object that CurrentLevel holds.
            Assert.Same(LevelSystem.Instance.CurrentLevel, loaded[0].LevelData);
            Assert.IsType<DefaultLevelController>(LevelSystem.Instance.CurrentLevelController);
            Assert.True(InputSystem.Instance.IsEnabled);
            // Two more seconds, by which point the loading window that covered the load is hidden.
            EngineHost.RunFor(2);
            Assert.False(LoadingWindow.Window.gameObject.activeSelf);
        }

        [Fact]
        public void NextLevelLoadsWithTheDefaultController()
        {
            TestGame.Start();
            var levels = LevelSystem.Instance.AllLevels;
            var loaded = Record<LevelLoadedEvent>();
            // Two increases and then a load: the loaded data is entry 2 of AllLevels.Levels, whose
            // controller type is the default one.
            LevelSystem.Instance.IncreaseLevel();
            LevelSystem.Instance.IncreaseLevel();
            LevelSystem.Instance.ConfigureAndLoadLevel();
            Assert.True(EngineHost.RunUntil(() => loaded.Count > 0, 5f));
            Assert.Same(levels.Levels[2], loaded[0].LevelData);
            Assert.IsType<DefaultLevelController>(LevelSystem.Instance.CurrentLevelController);
            Assert.Equal(typeof(DefaultLevelController), levels.Levels[2].LevelControllerType);

            // Every further load picks the controller again and is ready.
            LevelSystem.Instance.ConfigureAndLoadLevel();
            // IsLevelReady is true as soon as ConfigureAndLoadLevel returns, with no step in
            // between.
            Assert.True(LevelSystem.Instance.IsLevelReady);
            EngineHost.RunFor(2);
        }

        [Fact]
        public void CustomThemeLevelSpawnsItsOwnEnvironment()
        {
            TestGame.Start();
            // A LevelData built in memory with both theme flags set; Spawn instantiates the
            // environment prefab, which Unity names with the "(Clone)" suffix.
            var level = ScriptableObject.CreateInstance<LevelData>();
            level.UseCustomGridTheme = level.hasThemeEnvironment = true;
            level.ThemeEnvironmentPrefab = new GameObject("Environment");
            UnityEngine.Object.FindObjectOfType<LevelSpawnManager>().Spawn(level);
            Assert.NotNull(GameObject.Find("Environment(Clone)"));
        }

        [Fact]
        public void LevelGenerationWithoutAStartRampPlacesTheGroundAfterTheOffset()
        {
            TestGame.Start(seconds: 0);
            _GameVariables.EnableRandomLevels = false;
            var ground = new GameObject("Ground").AddComponent<BaseLevelProperties>();
            // The ground is 10 long; with no start ramp in the config, its first child must sit at
            // z = 1, the offset.
            ground.Data = new LevelPropertiesData { LevelLength = 10 };
            var config = new LevelGenerationData { GroundGenerators = new[] { ground }, LevelEnd = new GameObject("End"), AvailableLevelGenerators = new GameObject[0] };
            var controller = new GameObject("Generator").AddComponent<GeneratingController>();
            var generation = controller.Generate(config);
            // Drives the generation to the end synchronously, without engine steps.
            while (generation.MoveNext()) { }
            Assert.Equal(1f, controller.transform.GetChild(0).position.z);
        }

        [Fact]
        public void ListEndLoopsToIndexOneUnlessProgressionIsFrozen()
        {
            TestGame.Start();
            var count = LevelSystem.Instance.AllLevels.Levels.Count;
            // An index equal to the count is one past the last entry; loading it gives level
            // number 1.
            LevelSystem.Instance.SetLevelIndex(count);
            LevelSystem.Instance.ConfigureAndLoadLevel();
            Assert.Equal(1, LevelSystem.Instance.CurrentLevelNumber);
            EngineHost.RunFor(2);

            // With progression frozen, the same past-the-end index instead gives the first entry's
            // DependentGameLevelID.
            RemoteConfigurationSystem.Instance.IsFreezeProgression = true;
            LevelSystem.Instance.SetLevelIndex(count);
            LevelSystem.Instance.ConfigureAndLoadLevel();
            var dependent = ((LanroTra.Systems.Levels.Data.LevelData)LevelSystem.Instance.AllLevels.Levels[0]).DependentGameLevelID;
            Assert.Equal(dependent, LevelSystem.Instance.CurrentLevelNumber);
            EngineHost.RunFor(2);
        }

        [Fact]
        public void SceneLoadShowsTheLoadingWindowAndReportsProgress()
        {
            TestGame.Start();
            var percent = Record<SetGameOpenLoadingPercentageEvent>();
            var scenes = Record<SceneLoadedEvent>();
            var done = false;
            // Classic loading shows the loading window one step after the call; done is set by the
            // completion callback.
            SceneSystem.Instance.LoadScene("TestExtra", loadingType: LoadingType.Classic, OnSceneLoaded: () => done = true);
            EngineHost.Step();
            Assert.True(LoadingWindow.Window.gameObject.activeSelf);
            Assert.True(EngineHost.RunUntil(() => done, 5f));
            Assert.False(LoadingWindow.Window.gameObject.activeSelf);
            Assert.True(SceneSystem.Instance.IsSceneOpen("TestExtra"));
            Assert.Contains(scenes, e => e.Scene.name == "TestExtra");
            // Exactly two progress events, 50 and then 100, in that order.
            Assert.Equal(new[] { 50, 100 }, percent.ConvertAll(e => e.Percentage));
        }

        [Fact]
        public void LastAdditiveSceneBecomesActiveWhenAsked()
        {
            TestGame.Start();
            // A private instance field, set through reflection.
            typeof(SceneSystem).GetField("MAKE_LAST_ADDITIVE_SCENE_ACTIVE", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SceneSystem.Instance, true);
            var done = 0;
            // Once the flag is set, the loaded additive scene becomes the active scene.
            SceneSystem.Instance.LoadScene("TestEmpty", OnSceneLoaded: () => done++);
            Assert.True(EngineHost.RunUntil(() => done == 1, 5f));
            Assert.Equal("TestEmpty", SceneManager.GetActiveScene().name);

            // A scene whose root object is active as it loads.
            UnityEngine.Events.UnityAction<Scene, LoadSceneMode> addRoot = (scene, mode) =>
            {
                // Makes the loading scene active just long enough to create Root inside it, then
                // restores the previous active scene, so the scene system's own choice is what
                // gets tested.
                var active = SceneManager.GetActiveScene();
                SceneManager.SetActiveScene(scene);
                new GameObject("Root");
                SceneManager.SetActiveScene(active);
            };
            SceneManager.sceneLoaded += addRoot;
            SceneSystem.Instance.LoadScene("TestRooted", OnSceneLoaded: () => done++);
            var loaded = EngineHost.RunUntil(() => done == 2, 5f);
            // Detached before asserting, so the handler is removed even when the load timed out.
            SceneManager.sceneLoaded -= addRoot;
            Assert.True(loaded);
            Assert.Equal("TestRooted", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void WindowShowAndHide()
        {
            TestGame.Start();
            var windows = WindowSystem.Instance;
            // Showing may take up to 3 seconds; hiding takes effect after one step.
            windows.Show<GameFailedWindow>();
            Assert.True(EngineHost.RunUntil(() => windows.IsVisible<GameFailedWindow>(), 3f));
            windows.Hide<GameFailedWindow>();
            EngineHost.Step();
            Assert.False(windows.IsVisible<GameFailedWindow>());
        }

        [Fact]
        public void FingersBecomePointerEventsOnlyWhileALevelIsLoaded()
        {
            TestGame.Start();
            var down = Record<PointerDownEvent>();
            var up = Record<PointerUpEvent>();
            var tap = Record<PointerTapEvent>();
            var first = Record<FirstInputEvent>();
            // A press and a release at the same point, with a step after each, give one down, one
            // up, one tap and one first-input event.
            LeanTouch.SimulateDown(new Vector2(10, 10));
            EngineHost.Step();
            LeanTouch.SimulateUp(new Vector2(10, 10));
            EngineHost.Step();
            Assert.Single(down);
            Assert.Single(up);
            Assert.Single(tap);
            Assert.Single(first);

            // After the level is unloaded, the same gesture adds no down, tap or first-input
            // events.
            LevelSystem.Instance.LevelUnLoaded();
            LeanTouch.SimulateDown(new Vector2(10, 10));
            EngineHost.Step();
            LeanTouch.SimulateUp(new Vector2(10, 10));
            EngineHost.Step();
            Assert.Single(down);
            Assert.Single(tap);
            Assert.Single(first);
        }
    }
}
