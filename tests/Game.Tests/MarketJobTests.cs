/*
 * Drives two players through the market from end to end and checks three things after each step:
 * the client's windows, Alice's client-side data, and the server's role and market state. Alice
 * acts only through clicks on her client. Bob talks to the server directly through a Peer, sending
 * requests and waiting for replies by command id. Server-side goods and money are changed only
 * while Alice's client is stopped, and she re-enters afterwards. Every sale, purchase and removal
 * goes through an item's tip menu, which ClickIcon opens. The second test repeats the sale steps
 * and then takes the sword back off sale.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The market between two players against the servers' stand-in: Alice (the session's client, by clicks) puts
    /// a sword on sale from its tip in the bag, Bob (a second player) buys it; Alice buys Bob's sword from the
    /// market's 购买 tab once her income (收益) covers it.
    /// </summary>
    public class MarketJobTests
    {
        /// <summary>
        /// These are the window paths the tests read and click. Tabs gets a window type's number
        /// appended to name one tab button. EquipTip is the tip prefab's clone, under which the
        /// Menus buttons appear.
        /// </summary>
        private const string PutOnSale = "UI Root/GUI_PUTONSALETIPS/";
        private const string Buy = "UI Root/GUI_BUY/";
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";
        private const string EquipTip = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)/";

        /// <summary>
        /// Builds an identified sword of item 1105, count 1; the bag icon is later found by that
        /// item id. Id is the database id that grid rows and GoodsManager lookups use, so each call
        /// needs its own id.
        /// </summary>
        private static GoodsData Sword(long id)
        {
            return new GoodsData() { Id = id, GoodsID = 1105, GCount = 1, BagIndex = 11, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty };
        }

        /// <summary>A click on the goods icon under the object at path.</summary>
        private static void ClickIcon(GameSession s, string path)
        {
            // The icon is clicked by sending OnClick straight to it. The result of the wait for
            // the tip's Menus isn't asserted, so callers go on to click a menu button whatever it
            // returned.
            UICamera.Notify(PetJobTests.IconUnder(s, path).gameObject, "OnClick", null);
            s.RunUntil(() => null != GameObject.Find(EquipTip + "Menus"));
        }

        [Fact]
        public void ASwordOnSaleIsBoughtByAnotherWhoseCoinsComeAsIncomeAndBuyAnotherSword()
        {
            using (GameSession s = new GameSession())
            {
                // Alice with a sword and 50 diamonds; Bob with a sword on sale for 100 and 200 diamonds
                Assert.True(s.Login("alice"));
                Assert.True(s.CreateRole("Alice", 0));
                RoleState alice = s.Servers.World.FindRoleByName("Alice");
                using (Peer bob = Peer.Enter(s, "bob", "Bobo"))
                {
                    RoleState b = s.Servers.World.GetRole(bob.RoleID);
                    b.Data.GoodsDataList.Add(Sword(9003));
                    b.Data.UserMoney = 200;
                    // Bob puts sword 9003 on sale by request. The fourth argument, 100, is the
                    // price that later shows in the grid and as Alice's reference price.
                    bob.Game.SpriteSaleGoods(9003, -1, 0, 100, 0, 1);
                    // The sale reply must report 0 in its first field before Alice's data is
                    // changed.
                    Assert.Equal("0", bob.WaitFor(s, 655).fields[0]);
                    // Alice's sword and her 50 diamonds are set on the server while her client is
                    // stopped, and she then re-enters.
                    s.StopClient();
                    alice.Data.GoodsDataList.Add(Sword(9002));
                    alice.Data.UserMoney = 50;
                    SocialJobTests.Reenter(s, "alice", alice.RoleID);

                    // 上架 from the sword's tip: Bob's price as the reference; no price refused, 120 put on sale
                    s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                    UICamera.Notify(EquipJobTests.Icon(s, "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid", 1105).gameObject, "OnClick", null);
                    Assert.True(s.RunUntil(() => null != GameObject.Find(EquipTip + "Menus/m_BtnShangJia")));
                    s.Click(EquipTip + "Menus/m_BtnShangJia");
                    // The reference price shows Bob's 100, the only sword of this kind on sale at
                    // this point.
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_PutOnSale) && "100" == s.Text(PutOnSale + "CanKaoPrice")));
                    Assert.Contains("精钢剑", s.Text(PutOnSale + "GoodsName"));
                    // The first confirm is made with the price input still empty and must raise
                    // the hint.
                    s.Click(PutOnSale + "SureBtn");
                    Assert.Contains(TMLocalization.Get("STR_QINGSHURUSHOUJIA"), s.Hints());
                    s.Type(PutOnSale + "PriceInput", "120");
                    s.Click(PutOnSale + "SureBtn");
                    // Once the sword is on sale it sits in Alice's selling grid, and it is gone
                    // both from her client's goods and from her role's goods on the server.
                    Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_SELL/SellingGrid/9002")));
                    Assert.Null(GoodsManager.GetGoodsDataByDbID(9002));
                    Assert.Null(alice.Data.GoodsDataList.Find(g => g.Id == 9002));

                    // the market's 购买 tab: both swords; Bob's refused with 50 diamonds (the guide to diamonds)
                    s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_Trade_Buy);
                    // Rows are named by the goods' database ids, and Alice's own sword is listed
                    // next to Bob's.
                    Assert.True(s.RunUntil(() => null != GameObject.Find(Buy + "GoodsGrid/9003") && null != GameObject.Find(Buy + "GoodsGrid/9002")));
                    Assert.Equal("100", s.Text(Buy + "GoodsGrid/9003/Price"));
                    Assert.Equal("Bobo", s.Text(Buy + "GoodsGrid/9003/Seller"));
                    ClickIcon(s, Buy + "GoodsGrid/9003");
                    s.Click(EquipTip + "Menus/BuyNumIcon");
                    // Alice has 50 against a price of 100, so the guide window opens instead of a
                    // purchase going through.
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                    // Ten rounds with a condition that never holds give any stray purchase time to
                    // reach the server. Only then is it checked that Bob's money and his market
                    // entry are untouched.
                    s.RunUntil(() => false, 10);
                    Assert.Equal(200, b.Data.UserMoney);
                    Assert.NotNull(s.Servers.World.Market.Find(m => m.Goods.Id == 9003));

                    // Bob finds Alice's sword and buys it: she is told, her 收益 tab shows 108 (a tenth goes in tax)
                    bob.Game.SpriteMarketGoodsList2(0, "精钢", 0, 50);
                    // The search reply is read as SaleGoodsSearchResultData, and Alice's row is
                    // picked by its database id.
                    SaleGoodsSearchResultData found = Peer.Proto<SaleGoodsSearchResultData>(bob.WaitFor(s, 659));
                    SaleGoodsData alices = found.saleGoodsDataList.Find(g => g.SalingGoodsData.Id == 9002);
                    Assert.Equal("Alice", alices.RoleName);
                    // Bob pays the sale price read from the search, 120, so his 200 diamonds
                    // become 80.
                    bob.Game.SpriteMarketBuyGoods2(9002, 1105, 40, alices.SalingGoodsData.SaleYuanBao, 1);
                    Assert.Equal("0", bob.WaitFor(s, 660).fields[0]);
                    // Alice's client learns of the sale when its own list of goods on sale
                    // empties.
                    Assert.True(s.RunUntil(() => 0 == Global.Data.SaleGoodsDataList.Count));
                    Assert.NotNull(b.Data.GoodsDataList.Find(g => g.Id == 9002));
                    Assert.Equal(80, b.Data.UserMoney);
                    s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_Trade_Record);
                    // The income is 120 less a tenth: 120 − 12 = 108. It appears in a single row
                    // naming Bob.
                    Assert.True(s.RunUntil(() => "108" == s.Text("UI Root/GUI_TRADERECORDNew/TextTotalPirce") && 1 == SocialJobTests.Rows(s, "UI Root/GUI_TRADERECORDNew/tradeListTable").Count));
                    Transform row = SocialJobTests.Rows(s, "UI Root/GUI_TRADERECORDNew/tradeListTable")[0];
                    Assert.Equal("Bobo", row.Find("tradePlayerName").GetComponent<UILabel>().text);
                    Assert.Equal("108", row.Find("TextPirce").GetComponent<UILabel>().text);

                    // collected, the income buys Bob's sword
                    s.Click("UI Root/GUI_TRADERECORDNew/BtnGet");
                    // Collecting adds the 108 to Alice's 50, giving 158.
                    Assert.True(s.RunUntil(() => 158 == Global.Data.roleData.UserMoney));
                    s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_Trade_Buy);
                    Assert.True(s.RunUntil(() => null != GameObject.Find(Buy + "GoodsGrid/9003")));
                    ClickIcon(s, Buy + "GoodsGrid/9003");
                    s.Click(EquipTip + "Menus/BuyNumIcon");
                    // This time a confirm box comes up and its OK makes the purchase: 158 − 100
                    // leaves 58.
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    Assert.True(s.RunUntil(() => null != GoodsManager.GetGoodsDataByDbID(9003) && 58 == Global.Data.roleData.UserMoney));
                    // The grid row is waited for separately, since it can go later than the goods
                    // arrive.
                    Assert.True(s.RunUntil(() => null == GameObject.Find(Buy + "GoodsGrid/9003")));
                    Assert.Equal(58, alice.Data.UserMoney);
                    // Bob's profit is his price of 100 less a tenth, which is 90. With both swords
                    // sold, the server's market is empty.
                    Assert.Equal(90, b.Data.MarketProfitMoney);
                    Assert.Empty(s.Servers.World.Market);
                }
            }
        }

        [Fact]
        public void ASwordOnSaleIsTakenOffSaleFromItsTipBackIntoTheBag()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("alice"));
                Assert.True(s.CreateRole("Alice", 0));
                RoleState alice = s.Servers.World.FindRoleByName("Alice");
                // The sword is added on the server while Alice's client is stopped, then she
                // re-enters.
                s.StopClient();
                alice.Data.GoodsDataList.Add(Sword(9002));
                SocialJobTests.Reenter(s, "alice", alice.RoleID);

                // 上架 at 120 from the sword's tip in the bag
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                UICamera.Notify(EquipJobTests.Icon(s, "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid", 1105).gameObject, "OnClick", null);
                Assert.True(s.RunUntil(() => null != GameObject.Find(EquipTip + "Menus/m_BtnShangJia")));
                s.Click(EquipTip + "Menus/m_BtnShangJia");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_PutOnSale)));
                s.Type(PutOnSale + "PriceInput", "120");
                s.Click(PutOnSale + "SureBtn");
                Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_SELL/SellingGrid/9002")));

                // 下架 from the tip of the sword on sale: back in the bag, off the market
                ClickIcon(s, "UI Root/GUI_SELL/SellingGrid/9002");
                s.Click(EquipTip + "Menus/btnXiaJia");
                Assert.True(s.RunUntil(() => null != GoodsManager.GetGoodsDataByDbID(9002)));
                Assert.True(s.RunUntil(() => null == GameObject.Find("UI Root/GUI_SELL/SellingGrid/9002")));
                Assert.Empty(Global.Data.SaleGoodsDataList);
                Assert.Empty(s.Servers.World.Market);
                // On the server the sword is back in the role's goods with Site 0.
                Assert.Equal(0, alice.Data.GoodsDataList.Find(g => g.Id == 9002).Site);
            }
        }
    }
}
