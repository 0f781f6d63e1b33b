using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The mall (PlayZone.ShowMallWindow → GameStoreBaseUILogic) against the servers' stand-in: its shops
    /// and goods with prices from ShopInfo.xml / ShopGoods.xml, a pack bought in the weekly gift shop through
    /// its box window, and the same purchase refused once the gold is short.
    /// </summary>
    public class StoreJobTests
    {
        private const string Store = "UI Root/GUI_GameStore";
        private const string Box = "UI Root/GUI_BOXAWARDUI";

        private static string Label(GameSession s, string path)
        {
            return s.Find(path).GetComponent<UILabel>().text;
        }

        private static string Price(GameSession s, string cell)
        {
            return s.Find(Store + "/Table/" + cell + "/CostType").GetComponentInChildren<UILabel>().text;
        }

        private static int ServerCount(GameServer.RoleState role, int goodsID)
        {
            int count = 0;
            foreach (GoodsData gd in role.Data.GoodsDataList)
            {
                if (gd.GoodsID == goodsID)
                {
                    count += gd.GCount;
                }
            }
            return count;
        }

        [Fact]
        public void MallListsShopsWithPricesBuysAPackAndRefusesItWhenTheGoldIsShort()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("shopper"));
                Assert.True(s.CreateRole("Shopper", 0));
                GameServer.RoleState role = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                Assert.Equal(10000, Global.Data.roleData.Money1);

                PlayZone.GetInstance().ShowMallWindow();
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_BaseStore));

                // The shop tabs, and the first shop's pages (热销, 药品) with their goods and prices.
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "/Table/101_1")));
                Assert.Equal("金币商城", Label(s, Store + "/BottomGrid/1/0"));
                Assert.Equal("每周礼包", Label(s, Store + "/BottomGrid/3/0"));
                Assert.Equal("热销", Label(s, Store + "/FenYeGrid/101"));
                Assert.Equal("回城卷轴", Label(s, Store + "/Table/101_0/NameLabel"));
                Assert.Equal("10", Price(s, "101_0"));
                Assert.Equal("布衣", Label(s, Store + "/Table/101_1/NameLabel"));
                Assert.Equal("15000", Price(s, "101_1"));
                s.Click(Store + "/FenYeGrid/102");
                Assert.Equal("小瓶红药水", Label(s, Store + "/Table/102_0/NameLabel"));
                Assert.Equal("5", Price(s, "102_0"));

                // The weekly gift shop: one pack, bought at most twice a week.
                s.Click(Store + "/BottomGrid/3");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "/Table/301_0")));
                Assert.Equal("药水礼包", Label(s, Store + "/Table/301_0/NameLabel"));
                Assert.Equal("6000", Price(s, "301_0"));
                Assert.Equal("2", Label(s, Store + "/Table/301_0/CanBuyNumValue"));

                // Its box window shows the price and what is in the pack; buying asks first.
                s.Click(Store + "/Table/301_0/301_0_GoodsIcon");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BoxAwardUI));
                Assert.Equal("6000", Label(s, Box + "/zuanshiLAb"));
                Transform awards = s.Find(Box + "/AwardGrid").transform;
                Assert.Equal(2, awards.childCount);
                Assert.Equal("5", awards.GetChild(0).Find("GoodsNum").GetComponent<UILabel>().text);
                s.Click(Box + "/BtnBuy");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");

                Assert.True(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1301) == 1 && Global.Data.roleData.Money1 == 4000));
                Assert.True(s.RunUntil(() => "1" == Label(s, Store + "/Table/301_0/CanBuyNumValue")));
                Assert.Equal(4000, role.Data.Money1);
                Assert.Equal(1, ServerCount(role, 1301));
                Assert.Equal(1, role.ShopBuys[8].Count);

                // Once more with 4000 gold: the price shows red, buying opens the guide to getting
                // gold instead of asking, and nothing is bought.
                s.Click(Store + "/Table/301_0/301_0_GoodsIcon");
                Assert.Equal("[f94f4f]6000[-]", Label(s, Box + "/zuanshiLAb"));
                s.Click(Box + "/BtnBuy");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                Assert.Equal("STR_Common_Gold", Label(s, "UI Root/GUI_BAODIANGUIDE/itemName"));
                Assert.Null(GameObject.Find("UI Root/GUI_CommonMessageTMNew"));
                s.RunUntil(() => false, 30);
                Assert.Equal(4000, Global.Data.roleData.Money1);
                Assert.Equal(1, GoodsManager.GetTotalGoodsCountByID(1301));
                Assert.Equal(4000, role.Data.Money1);
                Assert.Equal(1, ServerCount(role, 1301));
                Assert.Equal(1, role.ShopBuys[8].Count);
            }
        }
    }
}
