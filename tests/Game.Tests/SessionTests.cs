/*
 * Plays a whole session through buttons found by their hierarchy path: play, autoplay until gold
 * and the grid level are high enough, buy every upgrade, move to the next stage, then restart.
 * Coins reads the gold balance. The stage change must subtract exactly the next level's required
 * currency, and the restart must keep both the level number and that balance.
 */
using System.Linq;
using LanroTra.Constants;
using LanroTra.OrderLinker.Orders;
using LanroTra.OrderLinker.Upgrade;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Levels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>A whole session as the player plays it through the layout's buttons, then a restart.</summary>
    public class SessionTests
    {
        private static double Coins => CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY).Currency;

        [Fact]
        public void PlayEarnUpgradeEverythingAndMoveToTheNextStageThenRestart()
        {
            TestGame.Start();
            TestGame.Click("PlayButton");
            TestGame.Click("AutoplayButton");
            // Allows up to 600 seconds of game time for gold to exceed 6000 and for the order
            // system to reach its last grid level; the result is not asserted, so a timeout only
            // shows up in the later checks.
            EngineHost.RunUntil(() => Coins > 6000 && OrderSystem.Instance.IsLastGridLevelReached, 600);
            TestGame.Click("AutoplayButton");
            EngineHost.RunFor(3);
            Assert.True(OrderSystem.Instance.Level > 1);

            TestGame.Click("UpgradeButton");
            // Twenty clicks in all: five on the buy button of each of four rows. After them, every
            // item must report fully upgraded.
            for (int row = 0; row < 4; row++)
                for (int i = 0; i < 5; i++)
                    TestGame.Click($"Row{row}/Content/BuyButton");
            Assert.True(UpgradeSystem.Instance.IsAllItemsFullyUpgraded());

            // Balance and cost are read before the click, so after the stage change the expected
            // balance is coins - cost.
            var coins = Coins;
            var cost = LevelSystem.Instance.GetNextLevelData().RequiredCurrency;
            TestGame.Click("NextStageButton");
            EngineHost.RunFor(3);
            Assert.Equal(1, LevelSystem.Instance.CurrentLevelNumber);
            Assert.Equal(coins - cost, Coins);

            TestGame.Restart();
            Assert.Equal(1, LevelSystem.Instance.CurrentLevelNumber);
            Assert.Equal(coins - cost, Coins);
        }
    }
}
