using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The mall (the main screen's mall button → GameStoreBaseUILogic) against the servers' stand-in: its shops
    /// and goods with prices from ShopInfo.xml / ShopGoods.xml, goods bought from their icon's tip and a pack
    /// through its box window, each refused once the gold is short.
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

        /// <summary>Signs in, creates a warrior and enters the game; his record on the servers' stand-in.</summary>
        private static GameServer.RoleState Enter(GameSession s, string account, string name)
        {
            Assert.True(s.Login(account));
            Assert.True(s.CreateRole(name, 0));
            return s.Servers.World.GetRole(Global.Data.roleData.RoleID);
        }

        private const string GoodsTip = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/Menus/BuyNumIcon";
        private const string EquipTip = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)/Menus/BuyNumIcon";

        [Fact]
        public void AGoodsIconsTipBuysTheCountChosenAndRefusesWhatTheGoldDoesNotCover()
        {
            using (GameSession s = new GameSession())
            {
                GameServer.RoleState role = Enter(s, "buyer", "Buyer");
                s.Click(GameSession.FunctionButtons + "RightBot_BtnShangCheng");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "/Table/101_1")));

                // two town scrolls at 10 (the goods tip's plus raises the count)
                s.Click(Store + "/Table/101_0/101_0_GoodsIcon");
                s.Click(GoodsTip + "/AddIcon");
                Assert.Equal("20", Label(s, "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/priceAll"));
                s.Click(GoodsTip);
                Assert.True(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1003) == 4 && Global.Data.roleData.Money1 == 9980));
                // the shop comes again with 3 of the 5 a day left
                Assert.True(s.RunUntil(() => "3" == Label(s, Store + "/Table/101_0/CanBuyNumValue")));
                Assert.Equal(4, ServerCount(role, 1003));
                Assert.Equal(9980, role.Data.Money1);

                // a novice sword for 100 diamonds in the diamond shop, through the equipment tip
                s.Click(Store + "/BottomGrid/9");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "/Table/901_1")));
                s.Click(Store + "/Table/901_1/901_1_GoodsIcon");
                s.Click(EquipTip);
                Assert.True(s.RunUntil(() => Global.Data.roleData.UserMoney == 400));
                Assert.Equal(2, ServerCount(role, 1101));
                Assert.Equal(400, role.Data.UserMoney);

                // the enhancing stone at 20000: its tip opens the guide to getting gold instead of buying
                s.Click(Store + "/BottomGrid/1");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "/Table/101_1")));
                s.Click(Store + "/FenYe/FenYeGrid/102");
                s.Click(Store + "/Table/102_2/102_2_GoodsIcon");
                s.Click(GoodsTip);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                s.RunUntil(() => false, 30);
                Assert.Equal(9980, role.Data.Money1);
                Assert.Equal(0, ServerCount(role, 1401));
            }
        }

        private const string ZhiGou = "UI Root/GUI_ZhiGouStore/";
        private const string ZhiGouBox = "UI Root/GUI_ZhiGouBOXAWARDUI/";

        [Fact]
        public void TheDirectBuyMallsOffersOpenTheirBoxAndOrderThePaymentAndOneAboveTheLevelHints()
        {
            using (GameSession s = new GameSession())
            {
                GameServer.RoleState role = Enter(s, "direct", "Direct");
                s.Click(GameSession.FunctionButtons + "RightBot_BtnZhiGou");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_ZhiGouStore));

                // the first tab's offers (ZhiGouTab.xml, the items of ZhiGou.xml with a tab): their box shows the pack
                Assert.True(s.RunUntil(() => null != GameObject.Find(ZhiGou + "Table/4_1")));
                Assert.Equal("超值礼包", s.Find(ZhiGou + "BottomGrid").transform.GetChild(0).Find("Label").GetComponent<UILabel>().text);
                Assert.Equal("药水礼包", Label(s, ZhiGou + "Table/3_0/NameLabel"));
                s.Click(ZhiGou + "Table/3_0/3_0_GoodsIcon");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhiGouBoxAwardUI));
                Assert.Equal("小瓶红药水和小瓶蓝药水各五瓶", Label(s, ZhiGouBox + "labelDescription"));
                Assert.Equal(2, s.Find(ZhiGouBox + "AwardGrid").transform.childCount);

                // buying makes the server's order and asks the payment stand-in (which answers unpaid) for it
                int orders = MidasMPplugin.orders.Count;
                s.Click(ZhiGouBox + "BtnBuy");
                Assert.True(s.RunUntil(() => MidasMPplugin.orders.Count == orders + 1));
                Assert.Equal("3", MidasMPplugin.orders[orders]);
                s.Click(ZhiGouBox + "CloseBtn");
                s.Click(ZhiGou + "Table/4_1/4_1_GoodsIcon");
                Assert.Contains("强化石", Label(s, ZhiGouBox + "title"));
                s.Click(ZhiGouBox + "BtnBuy");
                Assert.True(s.RunUntil(() => MidasMPplugin.orders.Count == orders + 2));
                Assert.Equal("4", MidasMPplugin.orders[orders + 1]);
                Assert.True(s.RunUntil(() => 0 == role.PayOrders.Count));
                s.Click(ZhiGouBox + "CloseBtn");

                // the next tab's sword pack needs level 10: its icon hints instead of opening the box
                s.Click(ZhiGou + "GoRight");
                Assert.True(s.RunUntil(() => null != GameObject.Find(ZhiGou + "Table/5_2")));
                s.Click(ZhiGou + "Table/5_2/5_2_GoodsIcon");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhiGouBoxAwardUI));
                Assert.Contains(string.Format(TMLocalization.Get("STR_XUYAODENGJIDADAO392"), Global.SetLevel(10, true, true)), s.Hints());
                Assert.Equal(orders + 2, MidasMPplugin.orders.Count);
            }
        }

        [Fact]
        public void ANewRolesVipTrialWindowStartsTheTrialAndComesNoMoreOnceTaken()
        {
            using (GameSession s = new GameSession())
            {
                // the window comes by itself on the new role's first entry
                GameServer.RoleState role = Enter(s, "trier", "Trier");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_VIPTeQuanTryUI)));
                s.Click("UI Root/GUI_VIPTRYGET/TiYanBtn");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_VIPTeQuanTryUI));
                Assert.True(s.RunUntil(() => NewBuffManager.IsInVipTryTime));
                Assert.Equal(1, role.Data.RoleCommonUseIntPamams[(int)CommonUseIntPamamsEnum.VIPTryHint]);

                // taken once, it does not come again
                s.StopClient();
                s.StartClient();
                Assert.True(s.Login("trier"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
                s.RunUntil(() => false, 30);
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_VIPTeQuanTryUI));
            }
        }

        [Fact]
        public void MallListsShopsWithPricesBuysAPackAndRefusesItWhenTheGoldIsShort()
        {
            using (GameSession s = new GameSession())
            {
                GameServer.RoleState role = Enter(s, "shopper", "Shopper");
                Assert.Equal(10000, Global.Data.roleData.Money1);

                s.Click(GameSession.FunctionButtons + "RightBot_BtnShangCheng");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_BaseStore));

                // The shop tabs, and the first shop's pages (热销, 药品) with their goods and prices.
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "/Table/101_1")));
                Assert.Equal("金币商城", Label(s, Store + "/BottomGrid/1/0"));
                Assert.Equal("每周礼包", Label(s, Store + "/BottomGrid/3/0"));
                Assert.Equal("热销", Label(s, Store + "/FenYe/FenYeGrid/101"));
                Assert.Equal("回城卷轴", Label(s, Store + "/Table/101_0/NameLabel"));
                Assert.Equal("10", Price(s, "101_0"));
                Assert.Equal("布衣", Label(s, Store + "/Table/101_1/NameLabel"));
                Assert.Equal("15000", Price(s, "101_1"));
                s.Click(Store + "/FenYe/FenYeGrid/102");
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
