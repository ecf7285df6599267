/*
 * Checks how systems start and register. Every ISystem component in the Galnono prefab must be the
 * instance the registry and each type's Instance return. A type that is not in the prefab is
 * missing until one is created, and a second copy of a system destroys its own object. The file
 * also checks frame-rate selection and that the AppSystem start sequence reaches the main menu.
 * Tests that pass seconds: 0 inspect the game before the engine host advances any time.
 */
using System.Linq;
using LanroTra.Systems;
using LanroTra.Systems.App;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Save;
using LanroTra.Systems.Scenes;
using LanroTra.Systems.TimeScale;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        /// <summary>A system type that is not in the Galnono prefab.</summary>
        private class UnlistedSystem : BaseSystem<UnlistedSystem> { }

        [Fact]
        public void EachSystemInThePrefabRegistersOnceAndIsFound()
        {
            var galnono = TestGame.Start();
            // includeInactive is true, so inactive system objects are collected too, and the last
            // assertion can catch any that were deactivated.
            var systems = galnono.GetComponentsInChildren<MonoBehaviour>(true)
                .Where(c => c is ISystem).ToList();
            Assert.NotEmpty(systems);
            // Single fails if the prefab holds two objects of a type, so each line also checks
            // that there is exactly one.
            Assert.Same(systems.OfType<AppSystem>().Single(), Galnono.GetSystem<AppSystem>());
            Assert.Same(systems.OfType<SaveSystem>().Single(), Galnono.GetSystem<SaveSystem>());
            Assert.Same(systems.OfType<GameStateSystem>().Single(), GameStateSystem.Instance);
            Assert.Same(systems.OfType<LevelSystem>().Single(), LevelSystem.Instance);
            Assert.Same(systems.OfType<SceneSystem>().Single(), SceneSystem.Instance);
            Assert.Same(systems.OfType<WindowSystem>().Single(), WindowSystem.Instance);
            Assert.Same(systems.OfType<SoundSystem>().Single(), SoundSystem.Instance);
            // Every system object in the prefab is alive: none took itself for a duplicate.
            Assert.All(systems, s => Assert.True(s != null && s.gameObject.activeSelf));
        }

        [Fact]
        public void RegistryMissReturnsNullAndWaitingEndsOnRegistration()
        {
            TestGame.Start(seconds: 0);
            Assert.Null(Galnono.GetSystem<UnlistedSystem>());

            // The enumerator keeps returning true from MoveNext while the type is unregistered and
            // ends once an instance registers.
            var wait = Galnono.WaitForInitialize<UnlistedSystem>();
            Assert.True(wait.MoveNext());
            // Adding the component registers it at once: the next MoveNext returns false without
            // an engine step.
            var system = new GameObject("Unlisted").AddComponent<UnlistedSystem>();
            Assert.False(wait.MoveNext());
            Assert.Same(system, Galnono.GetSystem<UnlistedSystem>());
        }

        [Fact]
        public void SecondCopyOfASystemDestroysItsOwnObject()
        {
            TestGame.Start(seconds: 1);
            var first = TimeScaleSystem.Instance;
            var copy = new GameObject("TimeScaleSystem copy");
            copy.AddComponent<TimeScaleSystem>();
            // Unity destroys objects at the end of a frame, so the copy is checked only after a
            // step.
            EngineHost.Step();
            // Unity's overloaded == reports a destroyed object as null.
            Assert.True(copy == null);
            Assert.True(first != null);
            Assert.Same(first, TimeScaleSystem.Instance);
        }

        [Fact]
        public void FrameRateIsTheSmallestSupportedRateAtOrAboveTheTarget()
        {
            TestGame.Start(seconds: 0);
            AppSystem.Instance.SetFrameRate(60);
            Assert.Equal(60, Application.targetFrameRate);
            // 60 is supported and kept as is. 100 is not supported, so the smallest supported rate
            // above it, 120, is set.
            AppSystem.Instance.SetFrameRate(100);
            Assert.Equal(120, Application.targetFrameRate);
        }

        [Fact]
        public void AppSystemStartSequenceReachesTheMainMenu()
        {
            // With no time run, the main menu is not shown yet; RunUntil gives the start sequence
            // up to 5 seconds.
            TestGame.Start(seconds: 0);
            Assert.False(WindowSystem.Instance.IsVisible<MainMenuWindow>());
            Assert.True(EngineHost.RunUntil(() => WindowSystem.Instance.IsVisible<MainMenuWindow>(), 5f));
            Assert.True(WindowSystem.Instance.Get<MainMenuWindow>().gameObject.activeInHierarchy);
        }
    }
}
