using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The test panel's 一键回收包裹 sells the bag's goods that can be sold at their tips' prices (the worn
    /// ones and those the table keeps stay); the mall's weekly pack shows its discount and old price, and the shops
    /// without pages show none of the shop before them.
    /// </summary>
    public class QuickSaleAndMallJobTests
    {
        [Fact]
        public void OneKeyRecyclingSellsTheBagsSaleableGoodsAtTheirTipsPrices()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = GrowthStatesJobTests.NewRole(s, "Recycler");
                // 80 town scrolls more (stacks of 20 at PriceTwo 10: seven stacks to sell, two replies) and a red rose
                // (SaleStatus 0)
                GrowthStatesJobTests.GiveGoods(s, 1003, 80);
                GrowthStatesJobTests.GiveGoods(s, 2001, 1);
                long money = role.Data.Money1;

                TestPanelJobTests.PressF1(s);
                s.Click("UI Root/GUI_F1TESTCODE/Panel1/list1_3/一键回收包裹/btn");
                // 10 red and 10 blue potions at 5, 82 town scrolls at 10
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == money + 920));
                Assert.Equal(money + 920, role.Data.Money1);
                // left: the worn sword and clothes, and the rose
                Assert.Equal(3, role.Data.GoodsDataList.Count);
                Assert.Equal(3, Global.Data.roleData.GoodsDataList.Count);
                foreach (GoodsData g in Global.Data.roleData.GoodsDataList)
                {
                    Assert.True(g.Using > 0 || g.GoodsID == 2001);
                }
            }
        }

        [Fact]
        public void TheWeeklyPackShowsItsDiscountAndOldPriceAndShopsWithoutPagesShowNone()
        {
            using (GameSession s = new GameSession())
            {
                const string Store = "UI Root/GUI_GameStore/";
                GrowthStatesJobTests.NewRole(s, "Weekly");
                s.Click(GameSession.FunctionButtons + "RightBot_BtnShangCheng");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "Table/101_1")));
                s.Click(Store + "BottomGrid/2");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "FenYe/FenYeGrid/201")));

                // the weekly gift shop: no pages, its pack at 8 折 of 7500
                s.Click(Store + "BottomGrid/3");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "Table/301_0")));
                Assert.Null(GameObject.Find(Store + "FenYe"));
                Assert.Equal("8", s.Text(Store + "Table/301_0/DaZhe"));
                s.Click(Store + "Table/301_0/301_0_GoodsIcon");
                Assert.Equal("7500", s.Text("UI Root/GUI_BOXAWARDUI/oldValue"));
                Assert.Equal("6000", s.Text("UI Root/GUI_BOXAWARDUI/zuanshiLAb"));
                s.Click("UI Root/GUI_BOXAWARDUI/CloseBtn");

                s.Click(Store + "BottomGrid/9");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "Table/901_0")));
                Assert.Null(GameObject.Find(Store + "FenYe"));
                s.Click(Store + "BottomGrid/1000");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "Table/1_0")));
                Assert.Null(GameObject.Find(Store + "FenYe"));
            }
        }
    }
}
