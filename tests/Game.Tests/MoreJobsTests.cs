/*
 * Covers save persistence, resetting the order system, on-screen feedback and the interstitial ad
 * path. Every test boots the game with TestGame.Start. Tests that check persistence write
 * SaveSystem keys under a "Tests." prefix, call TestGame.Restart, then read the values back. The
 * other tests advance the engine clock with EngineHost.RunFor and observe results through events,
 * log lines and a private field read by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanroTra.Constants;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Feedback;
using LanroTra.Systems.Feedback.Emoji;
using LanroTra.Systems.Feedback.Text;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing;
using LanroTra.Systems.Save;
using LanroTra.Utility.Extentions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MoreJobsTests
    {
        /// <summary>
        /// Expression-bodied, so it is read on each use and after TestGame.Restart resolves to
        /// whatever SaveSystem.Instance is then, not a cached object.
        /// </summary>
        private static SaveSystem Save => SaveSystem.Instance;

        [Fact]
        public void TextureSavedThroughTheSaveComesBackAsThePngAndItsSprite()
        {
            TestGame.Start(seconds: 1);
            var saveable = new Texture2DSaveable();
            // The saveable is passed by ref so the save can hand back the instance it holds for
            // the key; the PNG bytes are written into whichever instance comes back.
            Save.TryGetDirectWritable("Tests.Texture", ref saveable);
            // A 3x5 texture encoded to PNG gives a byte array that can be compared byte for byte
            // after the reload.
            var png = new Texture2D(3, 5).EncodeToPNG();
            saveable.SetWritable(png);
            Save.Set("Tests.Texture", saveable);

            TestGame.Restart(seconds: 1);
            var back = Save.Get<Texture2DSaveable>("Tests.Texture");
            Assert.Equal(png, back.GetByteArray());
            var sprite = back.GetSprite();
            // Same, not Equal: the sprite must wrap the very texture the saveable returns.
            Assert.Same(back.GetTexture2D(), sprite.texture);
            // The sprite spans the whole 3x5 texture, and its pivot is the center in pixels: 3 / 2
            // = 1.5 and 5 / 2 = 2.5.
            Assert.Equal(new Rect(0, 0, 3, 5), sprite.rect);
            Assert.Equal(new Vector2(1.5f, 2.5f), sprite.pivot);
        }

        [Fact]
        public void DefaultsFillOnlyMissingKeysAndDirectWritablesWin()
        {
            TestGame.Start(seconds: 1);
            // Set comes before SetDefault, so the stored 1 must win over the default 2; the check
            // after the restart confirms this.
            Save.Set("Tests.A", 1);
            Save.SetDefault("Tests.A", 2);
            Save.SetDefault("Tests.B", "b");
            // A missing key is stored with its default, so the next write keeps it.
            Assert.Equal(5, Save.Get("Tests.C", 5));

            // No file: a fresh value, initialized (a 2x2 texture), held under its key ahead of the save.
            var texture = new Texture2DSaveable();
            // False because nothing is stored under Tests.D yet; the ref argument still comes back
            // usable.
            Assert.False(Save.TryGetDirectWritable("Tests.D", ref texture));
            Assert.Equal(2, texture.GetTexture2D().width);
            // SetDefault with a new instance does not replace the one already held from
            // TryGetDirectWritable, so Get returns the original object.
            Save.SetDefault("Tests.D", new Texture2DSaveable());
            Assert.Same(texture, Save.Get<Texture2DSaveable>("Tests.D"));

            TestGame.Restart(seconds: 1);
            Assert.Equal(1, Save.Get("Tests.A", 0));
            Assert.Equal("b", Save.Get("Tests.B", ""));
            // The fallback is 0 here, so reading 5 proves the value came from the save and not
            // from the argument.
            Assert.Equal(5, Save.Get("Tests.C", 0));
            // Both the save and its backup exist after the restart; the asserts that follow check
            // that each delete removes its own file.
            Assert.True(SaveSystem.HasSave() && SaveSystem.HasBackup());
            SaveSystem.DeleteSave();
            SaveSystem.DeleteBackup();
            Assert.False(SaveSystem.HasSave() || SaveSystem.HasBackup());
        }

        [Fact]
        public void ResetDataStartsANewGameOnAReloadedLevelWithNewOrders()
        {
            TestGame.Start();
            var gold = CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY);
            // Level 4 and 7 experience are written straight into the save, and LoadAll pulls them
            // into the order system before the 3-second run.
            Save.Set("OrderSystem.Level", 4);
            Save.Set("OrderSystem.Experience", 7f);
            Save.LoadAll();
            EngineHost.RunFor(3f);
            Assert.Equal(4, OrderSystem.Instance.Level);
            // One Donut collect pays gold, so gold is no longer 200 and the reset has something to
            // undo.
            GridObjectCollectEvent.Create(GridObjectType.Donut, null, OrderSystem.Instance.GetObjectDataByType(GridObjectType.Donut), Vector3.zero, 0f);
            Assert.NotEqual(200, gold.Currency);
            // The current orders are captured so the reset can be shown to replace every card's
            // order, not just clear it.
            var oldOrders = OrderCreator.Instance.OrderUIs.Select(x => x.Order).ToList();
            var loads = 0;
            Action<LevelLoadedEvent> onLoad = e => loads++;
            EventManager.RegisterHandler(onLoad);

            OrderSystem.Instance.ResetDataAction.Invoke();
            EngineHost.RunFor(3f);
            EventManager.UnregisterHandler(onLoad);
            Assert.Equal(1, OrderSystem.Instance.Level);
            Assert.Equal(0, OrderSystem.Instance.Exp);
            Assert.Equal(200, gold.Currency);
            Assert.Equal(new[] { (GridObjectType.Banana, 15), (GridObjectType.Muscle, 25) },
                OrderSystem.Instance.collectedGridObjects.Select(c => (c.gridObjectType, c.count)));
            Assert.Equal(1, loads);
            Assert.True(OrderSystem.Instance.IsReady);
            var newOrders = OrderCreator.Instance.OrderUIs.Select(x => x.Order).ToList();
            Assert.Contains(newOrders, o => o != null);
            // Null entries are skipped on both sides so empty card slots do not count as reused
            // orders.
            Assert.DoesNotContain(newOrders, o => o != null && oldOrders.Contains(o));
        }

        [Fact]
        public void FeedbackGrowsAtItsWorldPointOverTheCanvasThenDisappears()
        {
            TestGame.Start(seconds: 1);
            var system = FeedbackSystem.Instance;
            var text = system.Create<TextFeedback>();
            text.SetText("+5");
            text.SetAppearPosition(new Vector3(1, 2, 0));
            // SetEmojiType returns the feedback itself, which lets it chain straight after Create.
            var emoji = system.Create<EmojiFeedback>().SetEmojiType(EmojiType.ThumbsUp);
            Assert.Same(system.Canvas.transform, text.transform.parent);
            Assert.Same(system.Canvas.transform, emoji.transform.parent);

            EngineHost.RunFor(0.5f);
            var content = (RectTransform)text.transform.Find("Content");
            Assert.True(text.IsAppearing && text.gameObject.activeSelf);
            Assert.Equal("+5", content.GetComponent<TextMeshProUGUI>().text);
            Vector2 screen = Camera.main.WorldToScreenPoint(new Vector3(1, 2, 0));
            // The content's anchored position is expected to equal the camera's screen projection
            // of the world point.
            Assert.Equal(screen, content.anchoredPosition);
            Assert.Equal(Vector3.one, content.localScale);
            var emojiContent = emoji.transform.Find("Content");
            Assert.Equal("ThumbsUp", emojiContent.GetComponent<Image>().sprite.name);
            // After 0.5 s the emoji content is still at 0.3 scale while the text is already at
            // full size; the comparison is to three decimals.
            Assert.Equal(0.3f, emojiContent.localScale.x, 3);

            EngineHost.RunFor(1.5f);
            // After two seconds in total, both feedbacks have left every phase.
            Assert.False(text.IsAppearing || text.IsVisible || text.IsDisappearing);
            Assert.False(emoji.IsAppearing || emoji.IsVisible || emoji.IsDisappearing);
            // Left as is by decision: a finished feedback is not despawned, so the next one is a new clone.
            Assert.NotSame(text, system.Create<TextFeedback>());
        }

        [Fact]
        public void InterstitialEventShowsTheAdAndReadinessIsAnswered()
        {
            TestGame.Start(seconds: 1);
            EngineHost.RunFor(0.5f);
            EventManager.Send(ShowInterstitialAdEvent.Create("Home"));
            Assert.True(TestGame.Logged("[Ads] interstitial shown"));
            // Reflection reads the private timestamp FrameworkSystem keeps for the last
            // interstitial; it must equal Time.time because Send ran its handlers in this same
            // frame.
            var shownAt = (float)typeof(FrameworkSystem).GetField("lastTimeInterstitialShown", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(FrameworkSystem.Instance);
            Assert.Equal(Time.time, shownAt);

            // ready starts null, and Assert.True on a bool? fails on null, so the test fails if
            // the callback was never called.
            bool? ready = null;
            EventManager.Send(IsRewardedAdReadyEvent.Create(r => ready = r));
            Assert.True(ready);
            Assert.True(TestGame.Logged("Rewarded Video Available: True"));
        }
    }
}
