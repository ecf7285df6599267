/*
 * Drives the upgrade feature through the running game. Each test starts a fresh game with
 * TestGame.Start and may add gold. It then acts through UI clicks by object path or directly on
 * UpgradeSystem, and checks the saved level, the coin balance and the row text. The static helpers
 * read shared singletons, so they only work after TestGame.Start has run. Row finds the entry view
 * bound to an object id, and Text and BuyButton reach into a row by fixed child paths, so the
 * tests depend on the layout's hierarchy names.
 */
using System.Collections.Generic;
using System.Linq;
using LanroTra.Constants;
using LanroTra.OrderLinker.LevelEnd.Events;
using LanroTra.OrderLinker.Upgrade;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using LanroTra.UI.Windows.Upgrade;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Stage1's objects are Donut, Coffee, Macaron, IceCream; each has five tiers priced 20, 80, 180, 320, 500.</summary>
    public class UpgradeTests
    {
        private static readonly string[] StageObjects = { "Donut", "Coffee", "Macaron", "IceCream" };
        /// <summary>
        /// Sum of every tier price of one object, 1100 coins. It buys exactly five upgrades, from
        /// level 0 to the top level.
        /// </summary>
        private const int AllTiersPrice = 20 + 80 + 180 + 320 + 500;

        private static UpgradeSystem Upgrades => UpgradeSystem.Instance;

        private static CurrencyData Gold => CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY);

        private static UpgradeWindow Window => WindowSystem.Instance.Get<UpgradeWindow>();

        /// <summary>
        /// Reads the level from the upgrade save data rather than from the UI, so a test can
        /// compare what was stored with what a row shows.
        /// </summary>
        private static int LevelOf(string id) => Upgrades.UpgradeSaveData.GetObjectSaveDataWithId(id).UpgradeLevel;

        /// <summary>
        /// Single throws when no row, or more than one row, is bound to the id, so a missing or
        /// duplicate binding fails the test here. Rows with null ObjectData are skipped because the
        /// layout may hold spare rows.
        /// </summary>
        private static UpgradeItemEntryView Row(string id) =>
            Object.FindObjectsOfType<UpgradeItemEntryView>().Single(r => r.ObjectData != null && r.ObjectData.Id == id);

        /// <summary>
        /// Transform.Find returns null for a missing path, so a renamed child makes this throw
        /// rather than yield empty text.
        /// </summary>
        private static string Text(Component row, string path) => row.transform.Find(path).GetComponent<TextMeshProUGUI>().text;

        private static Button BuyButton(Component row) => row.transform.Find("Content/BuyButton").GetComponent<Button>();

        [Fact]
        public void FooterButtonOpensTheWindowWithOneRowPerStageObject()
        {
            TestGame.Start();
            Assert.False(Window.IsVisible);
            // Orders are available for the loaded stage: the footer button is live and shows its notification.
            var footer = Object.FindObjectsOfType<Button>().Single(b => b.name == "UpgradeButton");
            Assert.True(footer.interactable);
            Assert.True(footer.transform.Find("Notification").gameObject.activeSelf);
            TestGame.Click("UpgradeButton");
            Assert.True(Window.IsVisible);
            // Rows the stage does not fill are left as the layout has them (reported: the layout holds five rows for four objects).
            var rows = Object.FindObjectsOfType<UpgradeItemEntryView>().Where(r => r.ObjectData != null).ToArray();
            // The ids are ordered by their position in StageObjects because FindObjectsOfType
            // gives no order to rely on. The equality then checks that all four objects have a row
            // and that none is repeated.
            Assert.Equal(StageObjects, rows.Select(r => r.ObjectData.Id).OrderBy(i => System.Array.IndexOf(StageObjects, i)));
            // No coins at the first start: every row is upgradable at level 0 for 20, and cannot be bought yet.
            foreach (var row in rows)
            {
                // The name cell carries rich-text markup: the object's name, then a smaller
                // current/max level, here 0 of 5.
                Assert.Equal($"{row.ObjectData.Name}<size=80%> 0/5", Text(row, "Content/Name"));
                Assert.Equal("20", Text(row, "Content/BuyButton/Price/Text"));
                Assert.True(row.transform.Find("Content/BuyButton/Price").gameObject.activeSelf);
                Assert.False(row.transform.Find("Content/Lock").gameObject.activeSelf);
                // The button is not interactable because the starting balance is below the 20-coin
                // first tier.
                Assert.False(BuyButton(row).interactable);
            }
        }

        [Fact]
        public void BuyPaysRaisesTheLevelAndUpdatesTheRow()
        {
            TestGame.Start();
            // 100 coins covers the 20-coin first tier. The balance is compared against the amount
            // read just before the click, not against 100.
            Gold.AddCurrency(100);
            TestGame.Click("UpgradeButton");
            var row = Row("Coffee");
            Assert.True(BuyButton(row).interactable);
            var coins = Gold.Currency;
            TestGame.Click(row.name + "/Content/BuyButton");
            // One purchase costs 20, raises Coffee from 0 to 1 and moves the shown price to the
            // second tier, 80. Donut stays at 0, so only the clicked row's object changes.
            Assert.Equal(coins - 20, Gold.Currency);
            Assert.Equal(1, LevelOf("Coffee"));
            Assert.Equal(0, LevelOf("Donut"));
            Assert.Equal("Coffee<size=80%> 1/5", Text(row, "Content/Name"));
            Assert.Equal("80", Text(row, "Content/BuyButton/Price/Text"));
        }

        [Fact]
        public void CloseButtonHidesTheWindow()
        {
            TestGame.Start();
            TestGame.Click("UpgradeButton");
            Assert.True(Window.IsVisible);
            TestGame.Click("UpgradeCloseButton");
            Assert.False(Window.IsVisible);
            // Hiding also deactivates the window's Content child, not only the visibility flag.
            Assert.False(Window.transform.Find("Content").gameObject.activeSelf);
        }

        [Fact]
        public void TooFewCoinsRefusedAndMaxedObjectRefused()
        {
            TestGame.Start();
            // The first tier costs 20.
            var coins = Gold.Currency;
            // Precondition of the refusal case: a fresh game must start with fewer coins than the
            // first tier. A refused upgrade then leaves both balance and level unchanged.
            Assert.True(coins < 20);
            Assert.False(Upgrades.TryUpgrade("Donut"));
            Assert.Equal(coins, Gold.Currency);
            Assert.Equal(0, LevelOf("Donut"));

            // With exactly 1100 added, five purchases spend 20+80+180+320+500 and bring the
            // balance back to its starting value, as checked after the loop.
            Gold.AddCurrency(AllTiersPrice);
            for (int i = 0; i < 5; i++) Assert.True(Upgrades.TryUpgrade("Donut"));
            Assert.Equal(5, LevelOf("Donut"));
            Assert.Equal(coins, Gold.Currency);
            // A maxed object is refused even with 1000 spare coins, and the refusal takes nothing
            // from the balance.
            Gold.AddCurrency(1000);
            Assert.False(Upgrades.TryUpgrade("Donut"));
            Assert.Equal(coins + 1000, Gold.Currency);
            Assert.Equal(5, LevelOf("Donut"));
            Assert.False(Upgrades.IsObjectFurtherUpgradable("Donut"));

            // The row of a maxed object shows it maxed: no price, no buy.
            TestGame.Click("UpgradeButton");
            var row = Row("Donut");
            Assert.Equal("Donut<size=80%> 5/5", Text(row, "Content/Name"));
            // At 5/5 the price and info elements are hidden, and TryGetNextUpgradeData reports no
            // further tier for the saved level.
            Assert.False(row.transform.Find("Content/BuyButton/Price").gameObject.activeSelf);
            Assert.False(row.transform.Find("Content/Info").gameObject.activeSelf);
            Assert.False(BuyButton(row).interactable);
            Assert.False(row.ObjectData.TryGetNextUpgradeData(out _, LevelOf("Donut")));
        }

        [Fact]
        public void ObjectUnknownToTheCatalogIsNotUpgradable()
        {
            TestGame.Start();
            Gold.AddCurrency(1000);
            var coins = Gold.Currency;
            Assert.False(Upgrades.IsObjectUpgradable("Cupcake"));
            Assert.False(Upgrades.IsObjectFurtherUpgradable("Cupcake"));
            // The two checks above return false for an id outside the catalog, but TryUpgrade is
            // expected to throw for it, with the balance untouched.
            Assert.Throws<System.InvalidOperationException>(() => Upgrades.TryUpgrade("Cupcake"));
            Assert.Equal(coins, Gold.Currency);
        }

        [Fact]
        public void EveryItemMaxedMakesTheStageConditionTrue()
        {
            TestGame.Start();
            var updates = new List<LevelEndConditionsUpdatedEvent>();
            System.Action<LevelEndConditionsUpdatedEvent> onUpdate = updates.Add;
            // Collects every LevelEndConditionsUpdatedEvent. The handler is removed in finally so
            // a failed assertion cannot leave it registered.
            EventManager.RegisterHandler(onUpdate);
            try
            {
                // 4 × 1100 = 4400 coins, enough to take all four objects to level 5.
                Gold.AddCurrency(AllTiersPrice * StageObjects.Length);
                foreach (var id in StageObjects)
                    for (int i = 0; i < 5; i++)
                    {
                        Assert.False(Upgrades.IsAllItemsFullyUpgraded());
                        Assert.True(Upgrades.TryUpgrade(id));
                        // Each upgrade must raise an update event, and the upgrade condition turns
                        // true only on the twentieth purchase: IceCream's fifth tier, i == 4.
                        // IsAllItemsFullyUpgraded stays false before every purchase.
                        Assert.Equal(id == "IceCream" && i == 4, updates[^1].ObjectUpgradeConditionSatisfied);
                    }
            }
            finally
            {
                EventManager.UnregisterHandler(onUpdate);
            }
            Assert.True(Upgrades.IsAllItemsFullyUpgraded());
            // The next-stage panel no longer lists the upgrade condition.
            TestGame.Click("UpgradeButton");
            Assert.False(Window.transform.Find("Content/StageEnd/UpgradeCondition").gameObject.activeSelf);
        }

        [Fact]
        public void UpgradeLevelsSurviveARestart()
        {
            TestGame.Start();
            Gold.AddCurrency(100);
            TestGame.Click("UpgradeButton");
            // The two clicks cost 20 then 80, using the full 100 coins added above.
            TestGame.Click(Row("Macaron").name + "/Content/BuyButton");
            TestGame.Click(Row("Macaron").name + "/Content/BuyButton");
            Assert.Equal(2, LevelOf("Macaron"));
            // After Restart the level must still read 2 while Donut stays 0. The purchase is
            // expected to persist, not just live in memory, and the reopened row must show it.
            TestGame.Restart();
            Assert.Equal(2, LevelOf("Macaron"));
            Assert.Equal(0, LevelOf("Donut"));
            TestGame.Click("UpgradeButton");
            Assert.Equal("Macaron<size=80%> 2/5", Text(Row("Macaron"), "Content/Name"));
        }
    }
}
