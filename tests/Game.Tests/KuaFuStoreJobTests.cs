using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The cross-server store (KuaFuStoreUILogic, shop 1000 of ShopInfo.xml), reached from the guide to where
    /// enhancement stones are got, which the forge's refining opens when no stone is left: its goods with the
    /// role's and the servers' counts left, bought through the goods tip against the servers' stand-in.
    /// </summary>
    public class KuaFuStoreJobTests
    {
        private const string Store = "UI Root/GUI_KUAFUSTORE/";
        private const string BuyButton = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/Menus/BuyNumIcon";

        [Fact]
        public void TheStonesGuideOpensTheStoreWhichSellsStonesForDiamondsUpToTheRolesCount()
        {
            using (GameSession s = new GameSession())
            {
                // a warrior without stones, with 120 diamonds; the store sells a stone for 50, five a day
                RoleState role = EntranceScreensBTests.Warrior(s, "Voyager", r => r.Data.UserMoney = 120);

                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_LianLu");
                s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindows_JingLian);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JingLian)));
                s.Click("UI Root/GUI_JingLian/JingLianBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                Assert.Equal("跨服商店", s.Text("UI Root/GUI_BAODIANGUIDE/Grid/0/Label"));
                s.Click("UI Root/GUI_BAODIANGUIDE/Grid/0");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_KuaFuStore)));

                // the stone: its price, five left for the role, 100 for the servers
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "Table/1_0")));
                Assert.Null(GameObject.Find(Store + "StoreItem"));
                Assert.Equal("强化石", s.Text(Store + "Table/1_0/NameLabel"));
                Assert.Equal("50", s.Find(Store + "Table/1_0/CostType").GetComponentInChildren<UILabel>().text);
                Assert.Equal("5", s.Text(Store + "Table/1_0/CanBuyNumValue"));
                Assert.EndsWith("100/100", s.Text(Store + "Table/1_0/TotalNumValue"));

                // two for 100 diamonds; the counts come again
                s.Click(Store + "Table/1_0/1_0_GoodsIcon");
                s.Click(BuyButton + "/AddIcon");
                s.Click(BuyButton);
                Assert.True(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1401) == 2 && Global.Data.roleData.UserMoney == 20));
                Assert.True(s.RunUntil(() => "3" == s.Text(Store + "Table/1_0/CanBuyNumValue")));
                Assert.EndsWith("98/100", s.Text(Store + "Table/1_0/TotalNumValue"));
                Assert.Equal(20, role.Data.UserMoney);
                Assert.Equal(2, role.Data.GoodsDataList.Find(g => g.GoodsID == 1401).GCount);

                // one more with 20 diamonds left: the guide to diamonds instead, nothing bought
                s.Click(Store + "Table/1_0/1_0_GoodsIcon");
                s.Click(BuyButton);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                Assert.Equal(TMLocalization.Get("STR_GUAJI_ZuanShi"), s.Text("UI Root/GUI_BAODIANGUIDE/itemName"));
                s.RunUntil(() => false, 20);
                Assert.Equal(2, GoodsManager.GetTotalGoodsCountByID(1401));
                Assert.Equal(20, role.Data.UserMoney);
                Assert.Equal("3", s.Text(Store + "Table/1_0/CanBuyNumValue"));
            }
        }
    }
}
