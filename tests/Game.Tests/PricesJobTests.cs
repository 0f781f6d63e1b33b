using AldaRix.GameEngine.Logic;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Prices: selling a stack from the bag pays the goods tip's 售价, goods that the table lets sell at
    /// PriceTwo 0 are taken for the tip's 0; the dragon's treasure shows its prices on its first open.
    /// </summary>
    public class PricesJobTests
    {
        [Fact]
        public void SellingAStackPaysWhatItsTipShows()
        {
            using (GameSession s = new GameSession())
            {
                const string Tip = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/";
                GrowthStatesJobTests.NewRole(s, "seller");
                long money = Global.Data.roleData.Money1;
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                // the new role's two 回城卷轴 at PriceTwo 10
                s.Click("UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid/GoodIcon(Clone)[3]");
                Assert.Equal("20", s.Text(Tip + "txtSalePrice_1"));
                s.Click(Tip + "Menus/ChushouIcon");
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == money + 20));
            }
        }

        [Fact]
        public void TheDragonsTreasureShowsItsPricesOnItsFirstOpen()
        {
            using (GameSession s = new GameSession())
            {
                const string Dragon = "UI Root/GUI_DRAGONBAONEW/";
                GrowthStatesJobTests.NewRole(s, "FirstLook");
                s.ClickBranchTask(10);
                // SystemParams' QiFuMoney, read before the screen draws its pool
                Assert.Equal("90", s.Text(Dragon + "normalTenBangCount"));
                Assert.Equal("10", s.Text(Dragon + "normalOneCount"));
                Assert.Equal("90", s.Text(Dragon + "normalTenCount"));
            }
        }

        [Fact]
        public void GoodsSoldAtTheirTipsZeroLeaveTheBagForNoGold()
        {
            using (GameSession s = new GameSession())
            {
                const string Bag = "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid";
                const string Tip = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/";
                RoleState role = GrowthStatesJobTests.NewRole(s, "GiftSeller");
                GrowthStatesJobTests.GiveGoods(s, 1301, 2);
                long money = role.Data.Money1;
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                // 药水礼包: SaleStatus 1, PriceTwo 0
                UICamera.Notify(EquipJobTests.Icon(s, Bag, 1301).gameObject, "OnClick", null);
                Assert.True(s.RunUntil(() => "0" == s.Text(Tip + "txtSalePrice_1")));
                s.Click(Tip + "Menus/ChushouIcon");
                Assert.True(s.RunUntil(() => null == EquipJobTests.Icon(s, Bag, 1301)));
                Assert.Equal(money, role.Data.Money1);
            }
        }
    }
}
