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
        private static void Click(string path)
        {
            var button = Object.FindObjectsOfType<Button>().First(b => PathOf(b.transform).EndsWith("/" + path));
            button.onClick.Invoke();
            EngineHost.RunFor(0.5f);
        }

        private static string PathOf(Transform t) => t == null ? "" : PathOf(t.parent) + "/" + t.name;

        private static double Coins => CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY).Currency;

        [Fact]
        public void PlayEarnUpgradeEverythingAndMoveToTheNextStageThenRestart()
        {
            TestGame.Start();
            Click("PlayButton");
            Click("AutoplayButton");
            EngineHost.RunUntil(() => Coins > 6000 && OrderSystem.Instance.IsLastGridLevelReached, 600);
            Click("AutoplayButton");
            EngineHost.RunFor(3);
            Assert.True(OrderSystem.Instance.Level > 1);

            Click("UpgradeButton");
            for (int row = 0; row < 4; row++)
                for (int i = 0; i < 5; i++)
                    Click($"Row{row}/Content/BuyButton");
            Assert.True(UpgradeSystem.Instance.IsAllItemsFullyUpgraded());

            var coins = Coins;
            var cost = LevelSystem.Instance.GetNextLevelData().RequiredCurrency;
            Click("NextStageButton");
            EngineHost.RunFor(3);
            Assert.Equal(1, LevelSystem.Instance.CurrentLevelNumber);
            Assert.Equal(coins - cost, Coins);

            TestGame.Restart();
            Assert.Equal(1, LevelSystem.Instance.CurrentLevelNumber);
            Assert.Equal(coins - cost, Coins);
        }
    }
}
