/*
 * Checks how collected board pieces feed the order cards. Collects are raised as
 * GridObjectCollectEvent. Completing a card pays gold and experience scaled by the coin and XP
 * multipliers. Experience carries over into levels, and the next stage costs gold. The helpers
 * fill a card to one missing piece, so a test can watch the exact collect that completes it. Tests
 * that register event handlers remove them in finally blocks, so later tests in the same process
 * do not receive their events.
 */
using System.Collections.Generic;
using System.Linq;
using LanroTra.Constants;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.UI.Footer.Events;
using LanroTra.UI.Windows.Upgrade;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OrdersTests
    {
        private static OrderSystem Orders => OrderSystem.Instance;

        /// <summary>
        /// Looked up on each access, so it follows the gold currency data of the current game.
        /// </summary>
        private static CurrencyData Gold => CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY);

        /// <summary>
        /// The first card holding an order; First throws if every card is empty.
        /// </summary>
        private static OrderUI FirstCard => OrderCreator.Instance.OrderUIs.First(x => x.Order != null);

        /// <summary>Collects one piece the way the board reports it.</summary>
        private static void CollectOne(GridObjectType type) =>
            GridObjectCollectEvent.Create(type, null, Orders.GetObjectDataByType(type), Vector3.zero, 0f);

        /// <summary>Collects what the card still lacks, all but the last piece; returns that piece's type.</summary>
        private static GridObjectType FillAllButOne(Order order)
        {
            // The last item's type is the one held back from collection.
            var last = order.orderItems[^1].objectData.GridObjectType;
            foreach (var item in order.orderItems)
            {
                var type = item.objectData.GridObjectType;
                // Pieces already on hand are subtracted. Example: target 6, 2 collected, and this
                // is the held-back type, so 6 - 2 - 1 = 3 collects, leaving exactly one missing. A
                // zero or negative result skips the loop.
                int missing = item.targetCount - Orders.GetCollectedObjectCount(type) - (type == last ? 1 : 0);
                for (int i = 0; i < missing; i++) CollectOne(type);
            }
            return last;
        }

        /// <summary>Completes the first card through collects; returns the completed order.</summary>
        private static Order CompleteFirstOrder()
        {
            var order = FirstCard.Order;
            // Collecting the held-back piece is the collect that completes the card.
            CollectOne(FillAllButOne(order));
            return order;
        }

        private static void SetXpMultiplier(float value)
        {
            // Losing with 0 first puts the XP multiplier back to its base of 1, so the gain that
            // follows sets it to value rather than stacking on an earlier gain.
            EventManager.Send(UserLostXpMultiplierEvent.Create(0));
            EventManager.Send(UserGainXpMultiplierEvent.Create(value));
        }

        [Fact]
        public void CollectedPiecesFillAnOrderThatCompletes()
        {
            TestGame.Start();
            var card = FirstCard;
            var order = card.Order;
            var changes = new List<CollectedObjectsChangeEvent>();
            var completed = new List<OrderCompleteEvent>();
            System.Action<CollectedObjectsChangeEvent> onChange = changes.Add;
            System.Action<OrderCompleteEvent> onComplete = e => completed.Add(e);
            EventManager.RegisterHandler(onChange);
            EventManager.RegisterHandler(onComplete);
            try
            {
                // A real drag: the four Donuts of the forced board.
                BoardTests.Drag((0, 0), (1, 0), (1, 1), (0, 1));
                // Each piece in the drag raises its own change event and adds one Donut.
                Assert.Equal(4, changes.Count);
                Assert.Equal(4, Orders.GetCollectedObjectCount(GridObjectType.Donut));
                var last = FillAllButOne(order);
                Assert.Empty(completed);
                // card.Order is compared by reference: the card must still hold the same
                // unfinished order just before the last piece.
                Assert.True(card.Order == order && !card.IsSatisfied);
                CollectOne(last);
            }
            finally
            {
                EventManager.UnregisterHandler(onChange);
                EventManager.UnregisterHandler(onComplete);
            }
            // Assert.Single returns the lone event so its order can be checked against the
            // captured one.
            var done = Assert.Single(completed);
            Assert.Same(order, done.order);
            // The pieces were spent and the card got a new order.
            Assert.All(order.orderItems, i => Assert.Equal(0, Orders.GetCollectedObjectCount(i.objectData.GridObjectType)));
            Assert.NotNull(card.Order);
            Assert.NotSame(order, card.Order);
        }

        [Fact]
        public void CompletedOrderPaysCoinsAndExperienceTimesTheMultipliers()
        {
            TestGame.Start();
            EventManager.Send(UserGainCoinMultiplierEvent.Create(3));
            SetXpMultiplier(2);
            var order = FirstCard.Order;
            // This guards the level check below: with the x2 multiplier, experience must stay at
            // or below 20, the level-1 threshold, so the level stays 1.
            Assert.True(order.GetExperience() * 2 <= 20);
            var last = FillAllButOne(order);
            double coins = Gold.Currency;
            // The completing collect pays its running count. Example: with 3 of that type held,
            // the fourth pays 4.
            int runningCount = Orders.GetCollectedObjectCount(last) + 1;
            CollectOne(last);

            // The collect's own coin (the running count) plus the order's price times the coin multiplier.
            Assert.Equal(coins + runningCount + order.GetPrice() * 3, Gold.Currency, 3);
            Assert.Equal(order.GetExperience() * 2, Orders.Exp, 3);
            Assert.Equal(1, Orders.Level);
        }

        [Fact]
        public void LevelRisesPastLevelTimesTwentyAndKeepsTheRest()
        {
            TestGame.Start();
            var levels = new List<int>();
            System.Action<CumulativeLevelChangeEvent> onLevel = e => levels.Add(e.CumulativeLevel);
            EventManager.RegisterHandler(onLevel);
            try
            {
                // Exactly 20 at level 1 is not yet past the threshold.
                SetXpMultiplier(20f / FirstCard.Order.GetExperience());
                CompleteFirstOrder();
                Assert.Equal(1, Orders.Level);
                Assert.Equal(20, Orders.Exp, 3);

                // 20 + 50 = 70: level 2 (50 left), past 40: level 3 with 10.
                SetXpMultiplier(50f / FirstCard.Order.GetExperience());
                CompleteFirstOrder();
                // This lets the level changes and the board growth settle before the checks after
                // finally.
                EngineHost.RunFor(1f);
            }
            finally
            {
                EventManager.UnregisterHandler(onLevel);
            }
            Assert.Equal(3, Orders.Level);
            Assert.Equal(10, Orders.Exp, 3);
            // One CumulativeLevelChangeEvent is expected per level gained, even though both came
            // from the same order.
            Assert.Equal(new[] { 2, 3 }, levels);
            // The board grew to the level-3 layout.
            Assert.Equal(Orders.GetBoardObjects().objects.Count, LanroTra.OrderLinker.Grids.GridManager.Instance.GridElements.Count);
        }

        [Fact]
        public void NextStagePaysItsCostAndLoadsTheNextLevel()
        {
            TestGame.Start();
            // The view is created bare on a new GameObject, and its click handler is called
            // directly rather than through a button.
            var stageEnd = new GameObject("StageEnd").AddComponent<UpgradeStageEndView>();
            int cost = LevelSystem.Instance.GetNextLevelData().RequiredCurrency;
            Assert.True(cost > 0);

            // Too few coins: refused, nothing spent, the stage stays.
            Gold.SetCurrency(cost - 1);
            stageEnd._OnNextStageButtonClicked();
            EngineHost.RunFor(1f);
            Assert.Equal(cost - 1, Gold.Currency);
            // Level numbers count from zero, so the first stage is 0 and Stage2 is 1.
            Assert.Equal(0, LevelSystem.Instance.CurrentLevelNumber);

            Gold.SetCurrency(cost + 30);
            stageEnd._OnNextStageButtonClicked();
            EngineHost.RunFor(3f);
            // cost + 30, less the cost, leaves exactly 30.
            Assert.Equal(30, Gold.Currency);
            Assert.Equal(1, LevelSystem.Instance.CurrentLevelNumber);
            Assert.Equal("Stage2", ((LevelData)LevelSystem.Instance.CurrentLevel).ID);
            Assert.True(LevelSystem.Instance.IsLevelReady);
        }

        [Fact]
        public void MultiplierGainsStackAfterTheFirstAndALossResetsToOne()
        {
            TestGame.Start();
            Assert.Equal(1f, Orders.CurrentCurrencyMultiplier);
            // Trace: the first gain of 2 replaces the base 1, giving 2; 0.5 then stacks to 2.5; a
            // gain of 0 changes nothing. The loss returns it to 1, not 0.5.
            EventManager.Send(UserGainCoinMultiplierEvent.Create(2));
            EventManager.Send(UserGainCoinMultiplierEvent.Create(0.5f));
            EventManager.Send(UserGainCoinMultiplierEvent.Create(0));
            Assert.Equal(2.5f, Orders.CurrentCurrencyMultiplier);
            EventManager.Send(UserLostCoinMultiplierEvent.Create(2));
            Assert.Equal(1f, Orders.CurrentCurrencyMultiplier);

            // XP side: 3 replaces the base, and the gain of -1 leaves it at 3.
            EventManager.Send(UserGainXpMultiplierEvent.Create(3));
            EventManager.Send(UserGainXpMultiplierEvent.Create(-1));
            Assert.Equal(3f, Orders.CurrentXpMultiplier);
            EventManager.Send(UserLostXpMultiplierEvent.Create(3));
            Assert.Equal(1f, Orders.CurrentXpMultiplier);
        }

        [Fact]
        public void TypeNeverCollectedCountsZero()
        {
            TestGame.Start();
            // A type with no entry reads 0 rather than failing, both before and after another type
            // is collected.
            Assert.Equal(0, Orders.GetCollectedObjectCount(GridObjectType.Tiramisu));
            CollectOne(GridObjectType.Coffee);
            Assert.Equal(1, Orders.GetCollectedObjectCount(GridObjectType.Coffee));
            Assert.Equal(0, Orders.GetCollectedObjectCount(GridObjectType.Tiramisu));
        }

        [Fact]
        public void ProgressIsRestoredAfterARestart()
        {
            TestGame.Start();
            // 30 experience at level 1 is past 20, so one order moves to level 2 with 10 left.
            SetXpMultiplier(30f / FirstCard.Order.GetExperience());
            CompleteFirstOrder();
            // One Macaron collected outside any completed order, so its count must also survive
            // the restart.
            CollectOne(GridObjectType.Macaron);
            EngineHost.RunFor(1f);
            int level = Orders.Level;
            float exp = Orders.Exp;
            double coins = Gold.Currency;
            Assert.Equal(2, level);
            Assert.True(coins > 0);

            TestGame.Restart();
            Assert.Equal(level, Orders.Level);
            // Exp is a float compared to three decimals; the level, coins and Macaron count must
            // match exactly.
            Assert.Equal(exp, Orders.Exp, 3);
            Assert.Equal(coins, Gold.Currency);
            Assert.Equal(1, Orders.GetCollectedObjectCount(GridObjectType.Macaron));
        }
    }
}
