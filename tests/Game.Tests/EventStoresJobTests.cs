/*
 * Tests event windows, shops and draws by clicking through the client. After each action it checks
 * the labels, the goods counts the client holds and the server role's counters. The two tab
 * helpers open a multi-tab event window and then switch tabs by the window type's number, which
 * also names the tab buttons. BuyFromGift walks the purchase gift offered by a draw that is short
 * of keys, including one refused purchase. Most tests first buy, claim or draw once successfully,
 * then repeat until a limit or a currency runs short, and check that the refusal leaves the
 * counters where they were.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Events, stores and draws: the merged servers' records and store (their tabs once the stand-in's
    /// console has merged), the colourful event's shop, exchange and boss privilege (its tabs, from the task box),
    /// the old secret store (the stand-in's console switched to it), the god treasure's draw and its temple's shop,
    /// the dragon's treasure's draw result and probability page (from the task box), clicked through the client
    /// against the servers' stand-in.
    /// </summary>
    public class EventStoresJobTests
    {
        /// <summary>
        /// Tab buttons are named BtnItem followed by the integer value of the window type they
        /// open.
        /// </summary>
        private const string HeFuTab = "UI Root/GUI_HeFuHuoDongMainUI/BtnGrid/BtnItem";

        /// <summary>The merged servers' events' window, merged today, on the tab of the window type.</summary>
        private static void HeFuTabOpen(GameSession s, E_UIWindows_Type tab)
        {
            // The merge runs only while the window is not yet open, so later calls within one test
            // just switch tabs without merging again.
            if (!s.IsOpen(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_MainUI))
            {
                // The world's console answers "merged", and branch task 2 then opens the merged
                // events' window.
                Assert.Equal("merged", s.Servers.World.Command("merge"));
                s.ClickBranchTask(2);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_MainUI)));
            }
            s.Click(HeFuTab + (int)tab);
            // Checked without waiting: the tab's window has to be open straight after the click.
            Assert.True(s.IsOpen(tab));
        }

        private const string BinFenTab = "UI Root/GUI_BINFENACTIVITY/BtnGrid/BtnItem";

        /// <summary>The colourful event's window from the task box, on the tab of the window type.</summary>
        private static void BinFenTabOpen(GameSession s, E_UIWindows_Type tab)
        {
            // Unlike HeFuTabOpen, this always clicks the branch task, so every call starts from
            // the task box.
            s.ClickBranchTask(8);
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_Gift));
            s.Click(BinFenTab + (int)tab);
            Assert.True(s.IsOpen(tab));
        }

        private static bool Enabled(GameSession s, string path)
        {
            // Reads the TMButton's isEnabled flag, which the tests use to tell whether a tier can
            // be claimed.
            return s.Find(path).GetComponent<TMButton>().isEnabled;
        }

        [Fact]
        public void TheMergedLoginsTiersShowAndTheDayReachedIsTakenTheChargeUnpaidReachesNone()
        {
            using (GameSession s = new GameSession())
            {
                const string Page = "UI Root/GUI_HEFURECORDUPLOGIN/";
                RoleState role = EntranceScreensBTests.Warrior(s, "Recorder", r => { });
                HeFuTabOpen(s, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalLogin);
                // One login day since the merge; tier 2 needs 3 days, so only tier 1 can be
                // claimed.
                Assert.True(s.RunUntil(() => "1" == s.Text(Page + "TotalLabel")));
                Assert.Equal("3", s.Text(Page + "ItemGrid/2/NeedLabel"));
                Assert.Equal("小瓶红药水x5", s.Text(Page + "ItemGrid/2/GoodsLabel"));
                Assert.False(Enabled(s, Page + "ItemGrid/2/GetBtn"));
                Assert.True(Enabled(s, Page + "ItemGrid/1/GetBtn"));

                // The potion count before claiming, so the claim's two potions can be checked as a
                // difference.
                int potions = GoodsManager.GetTotalGoodsCountByID(1001);
                s.Click(Page + "ItemGrid/1/GetBtn");
                Assert.True(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1001) == potions + 2 && s.Find(Page + "ItemGrid/1/HaveGetObj").activeSelf));
                // The server records the claimed tier by its id 6001.
                Assert.Contains(6001, role.HeFuRecordTaken);

                // nothing was charged: no tier of the charge is reached
                HeFuTabOpen(s, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCharge);
                // No charge since the merge gives a total of 0, so tier 1 stays disabled.
                Assert.True(s.RunUntil(() => "0" == s.Text("UI Root/GUI_HEFURECORDUPCHARGE/TotalLabel")));
                Assert.Equal("小瓶红药水x10 小瓶蓝药水x5", s.Text("UI Root/GUI_HEFURECORDUPCHARGE/ItemGrid/2/GoodsLabel"));
                Assert.False(Enabled(s, "UI Root/GUI_HEFURECORDUPCHARGE/ItemGrid/1/GetBtn"));
            }
        }

        [Fact]
        public void TheMergedStoreSellsWithinItsLimitTheGoldShortRefusedAndTheSpendingCountsForTheCost()
        {
            using (GameSession s = new GameSession())
            {
                const string Store = "UI Root/GUI_HEFUHUODONGSTORE/ItemGrid/";
                const string Box = "UI Root/GUI_BOXAWARDUI/";
                // 100 diamonds to spend, with 95 already counted as consumed beforehand.
                RoleState role = EntranceScreensBTests.Warrior(s, "Bargainer", r => { r.Data.UserMoney = 100; r.ConsumedZuanShi = 95; });
                HeFuTabOpen(s, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_Store);
                // The limit of 2 buys shows as 0/2 before any purchase.
                Assert.True(s.RunUntil(() => "0/2" == s.Text(Store + "1/NumLabel")));
                Assert.Equal("药水礼包x1", s.Text(Store + "1/GoodsLabel"));
                // 10 is the price, and 20 the old price shown beside it.
                Assert.Equal("10", s.Text(Store + "1/PriceLabel"));
                Assert.Equal("20", s.Text(Store + "1/OldPriceLabel"));

                // bought from its box (the pack's two potions) for 10 diamonds
                s.Click(Store + "1/BuyBtn");
                // The buy button opens the box window listing the pack's contents; BtnBuy then
                // asks for confirmation in the common message box.
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BoxAwardUI));
                Assert.Equal("10", s.Text(Box + "zuanshiLAb"));
                Assert.Equal(2, EntranceScreensDTests.Rows(s, Box + "AwardGrid"));
                s.Click(Box + "BtnBuy");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.RunUntil(() => "1/2" == s.Text(Store + "1/NumLabel") && GoodsManager.GetTotalGoodsCountByID(1301) == 1));
                // 100 - 10 = 90 diamonds.
                Assert.Equal(90, role.Data.UserMoney);

                // the pack costs 20000 gold, more than the role has: the guide to gold, nothing bought
                s.Click(Store + "2/BuyBtn");
                s.Click(Box + "BtnBuy");
                // The guide opens instead of the confirmation, and no further 1301 arrives.
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                Assert.Equal(1, GoodsManager.GetTotalGoodsCountByID(1301));

                // the 10 diamonds spent since the merge (not the 95 before) reach the cost's first tier only
                HeFuTabOpen(s, E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCost);
                // 10 reaches tier 1 but not tier 2.
                Assert.True(s.RunUntil(() => "10" == s.Text("UI Root/GUI_HEFURECORDUPCOST/TotalLabel")));
                Assert.True(Enabled(s, "UI Root/GUI_HEFURECORDUPCOST/ItemGrid/1/GetBtn"));
                Assert.False(Enabled(s, "UI Root/GUI_HEFURECORDUPCOST/ItemGrid/2/GetBtn"));
            }
        }
    
        [Fact]
        public void TheColourfulShopSellsItsGoodsFromTheirBoxCountingTheBuys()
        {
            using (GameSession s = new GameSession())
            {
                const string Shop = "UI Root/GUI_BINFENACTIVESHOP/ItemGrid/";
                // 20 diamonds against a price of 5.
                RoleState role = EntranceScreensBTests.Warrior(s, "Shopper2", r => r.Data.UserMoney = 20);
                BinFenTabOpen(s, E_UIWindows_Type.E_UIWindows_BinFen_ActiveShop);
                Assert.True(s.RunUntil(() => "0/3" == s.Text(Shop + "1/NumLabel")));
                Assert.Equal("药水礼包x1", s.Text(Shop + "1/GoodsLabel"));
                Assert.Equal("5", s.Text(Shop + "1/PriceLabel"));
                Assert.Equal("10", s.Text(Shop + "1/OldPriceLabel"));
                Assert.Equal("药水礼包x2", s.Text(Shop + "2/GoodsLabel"));

                s.Click(Shop + "1/BuyBtn");
                // The box's title carries the goods name inside NGUI colour tags.
                Assert.Equal("[d2daf1]药水礼包[-]", s.Text("UI Root/GUI_BOXAWARDUI/title"));
                Assert.Equal(2, EntranceScreensDTests.Rows(s, "UI Root/GUI_BOXAWARDUI/AwardGrid"));
                s.Click("UI Root/GUI_BOXAWARDUI/BtnBuy");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.RunUntil(() => "1/3" == s.Text(Shop + "1/NumLabel") && GoodsManager.GetTotalGoodsCountByID(1301) == 1));
                // 20 - 5 = 15.
                Assert.Equal(15, role.Data.UserMoney);
            }
        }

        [Fact]
        public void TheColourfulExchangeGivesItsGoodsForTheNeededOnesRefusedWhenTooFewAreLeft()
        {
            using (GameSession s = new GameSession())
            {
                const string Row = "UI Root/GUI_BINFENACTIVEAWARD/ItemGrid/1/";
                RoleState role = EntranceScreensBTests.Warrior(s, "Trader2", r => { });
                BinFenTabOpen(s, E_UIWindows_Type.E_UIWindows_BinFen_ActiveAward);
                // Row 1's exchange is limited to 2 times.
                Assert.True(s.RunUntil(() => "0/2" == s.Text(Row + "NumLabel")));
                Assert.Equal("小瓶红药水x6", s.Text(Row + "NeedLabel"));
                Assert.Equal("强化石x1", s.Text(Row + "GoodsLabel"));

                // ten potions: one exchange, then four are too few
                s.Click(Row + "DuiHuanBtn");
                // Six of the ten potions go for one 1401, leaving 4.
                Assert.True(s.RunUntil(() => "1/2" == s.Text(Row + "NumLabel") && GoodsManager.GetTotalGoodsCountByID(1401) == 1));
                Assert.Equal(4, GoodsManager.GetTotalGoodsCountByID(1001));
                s.Click(Row + "DuiHuanBtn");
                // The hint is compared with the localized string rather than a literal.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_DUIHUANSUOXUXIAOHAO207"))));
                Assert.Equal("1/2", s.Text(Row + "NumLabel"));
                // The server counts exchanges by row id.
                Assert.Equal(1, role.BinFenExchanged[1]);
            }
        }

        [Fact]
        public void TheColourfulBossPrivilegeShowsItsBossAndThePointsItNeedsUnreachedWithoutCharge()
        {
            using (GameSession s = new GameSession())
            {
                const string Page = "UI Root/GUI_BINFENBOSSTEQUAN";
                // Created directly through Login and CreateRole rather than the warrior helper.
                Assert.True(s.Login("privileged"));
                Assert.True(s.CreateRole("Privileged", 0));
                BinFenTabOpen(s, E_UIWindows_Type.E_UIWindows_BinFen_TeQuanBoss);
                Assert.True(s.RunUntil(() => "骷髅王" == s.Text(Page + "/BossLabel")));
                Assert.Equal("个人首领", s.Text(Page + "/MapLabel"));
                // 0 of 200 points.
                Assert.Equal("0/200", s.Text(Page + "/PointLabel"));
                // ActiveObj is reached through transform.Find because it is inactive, and
                // GameObject.Find would not return it.
                Assert.False(s.Find(Page).transform.Find("ActiveObj").gameObject.activeSelf);
            }
        }
    
        [Fact]
        public void TheOldSecretStoreShowsItsItemSellsUnpaidAndRefusesAClaimUnbought()
        {
            using (GameSession s = new GameSession())
            {
                const string Store = "UI Root/GUI_SECRETSTORE/";
                // Switches the world to the old secret store before the role is created, so the
                // store's button is offered on the main screen.
                Assert.Equal("old secret store", s.Servers.World.Command("secretstore old"));
                Assert.True(s.Login("oldshopper"));
                Assert.True(s.CreateRole("OldShopper", 0));
                RoleState role = s.Servers.World.FindRoleByName("OldShopper");
                Assert.True(s.RunUntil(() => MainScreenJobTests.Shown("RTopBtnSecretStore")));
                s.Click("UI Root/GUI_MainUI/RTopBtnSecretStore");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_SecretStore));
                Assert.Equal("神秘商人宝箱", s.Text(Store + "ItemName"));
                Assert.Equal("12", s.Text(Store + "Price"));
                Assert.Equal("药水礼包", s.Text(Store + "Goods"));

                // the order is made and left unpaid
                int orders = MidasMPplugin.orders.Count;
                s.Click(Store + "BuyBtn");
                Assert.True(s.RunUntil(() => MidasMPplugin.orders.Count == orders + 1));
                // The payment plugin received the order with the value "10".
                Assert.Equal("10", MidasMPplugin.orders[orders]);
                // The server keeps no pay order for the role.
                Assert.True(s.RunUntil(() => 0 == role.PayOrders.Count));

                s.Click(Store + "GetBtn");
                // A claim without a purchase is refused with a localized hint, and the store stays
                // open.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_MEIYOUGOUMAIBUNENG3453"))));
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_SecretStore));
            }
        }
    
        private const string Thearchy = "UI Root/GUI_THEARCHY/";

        [Fact]
        public void TheGodTreasureDrawsForAKeyShowingThePoolTheRecordAndTheRankRefusedWithoutKeys()
        {
            using (GameSession s = new GameSession())
            {
                // Two keys: one draw succeeds, the ten-draw fails.
                RoleState role = EntranceScreensBTests.Warrior(s, "Drawer", r => r.Data.ThearchyKey = 2);
                s.ClickBranchTask(9);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_Thearchy));
                // Pool rows are numbered from 1; row 2 is waited on so that the pool has loaded.
                Assert.True(s.RunUntil(() => "回城卷轴x1" == s.Text(Thearchy + "PoolGrid/2/GoodsLabel")));
                Assert.Equal("小瓶红药水x5", s.Text(Thearchy + "PoolGrid/1/GoodsLabel"));
                // Money_334 shows the key count.
                Assert.Equal("2", s.Text(Thearchy + "Money_334"));

                // one key: the pool's first goods, ten elite, in the record and the rank
                s.Click(Thearchy + "DrawOneBtn");
                // Both the result label and the first rank row must appear before the checks run.
                Assert.True(s.RunUntil(() => "强化石x1" == s.Text(Thearchy + "ResultLabel") && null != GameObject.Find(Thearchy + "RankGrid/1")));
                Assert.Equal("1", s.Text(Thearchy + "Money_334"));
                // Money_333 shows the elite, 10 after one draw.
                Assert.Equal("10", s.Text(Thearchy + "Money_333"));
                Assert.Equal("Drawer: 强化石", s.Text(Thearchy + "RecordGrid/0/RecordLabel"));
                Assert.True(s.RunUntil(() => s.Hints().Contains("获得神系精华x10")));
                Assert.Equal("Drawer", s.Text(Thearchy + "RankGrid/1/NameLabel"));
                Assert.Equal("1", s.Text(Thearchy + "RankGrid/1/TimesLabel"));
                // Rank row 1 names the drawer, the draw count and the rank's award.
                Assert.Equal("强化石x5", s.Text(Thearchy + "RankGrid/1/AwardLabel"));
                Assert.True(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1401) == 1));

                // ten draws with one key left: asked to buy keys, nothing drawn
                s.Click(Thearchy + "DrawTenBtn");
                // The common message box asking to buy keys appears instead of a draw.
                Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_CommonMessageTMNew")));
                Assert.Equal(1, role.Data.ThearchyKey);
                // The server's key and draw counts are unchanged.
                Assert.Equal(1, role.ThearchyDraws);
            }
        }

        /// <summary>
        /// A draw short of its coins or keys opens the gift (15 diamonds): two for 20 diamonds go to the guide with the
        /// window closed, then the draw again and one bought for 10
        /// </summary>
        internal static void BuyFromGift(GameSession s, string draw, string ask, string text)
        {
            const string Gift = "UI Root/GUI_BAOZANGGIFT/";
            s.Click(draw);
            // Waits for the message box to show the expected question before accepting it.
            Assert.True(s.RunUntil(() => ask == s.Text("UI Root/GUI_CommonMessageTMNew/Content")));
            s.Click("UI Root/GUI_CommonMessageTMNew/OK");
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_GiftDragon));
            Assert.Equal(text, s.Text(Gift + "LiBaoText"));
            // One unit costs 10 diamonds.
            Assert.Equal("10", s.Text(Gift + "CoinCount"));
            // AddBtn raises the amount to two, costing 20.
            s.Click(Gift + "AddBtn");
            s.Click(Gift + "BuyBtn");
            // The refused purchase opens the guide and closes the gift.
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
            Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_GiftDragon));
            // The second pass reaches the gift through the same question and buys a single unit,
            // confirmed in another message box.
            s.Click(draw);
            Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_CommonMessageTMNew/OK")));
            s.Click("UI Root/GUI_CommonMessageTMNew/OK");
            s.Click(Gift + "BuyBtn");
            s.Click("UI Root/GUI_CommonMessageTMNew/OK");
        }

        [Fact]
        public void KeysShortTheGiftBuysThemForDiamondsWithItsGoodsMoreThanTheRoleHasRefused()
        {
            using (GameSession s = new GameSession())
            {
                // 15 diamonds: enough for one unit at 10, not for two.
                RoleState role = EntranceScreensBTests.Warrior(s, "KeyBuyer", r => r.Data.UserMoney = 15);
                s.ClickBranchTask(9);
                // two for 20 diamonds refused, one for 10: the stone and the key
                BuyFromGift(s, Thearchy + "DrawOneBtn", "众神钥匙不足，是否购买？", "购买强化石可获赠众神钥匙");
                // The bought unit brings the key and the stone: the key label reads 1 and one 1401
                // is held.
                Assert.True(s.RunUntil(() => "1" == s.Text(Thearchy + "Money_334") && GoodsManager.GetTotalGoodsCountByID(1401) == 1));
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic));
                // 15 - 10 = 5.
                Assert.Equal(5, role.Data.UserMoney);
                Assert.Equal(1, role.Data.ThearchyKey);
            }
        }

        [Fact]
        public void TheTempleExchangesItsGoodsForEliteTheShortRefusedWithTheGuide()
        {
            using (GameSession s = new GameSession())
            {
                const string Row = "UI Root/GUI_SHENDIAN/ItemGrid/1/";
                // 30 elite against a price of 20.
                RoleState role = EntranceScreensBTests.Warrior(s, "Templar", r => r.Data.ThearchyElite = 30);
                s.ClickBranchTask(9);
                s.Click(Thearchy + "ShenDianBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ShenDian));
                // Row 1 can be exchanged twice.
                Assert.True(s.RunUntil(() => "0/2" == s.Text(Row + "BuyTimes")));
                Assert.Equal("强化石", s.Text(Row + "GoodsLabel"));
                Assert.Equal("20", s.Text(Row + "PriceLabel"));
                Assert.Equal("30", s.Text("UI Root/GUI_SHENDIAN/EliteLabel"));

                s.Click(Row + "ExchangeBtn");
                Assert.True(s.RunUntil(() => "1/2" == s.Text(Row + "BuyTimes") && GoodsManager.GetTotalGoodsCountByID(1401) == 1));
                // 30 - 20 = 10 elite left.
                Assert.Equal("10", s.Text("UI Root/GUI_SHENDIAN/EliteLabel"));

                // 10 elite left for 20: the guide to the elite, nothing exchanged
                s.Click(Row + "ExchangeBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide)));
                // The guide names the currency that ran short.
                Assert.Equal("神系精华", s.Text("UI Root/GUI_BAODIANGUIDE/itemName"));
                Assert.Equal(10, role.Data.ThearchyElite);
                // The server counts the temple's purchases by row id.
                Assert.Equal(1, role.ShenDianBought[1]);
            }
        }
    
        private const string Dragon = "UI Root/GUI_DRAGONBAONEW/";

        [Fact]
        public void TheDragonsDrawShowsItsGoodsOnTheRightAndDrawsAgainTheBoundDiamondsShortRefused()
        {
            using (GameSession s = new GameSession())
            {
                const string Right = Dragon + "Right/GUI_DRAGONRIGHT/";
                // 25 bound diamonds; each draw costs 10.
                RoleState role = EntranceScreensBTests.Warrior(s, "Digger", r => r.Data.Gold = 25);
                s.ClickBranchTask(10);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_NewDragonUI));
                s.Click(Dragon + "NormalOneBtnBang");
                // The right panel's first award row shows the drawn goods.
                Assert.True(s.RunUntil(() => null != GameObject.Find(Right + "AwardGrid/0") && "强化石x1" == s.Text(Right + "AwardGrid/0/GoodsLabel")));
                // 25 - 10 = 15.
                Assert.Equal(15, role.Data.Gold);
                // The client's own list of drawn goods also starts with 1401.
                Assert.True(s.RunUntil(() => null != Global.Data.JinDanGoodsDataList && 1401 == Global.Data.JinDanGoodsDataList[0].GoodsID));

                // once more from the right side: the pool's next goods
                s.Click(Right + "RetryBtn");
                // The second draw gives the pool's next goods.
                Assert.True(s.RunUntil(() => "小瓶红药水x5" == s.Text(Right + "AwardGrid/0/GoodsLabel")));
                // 15 - 10 = 5.
                Assert.Equal(5, role.Data.Gold);

                // 5 bound diamonds for 10: the guide, nothing drawn
                s.Click(Right + "RetryBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide)));
                // Only the two paid draws are counted on the server.
                Assert.Equal(2, role.DigDraws);
            }
        }

        [Fact]
        public void TheDragonsScreenShowsItsDoubleDayTheDrawsLogAndTheOrnamentsNextFreeDraw()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("logger"));
                Assert.True(s.CreateRole("Logger", 0));

                // the dragon's double switched on: double today, the ornaments' not
                s.Servers.World.Tables.SystemParams["JuLongDoubleTimeSwitch"] = "1";
                s.ClickBranchTask(10);
                // The single draw's multiplier label reads x2.
                Assert.True(s.RunUntil(() => "x2" == s.Text(Dragon + "GetJiFenOne/0")));
                Transform screen = s.Find("UI Root/GUI_DRAGONBAONEW").transform;
                // DoubleObj1 belongs to the dragon's draw, DoubleObj2 to the ornaments' draw.
                Assert.True(screen.Find("DoubleObj1").gameObject.activeSelf);
                Assert.False(screen.Find("DoubleObj2").gameObject.activeSelf);

                s.Click(Dragon + "NormalOneBtnBang");
                // The log masks the middle of the name: Logger becomes L****r.
                Assert.True(s.RunUntil(() => s.Text(Dragon + "newTip").Contains("L****r获得") && s.Text(Dragon + "newTip").Contains("[强化石][-] X1")));

                // no free draw of the ornaments today: the time to the next
                s.Click(Dragon + "shiPinDelong");
                // The free-draw label ends with a localized suffix after the time left.
                Assert.True(s.RunUntil(() => s.Text(Dragon + "FreeLab").EndsWith(TMLocalization.Get("STR_HOUMIANFEI5694"))));
            }
        }

        [Fact]
        public void TheProbabilityPageShowsThePoolOfTheTreasureItIsOpenedFor()
        {
            using (GameSession s = new GameSession())
            {
                const string Page = "UI Root/GUI_PROBABILITY/ItemGrid/";
                Assert.True(s.Login("prober"));
                Assert.True(s.CreateRole("Prober", 0));
                s.ClickBranchTask(10);
                s.Click(Dragon + "probabilityBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_PROBABILITY));
                // Rows on this page are numbered from 0.
                Assert.Equal("强化石x1", s.Text(Page + "0/GoodsLabel"));
                Assert.Equal("小瓶蓝药水x5", s.Text(Page + "3/GoodsLabel"));
                Assert.Equal("25%", s.Text(Page + "3/RateLabel"));
                // The page is closed so that the next open shows the other treasure's pool.
                s.Click("UI Root/GUI_PROBABILITY/CloseBtn");

                // the ornaments' treasure: its one goods
                s.Click(Dragon + "shiPinDelong");
                // Opened again after switching to the ornaments' treasure, so it lists that pool.
                s.Click(Dragon + "probabilityBtn");
                Assert.Equal("药水礼包x1", s.Text(Page + "0/GoodsLabel"));
                Assert.Equal("100%", s.Text(Page + "0/RateLabel"));
                // No row 1, since that pool has a single goods.
                Assert.Null(GameObject.Find(Page + "1"));
            }
        }
    }
}
