using Xunit;

namespace Sniper.Tests
{
    /// <summary>Through the player: the arsenal, the store and the crates.</summary>
    public class ArsenalStoreCrateTests
    {
        // to the home page, then escape closes the main menu's pop-ups of a first arrival (the rank award, the gift pack)
        const string Home = "wait 0.3; click BtnTutorial; wait 6; key Escape; wait 1; key Escape; wait 1; ";
        const string AwmCard = "click Gun/Container/Table/Cell 001/CardWeaponArenal; wait 2; ";

        /// <summary>What the last `screen` printed.</summary>
        static string Last(string output) => output.Substring(output.LastIndexOf("== "));

        [Fact]
        public void TheBackKeyOnTheArsenalTabGoesHome()
        {
            string[] s = Touches.Screens(Session.Run(Home + "click ArsenalBtn; wait 2; screen; key Escape; wait 2; screen"));
            Assert.Contains("[UIArsenal]", s[1]);
            Assert.DoesNotContain("[UIArsenal]", s[2]);
            Assert.Contains("[UIHomePage]", s[2]);
        }

        [Fact]
        public void EquipAndUpgradeAWeaponPayingItsCostAndGoingToTheStoreWhenCoinsAreShort()
        {
            string output = Session.Run(Home
                + "click BG/StoreBtn; wait 3; click CardStoreSpecialOffer 2/BtnBuy; wait 2; "      // the daily AWM cards, 500 coins
                + "click BtnCtrl/BtnPurchase; wait 2; click BtnConfirm; wait 2; "
                + "click ArsenalBtn; wait 3; " + AwmCard + "click Cell 2/CardWeaponPopover/tSelect/SelectBtn; wait 2; "
                + "click Cell 2/CardWeaponPopover/tUpgrade/UpgradeBtn; wait 2; screen; "                // no coins left
                + "click Container/StoreBtn; wait 3; click Coins/Container/Cell/0/btnBuy; wait 2; click BtnConfirm; wait 2; "
                + "click ArsenalBtn; wait 3; " + AwmCard + "click Card/CardWeaponPopover/tUpgrade/UpgradeBtn; wait 3; screen",
                env: new[] { "SNIPER_QUIET", "1", "SNIPER_SERVER_START_COINS", "500" });
            Assert.DoesNotContain("Exception:", output);
            string shortOfCoins = output.Substring(0, output.LastIndexOf("== "));
            Assert.Contains("Equipped/Container/Grid/Cell 0/CardWeaponEquiped/Card/Base/NameFloor/Name: AWM", shortOfCoins);
            Assert.Contains("Coin/Label: 0", shortOfCoins);
            Assert.Contains("wenzi: NOT ENOUGH COINS", shortOfCoins);
            string upgraded = Last(output);
            Assert.Contains("Coin/Label: 400", upgraded);                  // 500 bought, 100 paid for the upgrade
            Assert.Contains("CardWeaponPopover/Card/Base/CardGrade/GradeFloor/Grade: 2", upgraded);
        }

        [Fact]
        public void CoinsAreBoughtWithGemsWhileShortGemsAndUnpaidMoneyBuyNothing()
        {
            string output = Session.Run(Home
                + "click BG/StoreBtn; wait 3; click Coins/Container/Cell/0/btnBuy; wait 2; click BtnConfirm; wait 2; screen; "
                + "click Coins/Container/Cell/5/btnBuy; wait 2; screen; click Title Anchor/CrossBtn; wait 2; "  // 250 gems
                + "click Gems/Container/Cell/0/btnBuy; wait 3; screen",                                       // real money
                env: new[] { "SNIPER_QUIET", "1" });
            Assert.DoesNotContain("Exception:", output);
            string[] screens = output.Split("== ");
            Assert.Contains("Cash/Label: 45", screens[1]);
            Assert.Contains("Coin/Label: 1500", screens[1]);
            Assert.Contains("wenzi: NOT ENOUGH GEMS", screens[2]);
            Assert.Contains("Cash/Label: 45", screens[3]);
            Assert.DoesNotContain("[UIGetReward]", screens[3]);
        }

        [Fact]
        public void TheFreeSupplyCrateOpensRevealingOneCardATap()
        {
            string output = Session.Run(Home
                + "click CrateFree; wait 3; screen; click Adapte_F/Floor; wait 1.5; click Adapte_F/Floor; wait 1.5; screen; "
                + "click Adapte_F/Floor; wait 1.5; click Adapte_F/Floor; wait 2; screen",
                env: new[] { "SNIPER_QUIET", "1" });
            Assert.DoesNotContain("Exception:", output);
            string[] screens = output.Split("== ");
            Assert.Contains("[UIOpenCrate]", screens[1]);
            Assert.Contains("CardNum/CardFloor/CardNum: 2", screens[1]);     // coins and two stacks of cards
            Assert.Contains("CardNum/CardFloor/CardNum: 0", screens[2]);
            Assert.DoesNotContain("[UIOpenCrate]", screens[3]);
            Assert.Contains("CrateFree/Child0/Child0/RemainTime/Time: 03:59", screens[3]);
        }
    }
}
