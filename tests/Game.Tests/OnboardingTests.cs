using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;
using Lean.Touch;
using LanroTra.OrderLinker.Onboarding;
using LanroTra.OrderLinker.Onboarding.Commands;
using LanroTra.OrderLinker.Onboarding.Events;
using LanroTra.OrderLinker.Onboarding.Modules;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameSettingSystem;
using LanroTra.Systems.Input.Events;
using LanroTra.UI.Onboarding;
using LanroTra.UI.Windows.Upgrade;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Modules are run as a caller would: a new module, then Execute. ActivateUpgradeOnboardingModule has 23 commands and
    /// waits for five taps. LinkingOnboardingModule and ClaimOrderOnboardingModule cannot finish with this game's code and data
    /// (see the report), so they have no test here.
    /// </summary>
    public class OnboardingTests
    {
        private const int UpgradeModuleTaps = 5;

        private static bool Done(UniTask task)
        {
            var awaiter = task.GetAwaiter();
            if (!awaiter.IsCompleted) return false;
            awaiter.GetResult();
            return true;
        }

        private static Vector2 Center => new Vector2(Screen.width / 2f, Screen.height / 2f);

        /// <summary>A short finger press and release on one point.</summary>
        private static void Tap()
        {
            LeanTouch.SimulateDown(Center);
            EngineHost.Step();
            LeanTouch.SimulateUp(Center);
            EngineHost.RunFor(1f);
        }

        private static bool Shown(string name) => ViewUtils.Instance.transform.Find(name).gameObject.activeSelf;

        private static UniTask RunUpgradeModule()
        {
            var task = new ActivateUpgradeOnboardingModule().Execute(CancellationToken.None);
            EngineHost.RunFor(1f);
            return task;
        }

        [Fact]
        public void UpgradeModuleRunsToCompletionOnTapsAndHidesItsViews()
        {
            TestGame.Start();
            var completed = new List<OnboardingModuleMarkedAsCompletedEvent>();
            System.Action<OnboardingModuleMarkedAsCompletedEvent> onCompleted = completed.Add;
            EventManager.RegisterHandler(onCompleted);
            try
            {
                var task = RunUpgradeModule();
                // The first step: dialog, hand and input blocker over the footer button; it waits for a tap.
                Assert.True(Shown("DialogueBox") && Shown("TutorialHand") && Shown("InputBlocker"));
                Assert.Equal(Tutorials.SIMULATION_UPGRADE_MENU, ViewUtils.Instance.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
                EngineHost.RunFor(3f);
                Assert.False(Done(task));
                // Pieces cannot be linked while the module runs.
                Assert.Empty(BoardTests.Drag((0, 0), (1, 0), (1, 1), (0, 1)));
                Assert.False(Done(task));
                for (int i = 0; i < UpgradeModuleTaps - 1; i++)
                {
                    Tap();
                    Assert.False(Done(task));
                }
                Tap();
                Assert.True(Done(task));
                Assert.Single(completed);
                // The overlay views are hidden when the module ends, and the pieces answer the finger again.
                Assert.False(Shown("DialogueBox") || Shown("TutorialHand") || Shown("InputBlocker"));
                Assert.False(Object.FindObjectOfType<UpgradeWindow>(true).gameObject.activeSelf);
                Assert.Equal(4, BoardTests.Drag((0, 0), (1, 0), (1, 1), (0, 1)).Count);
            }
            finally
            {
                EventManager.UnregisterHandler(onCompleted);
            }
        }

        [Fact]
        public void CompletedCommandsAreSkippedAfterARestart()
        {
            TestGame.Start();
            // The first three commands run, then the module waits for a tap.
            RunUpgradeModule();
            Assert.True(Shown("DialogueBox"));
            TestGame.Restart();
            Assert.False(Shown("DialogueBox"));
            // Run again: the dialog step is not repeated; the taps still finish it.
            var task = RunUpgradeModule();
            Assert.False(Shown("DialogueBox"));
            Assert.False(Done(task));
            for (int i = 0; i < UpgradeModuleTaps; i++) Tap();
            Assert.True(Done(task));

            // A finished module, run again after a restart, ends at once without showing anything.
            TestGame.Restart();
            task = RunUpgradeModule();
            Assert.True(Done(task));
            Assert.False(Shown("DialogueBox") || Shown("InputBlocker"));
        }

        [Fact]
        public void OrderOverlayKeepsItsHoleWidthWhenShownAgain()
        {
            TestGame.Start(seconds: 1);
            var view = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Onboarding/Overlay")).GetComponent<OverlayView>();
            var hole = (RectTransform)view.transform.Find("OrderUnmaskedArea");
            float width = hole.sizeDelta.x * GameSettingProvider.Provider.MainCanvasUnmaskedOrdersWidth;
            view.UpdateView(OverlayVisibilityType.Order);
            view.UpdateView(OverlayVisibilityType.Order);
            Assert.True(hole.gameObject.activeSelf);
            Assert.Equal(width, hole.sizeDelta.x, 3);
        }

        [Fact]
        public void WaitForEventEndsOnlyOnItsEvent()
        {
            TestGame.Start();
            var task = new WaitForEventCommand<PointerTapEvent>().Execute();
            EngineHost.RunFor(2f);
            Assert.False(Done(task));
            // A long press sends pointer down and up, but no tap.
            LeanTouch.SimulateDown(Center);
            EngineHost.RunFor(1f);
            LeanTouch.SimulateUp(Center);
            EngineHost.RunFor(1f);
            Assert.False(Done(task));
            Tap();
            Assert.True(Done(task));
        }
    }
}
