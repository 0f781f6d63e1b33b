/*
 * Runs one end-to-end test of the market's trade record. While the client is stopped, it writes a
 * sword, 90 of unpaid income and one sale log straight into the role's server state, then
 * re-enters so the client loads them. From there it walks the UI from the bag to the record tab
 * and checks the sale row and the paging. Finally it collects the income and checks both client
 * and server.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The market's trade record and income (收益), reached from the bag: a sword's tip puts it up for sale,
    /// which opens the market with its tabs, against the servers' stand-in.
    /// </summary>
    public class TradeRecordJobTests
    {
        /// <summary>
        /// Shared prefix for every record widget path used below.
        /// </summary>
        private const string RecordUI = "UI Root/GUI_TRADERECORDNew/";

        [Fact]
        public void TheIncomeTabListsTheSalesAndCollectsTheIncomeAndStopsAtTheLastPage()
        {
            using (GameSession s = new GameSession())
            {
                // a warrior with a sword (精钢剑 1105) in the bag, who sold one before
                Assert.True(s.Login("trader"));
                Assert.True(s.CreateRole("Trader", 0));
                RoleState role = s.Servers.World.FindRoleByName("Trader");
                // The server data is edited while the client is stopped, and the later re-entry
                // makes the client receive the seeded goods, income and log.
                s.StopClient();
                role.Data.GoodsDataList.Add(new GoodsData() { Id = 9002, GoodsID = 1105, GCount = 1, BagIndex = 11, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
                role.Data.MarketProfitMoney = 90;
                // A sale of 100 with 10 tax is expected to show as 90 in its row, matching
                // MarketProfitMoney.
                role.TradeLog.Add(new BaiTanLogItemData() { rid = role.RoleID, GoodsID = 1105, GoodsNum = 1, TotalPrice = 100, Tax = 10, OtherRoleID = 77,
                    OwerRName = "Trader", OtherRName = "Buyer", BuyTime = "2024-01-01 10:00" });
                SocialJobTests.Reenter(s, "trader", role.RoleID);
                // Read after re-entry, so the later check adds 90 to the balance the client
                // actually loaded.
                int diamonds = Global.Data.roleData.UserMoney;

                // the bag, the sword's tip, 上架: the market opens on selling, its 收益 tab on the record
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                Transform grid = s.Find("UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid").transform;
                // Every active cell holding goods 1105 is clicked; only one is seeded, so the tip
                // opens once.
                foreach (Transform cell in grid)
                {
                    GoodsIcon icon = cell.GetComponent<GoodsIcon>();
                    if (cell.gameObject.activeSelf && null != icon.goodsData && 1105 == icon.goodsData.GoodsID)
                    {
                        UICamera.Notify(cell.gameObject, "OnClick", null);
                    }
                }
                string menus = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)/Menus/";
                // The tip's menu buttons appear only after a few frames, hence the wait.
                Assert.True(s.RunUntil(() => null != GameObject.Find(menus + "m_BtnShangJia")));
                s.Click(menus + "m_BtnShangJia");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Trade_Sell)));
                // Each tab button's name ends in its window type's integer value.
                s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindows_Trade_Record);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_Trade_Record));

                Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, RecordUI + "tradeListTable").Count == 1));
                // The row template itself must stay hidden under the record root.
                Assert.Null(GameObject.Find(RecordUI + "tradeItem"));
                Transform row = SocialJobTests.Rows(s, RecordUI + "tradeListTable")[0];
                Assert.Equal("Buyer", row.Find("tradePlayerName").GetComponent<UILabel>().text);
                Assert.Equal("90", row.Find("TextPirce").GetComponent<UILabel>().text);
                // The new marker shows because the log's IsFetched is not yet set.
                Assert.True(row.Find("newRrcord").gameObject.activeSelf);
                // One log fills a single page, so "1/1".
                Assert.Equal("1/1", s.Text(RecordUI + "pageNum"));
                Assert.Equal("90", s.Text(RecordUI + "TextTotalPirce"));

                // no page after the last
                s.Click(RecordUI + "AddPage");
                Assert.Contains(TMLocalization.Get("STR_YIDAODAZUIDAYE6142"), s.Hints());
                Assert.Equal("1/1", s.Text(RecordUI + "pageNum"));

                // the income comes in diamonds, the sale is no longer new
                s.Click(RecordUI + "BtnGet");
                // Collecting goes to the server, so the totals are polled rather than read at
                // once.
                Assert.True(s.RunUntil(() => "0" == s.Text(RecordUI + "TextTotalPirce")));
                Assert.True(s.RunUntil(() => Global.Data.roleData.UserMoney == diamonds + 90));
                Assert.False(s.Find(RecordUI + "BtnGet").GetComponent<TMButton>().isEnabled);
                Assert.False(SocialJobTests.Rows(s, RecordUI + "tradeListTable")[0].Find("newRrcord").gameObject.activeSelf);
                // The server side must also be cleared, or the income could be collected twice.
                Assert.Equal(0, role.Data.MarketProfitMoney);
                Assert.Equal(1, role.TradeLog[0].IsFetched);
            }
        }
    }
}
