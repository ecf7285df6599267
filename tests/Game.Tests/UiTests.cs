/*
 * Checks UI behaviour: the level-up window's two panels, pooled items flying to the order panel,
 * the finger cursor's press scale, the coin panel's counting text, the start-up loading bar, and
 * the level label with the restart button. Text finds the first component of a type and reads the
 * TextMeshPro text of its child named "Text". Most tests start the game, then drive time with the
 * engine host and check state between steps.
 */
using System.Collections.Generic;
using System.Linq;
using LanroTra.Constants;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Grids.Events;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using LanroTra.UI.Footer.Events;
using LanroTra.UI.GameOpenLoadings;
using LanroTra.UI.Level;
using LanroTra.UI.Stars.Cursors;
using LanroTra.UI.Windows.AnimatedItem;
using LanroTra.UI.Windows.LevelUp;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UiTests
    {
        /// <summary>
        /// Throws if the component or its Text child is missing, which fails the test.
        /// </summary>
        private static string Text<T>() where T : Component => Object.FindObjectOfType<T>().transform.Find("Text").GetComponent<TextMeshProUGUI>().text;

        [Fact]
        public void LevelUpShowsTheUnlockedItemsOrThePlainPanelAndContinueFadesItOut()
        {
            TestGame.Start();
            var window = WindowSystem.Instance.Get<LevelUpWindow>();
            var root = window.transform;
            // The window object starts inactive.
            Assert.False(window.gameObject.activeSelf);

            // At level 1 the level data unlocks four objects: four item views show their icons.
            var items = ((LevelData)LevelSystem.Instance.CurrentLevel).GridObjectsData.GetObjectDatasByLevel(1);
            // Shown with a 0.4-second duration. One second later the window is visible with the
            // new-item panel and without the plain level-up panel.
            WindowSystem.Instance.Show<LevelUpWindow>(duration: 0.4f);
            EngineHost.RunFor(1f);
            Assert.True(window.IsVisible);
            Assert.True(root.Find("NewItemPanel").gameObject.activeSelf);
            Assert.False(root.Find("LevelUpPanel").gameObject.activeSelf);
            // Only active entry views are counted; inactive entries are left out.
            var views = root.GetComponentsInChildren<UnlockedItemEntryView>().Where(v => v.gameObject.activeSelf).ToArray();
            Assert.Equal(items.Count, views.Length);
            // Compared as sets of sprites, so the order of the views does not matter.
            Assert.Equal(items.Select(i => i.Icon).ToHashSet(), views.Select(v => v.transform.Find("Object").GetComponent<Image>().sprite).ToHashSet());

            // Continue hides the window and deactivates both its object and the blocker within a
            // second.
            root.Find("LevelUpContinueButton").GetComponent<Button>().onClick.Invoke();
            EngineHost.RunFor(1f);
            Assert.False(window.IsVisible);
            Assert.False(window.gameObject.activeSelf);
            Assert.False(root.Find("Blocker").gameObject.activeSelf);

            // A real level-up grows the board; level 2 unlocks nothing: the plain panel shows.
            var sizes = new List<GridSizeUpdatedEvent>();
            // Kept in a variable so the same delegate can be unregistered in finally, even when
            // the steps in between throw.
            System.Action<GridSizeUpdatedEvent> onSize = sizes.Add;
            EventManager.RegisterHandler(onSize);
            try
            {
                // Completing the first order with 30 experience passes level 1's 20.
                var order = OrderCreator.Instance.OrderUIs.First(x => x.Order != null).Order;
                // Example: an order worth 10 experience gets a multiplier of 30 / 10 = 3, and
                // completing it then yields 10 × 3 = 30.
                EventManager.Send(UserGainXpMultiplierEvent.Create(30f / order.GetExperience()));
                // Counting starts from what is already collected, so each order item reaches
                // exactly its target count.
                foreach (var item in order.orderItems)
                    for (int i = OrderSystem.Instance.GetCollectedObjectCount(item.objectData.GridObjectType); i < item.targetCount; i++)
                        GridObjectCollectEvent.Create(item.objectData.GridObjectType, null, item.objectData, Vector3.zero, 0f);
                // One second for the order to complete, the level to rise and the window to show.
                EngineHost.RunFor(1f);
            }
            finally
            {
                EventManager.UnregisterHandler(onSize);
            }
            // Level 2 is reached and the board grows exactly once. With nothing unlocked, the
            // plain panel shows, and the blocker with it.
            Assert.Equal(2, OrderSystem.Instance.Level);
            Assert.Single(sizes);
            Assert.True(window.IsVisible);
            Assert.True(root.Find("LevelUpPanel").gameObject.activeSelf);
            Assert.False(root.Find("NewItemPanel").gameObject.activeSelf);
            Assert.True(root.Find("Blocker").gameObject.activeSelf);
        }

        [Fact]
        public void CollectFliesPooledItemsToTheOrderAndDespawnsThem()
        {
            TestGame.Start();
            var pool = Object.FindObjectOfType<AnimatedItemViewPoolController>();
            // A drag across three cells sends three flying items to the pool, each showing the
            // donut icon.
            BoardTests.Drag((0, 0), (1, 0), (1, 1));
            var flying = pool.GetComponentsInChildren<AnimatedItemView>();
            Assert.Equal(3, flying.Length);
            Assert.All(flying, v => Assert.Same(OrderSystem.Instance.GetObjectDataByType(GridObjectType.Donut).Icon, v.GetComponent<Image>().sprite));
            // Each item lands on the collected-item image before it goes back to the pool.
            var canvas = Object.FindObjectOfType<StaticMainCanvas>();
            // Target is the screen point of the collected-item image, taken through the canvas
            // camera. The first item's last position before it deactivates must lie within 1 unit
            // of it.
            var target = RectTransformUtility.WorldToScreenPoint(canvas.GetComponent<Canvas>().worldCamera, canvas.OrderLinkerCollectible.CollectedItemImageParentRect.position);
            var last = Vector3.zero;
            // The overshoot carries each item on past its drift, never off to the screen's corner.
            float nearestCorner = float.MaxValue;
            Assert.True(EngineHost.RunUntil(() =>
            {
                // On each frame, tracks the smallest distance from the screen origin among the
                // active items; it must stay above 200, so in no sampled frame does an item come
                // near that corner.
                foreach (var v in flying.Where(v => v.gameObject.activeSelf)) nearestCorner = Mathf.Min(nearestCorner, ((Vector2)v.transform.position).magnitude);
                if (flying[0].gameObject.activeSelf) last = flying[0].transform.position;
                // Stops once the first item is deactivated, allowing at most 15 seconds.
                return !flying[0].gameObject.activeSelf;
            }, 15f));
            Assert.True(Vector2.Distance(target, last) < 1f, $"{last} vs {target}");
            Assert.True(nearestCorner > 200f, $"{nearestCorner}");
            EngineHost.RunFor(2f);
            // After two more seconds the pool has no AnimatedItemView children, and every flown
            // item is inactive.
            Assert.Empty(pool.GetComponentsInChildren<AnimatedItemView>());
            Assert.All(flying, v => Assert.False(v.gameObject.activeSelf));
            // Landings close together pulse the collected-item panel, which settles back to its own scale.
            EngineHost.RunFor(1f);
            // One more second lets the panel's pulse finish at exactly scale one.
            Assert.Equal(Vector3.one, canvas.OrderLinkerCollectible.CollectedItemInfoRect.localScale);
        }

        [Fact]
        public void FingerCursorShrinksWhilePressedAndRestoresItsScale()
        {
            // No game is started: the cursor is tested on its own on a RectTransform object.
            var go = new GameObject("Cursor", typeof(RectTransform));
            go.transform.localScale = Vector3.one * 2f;
            var cursor = go.AddComponent<FingerCursor>();
            // Pressing scales it to 0.7 times its starting scale (2 → 1.4); releasing restores
            // exactly 2.
            cursor.SetState(true);
            Assert.Equal(Vector3.one * 2f * 0.7f, cursor.transform.localScale);
            cursor.SetState(false);
            Assert.Equal(Vector3.one * 2f, cursor.transform.localScale);
        }

        [Fact]
        public void CoinPanelCountsTowardTheBalanceAbbreviated()
        {
            TestGame.Start();
            var gold = CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY);
            // One step after 1,250,000 is added, the text is still counting and ends in K. From a
            // zero balance, the first frame's step would be 1,250,000 / 50 = 25,000. After five
            // seconds the text reads "1.25M".
            gold.AddCurrency(1_250_000);
            EngineHost.Step();
            // The text counts up frame by frame (a fiftieth of the gap per frame) to the balance, abbreviated.
            Assert.EndsWith("K", Text<CurrencyPanelHandler>());
            EngineHost.RunFor(5f);
            Assert.Equal("1.25M", Text<CurrencyPanelHandler>());
        }

        [Fact]
        public void CoinFlowCountsToTheNewBalanceAndDespawnsEveryParticle()
        {
            TestGame.Start();
            // What AddCurrency with a sender point hands the panel when the currency tracks its flow: the new balance.
            CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY).OnCurrencyUpdateFlow(500, Vector3.zero, null);
            // Six seconds for the count and the particles to finish: the text shows the new
            // balance of 500, and no image named CurrencyParticle is left.
            EngineHost.RunFor(6f);
            Assert.Equal("500", Text<CurrencyPanelHandler>());
            Assert.DoesNotContain(Object.FindObjectsOfType<Image>(), i => i.name == "CurrencyParticle");
        }

        [Fact]
        public void StartUpLoadingBarShowsThePercentageAndHidesAtHundred()
        {
            // No time is run first, so the loading bar is watched from its start.
            TestGame.Start(seconds: 0);
            var loading = Object.FindObjectOfType<GameOpenLoading>();
            var texts = new List<string>();
            // Collects the percentage text on each frame until the loading object deactivates,
            // allowing at most 10 seconds. The last text must be "%100", and at least one value in
            // between must have been shown.
            EngineHost.RunUntil(() => { texts.Add(loading.transform.Find("Percentage").GetComponent<TextMeshProUGUI>().text); return !loading.gameObject.activeSelf; }, 10f);
            Assert.False(loading.gameObject.activeSelf);
            Assert.Equal("%100", texts[^1]);
            Assert.Contains(texts, t => t != "%0" && t != "%100");
        }

        [Fact]
        public void LevelLabelAndRestartButtonMoveTheGameToReady()
        {
            TestGame.Start();
            var label = Object.FindObjectOfType<LevelPanel>().transform.Find("Text").GetComponent<TextMeshProUGUI>();
            // The label reads "TEST LEVEL " followed by the level number; it is then cleared, so
            // the later check proves it was written again.
            Assert.Equal($"TEST LEVEL {LevelSystem.Instance.CurrentLevelNumber}", label.text);
            label.text = "";
            // Nothing in the game shows the gameplay window that holds the button: it is shown here.
            WindowSystem.Instance.Show<GamePlayWindow>();
            // The game is paused before the restart button is tapped.
            GameStateSystem.Instance.PauseGame();
            EngineHost.RunFor(1f);
            var button = Object.FindObjectOfType<RestartButton>().GetComponent<Button>();
            button.onClick.Invoke();
            // Three seconds for the reload: the game is in the ready state and the level is ready.
            EngineHost.RunFor(3f);
            Assert.True(GameStateSystem.Instance.CurrentGameState is GameReadyState);
            Assert.True(LevelSystem.Instance.IsLevelReady);
            // The reload's LevelLoadedEvent wrote the label again.
            Assert.Equal($"TEST LEVEL {LevelSystem.Instance.CurrentLevelNumber}", label.text);

            // One restart per enable: a second tap does nothing.
            GameStateSystem.Instance.PauseGame();
            EngineHost.Step();
            button.onClick.Invoke();
            EngineHost.Step();
            // After the second tap the game is still paused, so that tap did nothing.
            Assert.True(GameStateSystem.Instance.IsGamePaused);
        }
    }
}
