/*
 * Plays the welfare screen's pages against the server session. Each test makes a level-7 warrior
 * through Warrior, which can change the server's role while the client is stopped. It then opens a
 * page from the welfare tab grid and checks what the page shows. The page's action must change the
 * server-side role (goods counts, gold, flags) and reach the client. Refusals are driven by
 * calling the game connection's requests directly and reading the hint or error text that comes
 * back. ServerCount and Count total one goods id across all stacks, so before-and-after
 * comparisons hold whatever the role already carried.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The welfare screen (PlayZone.ShowUI(ChuanQiUI.FuLi) → FuLiPartLogic with its tabs from FuLiTab.xml):
    /// the daily sign-in page shows today's award (FuLiMeiRi.xml) and the month's state from the server,
    /// signs in once a day with the goods arriving; the level-award page (FuLiLevel.xml) gives an award the
    /// role's level reaches and refuses one above it; each tab opens its page; the month card (MonthCard.xml),
    /// the gift code, resource recall and the new-year spending tiers (NewYearTotalConsume.xml, a group-3 tab
    /// while XinChunActivityTime holds) give their awards once; the online draws, the combat-power tiers
    /// (FuLiZhanLi.xml), the journey's exchanges (QiJiZhiLv.xml), the happy day's exchanges, the daily
    /// purchase's free gift (its paid one unpaid), the special offer's rebate tier and the investment
    /// (FuLiTouZi.xml) each show the role's data and do their action or meet the server's refusal.
    /// </summary>
    public class WelfareJobTests
    {
        /// <summary>
        /// Scene paths of each page's window root. Each ends in a slash so child names can be
        /// appended.
        /// </summary>
        private const string FuLi = "UI Root/GUI_FULI/";
        private const string MeiRi = "UI Root/GUI_FULIMeiRi/";
        private const string Level = "UI Root/GUI_FULIItemLevel/";
        private const string YueKa = "UI Root/GUI_FULIYUEKA/";
        private const string JiHuoMa = "UI Root/GUI_FULIItemJiHuoMa/";
        private const string ZiYuan = "UI Root/GUI_FULIItemZiYuan/";
        private const string XiaoFei = "UI Root/GUI_XinChunXiaoFei/";
        private const string ZaiXian = "UI Root/GUI_FULIPARTONLINE/";
        private const string ZhanLi = "UI Root/GUI_FULIPARTZHANLI/";
        private const string Travel = "UI Root/GUI_FULIPARTTRAVEL/";
        private const string HappyDay = "UI Root/GUI_FULIPARTHAPPYDAY/";
        private const string ZhiGou = "UI Root/GUI_FULIPARTZHIGOU/";
        private const string TeHui = "UI Root/GUI_FULIGIFTTEHUI/";
        private const string TouZi = "UI Root/GUI_FULIGIFTTOUZI/";

        /// <summary>
        /// Reads the server's copy of the role's goods. Tests compare it with Count over the
        /// client's list to see that an award has also arrived on the client.
        /// </summary>
        internal static int ServerCount(RoleState role, int goodsID)
        {
            return Count(role.Data.GoodsDataList, goodsID);
        }

        /// <summary>
        /// Adds GCount over every stack with the id, so several stacks count as one total. The
        /// result is 0 when the id is absent or the list is empty.
        /// </summary>
        private static int Count(List<GoodsData> list, int goodsID)
        {
            int count = 0;
            foreach (GoodsData gd in list)
            {
                if (gd.GoodsID == goodsID)
                {
                    count += gd.GCount;
                }
            }
            return count;
        }

        /// <summary>
        /// A new warrior at level 7 (set on the server while he is offline, with what else the test changes
        /// there), entering the game again from the role screen.
        /// </summary>
        internal static RoleState Warrior(GameSession s, string name, Action<RoleState> offline = null)
        {
            // The role is created first so that it exists on the server. The client is then
            // stopped, so the edits below are in the role data the next login loads.
            Assert.True(s.Login(name));
            Assert.True(s.CreateRole(name, 0));
            RoleState role = s.Servers.World.FindRoleByName(name);
            s.StopClient();
            role.Data.Level = 7;
            if (null != offline)
            {
                offline(role);
            }
            s.StartClient();
            Assert.True(s.Login(name));
            // Enters with the role from the role screen, then waits until the play zone exists and
            // the client data is in play. From that point the main screen's buttons can be
            // clicked.
            s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
            Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
            return role;
        }

        private static void OpenWelfare(GameSession s)
        {
            s.Click(GameSession.FunctionButtons + "RightBot_BtnFuLi");
            // The welfare screen opens on its daily sign-in page, so both windows must be open.
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiLogic));
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiMeiRi));
        }

        [Fact]
        public void WelfareScreenSignsInForTodaysAwardAndGivesTheLevelAwardTheRoleReaches()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Warrior(s, "Welfarer");
                OpenWelfare(s);
                Assert.Equal("每日签到", s.Text(FuLi + "BtnGrid/BtnItem45/BtnLabel"));
                Assert.Equal("等级礼包", s.Text(FuLi + "BtnGrid/BtnItem41/BtnLabel"));

                // today's cell shows today's award from FuLiMeiRi.xml: odd days 小瓶红药水 (1001), even days
                // 小瓶蓝药水 (1002), one more for each ten days
                int day = DateTime.Now.Day;
                // Worked example: on day 15, an odd day, the award is goods 1001 with count 15 /
                // 10 + 1 = 2. On day 30, an even day, it is goods 1002 with count 4.
                int goodsID = day % 2 == 1 ? 1001 : 1002;
                int count = day / 10 + 1;
                FuLiPartEveryDayLogic page = s.Screen<FuLiPartEveryDayLogic>(E_UIWindows_Type.E_UIWindow_FuLiMeiRi);
                // Cells are indexed by day minus one, and the check is skipped on a 31st.
                if (day <= 30)
                {
                    GoodsIcon cell = page.dailySignItem[day - 1].transform.Find("GoodsIcon").GetComponent<GoodsIcon>();
                    Assert.Equal(goodsID, cell.goodsData.GoodsID);
                    Assert.Equal(count, cell.goodsData.GCount);
                }
                // Waits for the month's state from the server; a new role has signed in 0 times.
                Assert.True(s.RunUntil(() => s.Text(MeiRi + "leijiqiandao") == "累计签到0次"));
                Assert.Null(GameObject.Find(MeiRi + "everyDayAward"));
                Assert.Null(GameObject.Find(MeiRi + "item"));
                Assert.Null(GameObject.Find(MeiRi + "tab"));
                GameObject sign = s.Find(MeiRi + "BtnSign");
                Assert.True(sign.GetComponent<TMButton>().isEnabled);

                int before = ServerCount(role, goodsID);
                s.Click(MeiRi + "BtnSign");
                Assert.True(s.RunUntil(() => s.Text(MeiRi + "leijiqiandao") == "累计签到1次"));
                Assert.Contains("签到成功", s.Hints());
                // On day 31 the count stays as it was; on any other day it grows by that day's
                // count.
                Assert.Equal(day > 30 ? before : before + count, ServerCount(role, goodsID));
                Assert.True(s.RunUntil(() => Count(Global.Data.roleData.GoodsDataList, goodsID) == ServerCount(role, goodsID)));
                // The server now records one sign-in day, and that day is today.
                Assert.Equal(1, role.SignDays);
                Assert.Equal(DateTime.Now.Date, role.LastSignDay.Date);
                // signed today: the sign button is gone (or greyed when no earlier day is missed)
                Assert.False(sign.activeSelf && sign.GetComponent<TMButton>().isEnabled);

                // the level-award page: the warrior's rows (level 5 and 10) from the server's taken-award bits
                s.Click(FuLi + "BtnGrid/BtnItem41");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiItemLevel));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiMeiRi));
                Transform rows = s.Find(Level + "Award").transform;
                // The first row's button becomes enabled once the server's taken-award flags have
                // arrived; the rows' order is checked only after that.
                Assert.True(s.RunUntil(() => rows.GetChild(0).Find("BtnGet").GetComponent<TMButton>().isEnabled));
                // the warrior's rows, the one within reach on top
                Assert.Equal("5", rows.GetChild(0).Find("day").GetComponent<UILabel>().text);
                Assert.Equal("10", rows.GetChild(1).Find("day").GetComponent<UILabel>().text);
                Assert.Null(GameObject.Find(Level + "FuLiPartLevelItem"));
                // Level 10 is above the warrior's 7, so that row's button stays disabled.
                Assert.False(rows.GetChild(1).Find("BtnGet").GetComponent<TMButton>().isEnabled);

                int potions = ServerCount(role, 1001);
                int scrolls = ServerCount(role, 1003);
                // All rows share the name FuLiPartLevelItem. The counts that follow show that the
                // click reached the level-5 row.
                s.Click(Level + "Award/FuLiPartLevelItem/BtnGet");
                Assert.True(s.RunUntil(() => s.Hints().Contains("领取成功")));
                // The level-5 award is five red potions (1001) and one scroll (1003).
                Assert.Equal(potions + 5, ServerCount(role, 1001));
                Assert.Equal(scrolls + 1, ServerCount(role, 1003));
                Assert.True(s.RunUntil(() => Count(Global.Data.roleData.GoodsDataList, 1003) == scrolls + 1));
                // taken: the row moves below the one still out of reach and shows its done mark
                Assert.Equal("10", rows.GetChild(0).Find("day").GetComponent<UILabel>().text);
                Assert.Equal("5", rows.GetChild(1).Find("day").GetComponent<UILabel>().text);
                Assert.False(rows.GetChild(1).Find("BtnGet").gameObject.activeSelf);
                Assert.True(rows.GetChild(1).Find("yiwancheng").gameObject.activeSelf);
            }
        }

        [Fact]
        public void TheServerRefusesASecondSignInTheSameDayAnotherDayAndALevelAwardAboveTheLevel()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Warrior(s, "Greedy");
                OpenWelfare(s);
                Assert.True(s.RunUntil(() => s.Text(MeiRi + "leijiqiandao") == "累计签到0次"));
                int day = DateTime.Now.Day;

                // another day than today: 日期错误, nothing signed
                GameInstance.Game.SpriteQureyeEverydaySeriesLoginInfo(day == 1 ? 2 : day - 1);
                Assert.True(s.RunUntil(() => s.Hints().Contains("日期错误")));
                Assert.Equal(0, role.SignDays);

                GameInstance.Game.SpriteQureyeEverydaySeriesLoginInfo(day);
                Assert.True(s.RunUntil(() => s.Text(MeiRi + "leijiqiandao") == "累计签到1次"));
                int total = 0;
                // Sums every stack on the server, so the repeated sign-in is shown to add nothing
                // at all, not only none of today's goods.
                role.Data.GoodsDataList.ForEach(g => total += g.GCount);

                // today again: 该日已经签过, no second award
                GameInstance.Game.SpriteQureyeEverydaySeriesLoginInfo(day);
                Assert.True(s.RunUntil(() => s.Hints().Contains("该日已经签过")));
                Assert.Equal(1, role.SignDays);
                int after = 0;
                role.Data.GoodsDataList.ForEach(g => after += g.GCount);
                Assert.Equal(total, after);

                // level awards: level 10 above the role's 7 refused (-2), the level-5 one once only (-3);
                // no goods when refused
                int potions = ServerCount(role, 1001);
                // Index 2 asks for the level-10 award and 1 for the level-5 one, matching the rows
                // the page showed.
                GameInstance.Game.SpriteGetUpLevelGiftFlagList(2);
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败(-2)")));
                Assert.Equal(potions, ServerCount(role, 1001));
                Assert.DoesNotContain(300002, role.FetchedAwards);
                GameInstance.Game.SpriteGetUpLevelGiftFlagList(1);
                Assert.True(s.RunUntil(() => ServerCount(role, 1001) == potions + 5));
                GameInstance.Game.SpriteGetUpLevelGiftFlagList(1);
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败(-3)")));
                Assert.Equal(potions + 5, ServerCount(role, 1001));
            }
        }

        /// <summary>The welfare screen, then its tab of the page's window type.</summary>
        internal static void OpenPage(GameSession s, E_UIWindows_Type page)
        {
            OpenWelfare(s);
            // Tabs are named BtnItem followed by their page's window type number, so the type
            // selects the tab.
            s.Click(FuLi + "BtnGrid/BtnItem" + (int)page);
            Assert.True(s.IsOpen(page));
        }

        [Fact]
        public void EachWelfareTabOpensItsPage()
        {
            using (GameSession s = new GameSession())
            {
                Warrior(s, "Browser");
                OpenWelfare(s);
                Transform tabs = s.Find(FuLi + "BtnGrid").transform;
                List<string> names = new List<string>();
                for (int i = 0; i < tabs.childCount; i++)
                {
                    Transform tab = tabs.GetChild(i);
                    // Parses the window type back out of the tab's name; a name with no number
                    // after BtnItem would throw here.
                    E_UIWindows_Type page = (E_UIWindows_Type)int.Parse(tab.name.Substring("BtnItem".Length));
                    s.Click(FuLi + "BtnGrid/" + tab.name);
                    // The page's name is the assertion message, so a failure names the page that
                    // did not open.
                    Assert.True(s.IsOpen(page), page.ToString());
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiLogic));
                    names.Add(tab.Find("BtnLabel").GetComponent<UILabel>().text);
                }
                // back to the sign-in page: it opens again with the month's state
                s.Click(FuLi + "BtnGrid/BtnItem45");
                Assert.True(s.RunUntil(() => s.Text(MeiRi + "leijiqiandao") == "累计签到0次"));
                // The labels of every tab, in grid order.
                Assert.Equal("每日签到 等级礼包 月卡 在线奖励 战力奖励 奇迹之旅 欢乐日 每日直购 特惠礼包 投资礼包 回归奖励 资源找回 礼包兑换 累计登录 充值有礼 消费有礼 奇迹豪礼 魅力 鲜花 充值排行 消费返利",
                    string.Join(" ", names));
            }
        }

        [Fact]
        public void TheMonthCardPageBuysUnpaidAndGivesACardHolderTodaysDiamondsOnce()
        {
            using (GameSession s = new GameSession())
            {
                // no card: the price (直购 type 2) and its diamonds; buying stays unpaid, no card, and
                // the server refuses the award
                RoleState role = Warrior(s, "Carder");
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiPartYueKa);
                Assert.Equal("月卡", s.Text(FuLi + "BtnGrid/BtnItem47/BtnLabel"));
                // The price and the diamonds the card gives are both shown before buying.
                Assert.Equal("30元", s.Text(YueKa + "btnYueKaLab"));
                Assert.Equal("300", s.Text(YueKa + "yuekagoumaiNum"));
                // Counts the orders placed with the payment plugin. The buy adds one, but the
                // server keeps no pay order because nothing is paid.
                int orders = MidasMPplugin.orders.Count;
                s.Click(YueKa + "BtnYueKaBuy");
                Assert.True(s.RunUntil(() => MidasMPplugin.orders.Count == orders + 1));
                Assert.True(s.RunUntil(() => 0 == role.PayOrders.Count));
                GameInstance.Game.SpriteGetMonthCardAwardCard();
                // This refusal appears in the floating error label, not the hint list, so
                // ErrorText reads it.
                Assert.True(s.RunUntil(() => ErrorText(s).Contains("不是月卡用户")));
                Assert.False(role.Data.RoleCommonUseIntPamams.ContainsKey((int)PlayerCommonInt.MonthCardInfo));

                // a card with 30 days left (given on the server while he is offline), today's award not taken
                s.StopClient();
                // With 300 the page shows "30天有效", and taking today's award turns it into 301, as
                // the end of the test checks.
                role.Data.RoleCommonUseIntPamams[(int)PlayerCommonInt.MonthCardInfo] = 300;
                s.StartClient();
                // Enters the game again after the server-side edit, as Warrior does.
                Assert.True(s.Login("Carder"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiPartYueKa);
                Assert.Equal("30天有效", s.Text(YueKa + "yuekayouxiao"));
                Assert.Equal("100", s.Text(YueKa + "yuekalingNum"));
                Transform page = s.Find(YueKa).transform;
                Assert.False(page.Find("BtnYueKaBuy").gameObject.activeSelf);
                Assert.False(page.Find("yilingquYueKa").gameObject.activeSelf);

                int gold = role.Data.Gold;
                s.Click(YueKa + "BtnYueKaGet");
                // Taking the award shows the taken mark and hides the get button. It also adds 100
                // to Gold, first on the server and then on the client.
                Assert.True(s.RunUntil(() => page.Find("yilingquYueKa").gameObject.activeSelf));
                Assert.False(page.Find("BtnYueKaGet").gameObject.activeSelf);
                Assert.Equal(gold + 100, role.Data.Gold);
                Assert.True(s.RunUntil(() => Global.Data.roleData.Gold == gold + 100));

                // taken today: the server refuses another, no diamonds
                GameInstance.Game.SpriteGetMonthCardAwardCard();
                Assert.True(s.RunUntil(() => ErrorText(s).Contains("今日已领取")));
                Assert.Equal(gold + 100, role.Data.Gold);
                // Today's award moved the card value from 300 to 301, and the refused request left
                // it there.
                Assert.Equal(301, role.Data.RoleCommonUseIntPamams[(int)PlayerCommonInt.MonthCardInfo]);
            }
        }

        /// <summary>The error texts floating over the screen.</summary>
        private static string ErrorText(GameSession s)
        {
            GameObject label = GameObject.Find("UI Root/GUI_SYSTEMERRORTEXT/ErrorText_Lbl");
            // Returns empty when no error label is showing, so Contains gives false instead of
            // throwing.
            return null != label ? label.GetComponent<UILabel>().text : string.Empty;
        }

        [Fact]
        public void TheGiftCodePageRedeemsACodeOnceAndAsksForOneWhenEmpty()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Warrior(s, "Coder");
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiItemJiHuoMa);

                // With the input still empty, the hint is checked at once, without waiting any
                // frames.
                s.Click(JiHuoMa + "BtnGet");
                Assert.Contains("请输入礼品码", s.Hints());

                int potions = ServerCount(role, 1001);
                s.Type(JiHuoMa + "Input", "LIBAO2024");
                s.Click(JiHuoMa + "BtnGet");
                Assert.True(s.RunUntil(() => s.Hints().Contains("领取成功")));
                Assert.Equal(potions + 10, ServerCount(role, 1001));
                Assert.True(s.RunUntil(() => Count(Global.Data.roleData.GoodsDataList, 1001) == potions + 10));

                // The same code, still in the input, is refused with -2; an unknown code gets -1.
                s.Click(JiHuoMa + "BtnGet");
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败(-2)")));
                s.Type(JiHuoMa + "Input", "NOSUCHCODE");
                s.Click(JiHuoMa + "BtnGet");
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败(-1)")));
                Assert.Equal(potions + 10, ServerCount(role, 1001));
            }
        }

        [Fact]
        public void TheRecallPageRecallsYesterdaysDailyOnceForGold()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Warrior(s, "Recaller");
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiItemZiYuan);
                Transform rows = s.Find(ZiYuan + "Award").transform;
                // Waits for the single recall row, yesterday's daily tasks, built from the
                // server's data.
                Assert.True(s.RunUntil(() => rows.childCount == 1 && rows.GetChild(0).gameObject.activeSelf));
                Transform row = rows.GetChild(0);
                Assert.Equal("日常任务", row.Find("renwu").GetComponent<UILabel>().text);
                Assert.Equal(5, row.Find("grid").GetChild(0).GetComponent<GoodsIcon>().goodsData.GCount);

                // the gold tab: 1000 gold for two potions
                s.Click(ZiYuan + "jinbibutton");
                Assert.Equal("1000", row.Find("BtnGetCount").GetComponent<UILabel>().text);
                Assert.Equal(2, row.Find("grid").GetChild(0).GetComponent<GoodsIcon>().goodsData.GCount);
                long money = role.Data.Money1;
                int potions = ServerCount(role, 1001);
                UICamera.Notify(row.Find("BtnGet").gameObject, "OnClick", null);
                Assert.True(s.RunUntil(() => !row.gameObject.activeSelf && s.Find(ZiYuan + "noren").activeSelf));
                Assert.Equal(money - 1000, role.Data.Money1);
                Assert.Equal(potions + 2, ServerCount(role, 1001));

                // recalled: the page shows nothing more when it opens again, and the server refuses again
                s.Click(FuLi + "BtnGrid/BtnItem40");
                s.Click(FuLi + "BtnGrid/BtnItem43");
                Assert.True(s.RunUntil(() => s.Find(ZiYuan + "noren").activeSelf));
                Assert.Equal(0, s.Find(ZiYuan + "Award").transform.childCount);
                // Asks for the same recall directly. The server refuses, and neither the gold nor
                // the potions change.
                GameInstance.Game.GetOldResource(1, 0);
                Assert.True(s.RunUntil(() => s.Hints().Contains("不能重复找回")));
                Assert.Equal(money - 1000, role.Data.Money1);
                Assert.Equal(potions + 2, ServerCount(role, 1001));
            }
        }
        [Fact]
        public void TheNewYearSpendingPageGivesEachTierTheSpendingReachesOnce()
        {
            using (GameSession s = new GameSession())
            {
                // 600 diamonds spent: the tiers of 100 and 500 are reached, the one of 2000 is not
                RoleState role = Warrior(s, "Spender", r => r.ConsumedZuanShi = 600);
                OpenPage(s, E_UIWindows_Type.E_UIWindow_XinChunXiaoFei);
                Assert.Equal("消费返利", s.Text(FuLi + "BtnGrid/BtnItem77/BtnLabel"));
                // Row 3 is the last tier, so once it exists every row has been built.
                Assert.True(s.RunUntil(() => null != GameObject.Find(XiaoFei + "Award/3")));
                Assert.True(s.Find(XiaoFei + "Award/1/1").GetComponent<TMButton>().isEnabled);
                Assert.True(s.Find(XiaoFei + "Award/2/2").GetComponent<TMButton>().isEnabled);
                Assert.False(s.Find(XiaoFei + "Award/3/3").GetComponent<TMButton>().isEnabled);
                // Shows the amount spent over the tier's requirement.
                Assert.Equal("600/2000", s.Text(XiaoFei + "Award/3/ChongZhiNumLable"));
                Assert.Null(GameObject.Find(XiaoFei + "KaiFuPartBossKeXingItem") ?? GameObject.Find(XiaoFei + "Gou"));

                int potions = ServerCount(role, 1001);
                Transform tiers = s.Find(XiaoFei + "Award").transform;
                s.Click(XiaoFei + "Award/2/2");
                Assert.True(s.RunUntil(() => tiers.Find("2/yiwancheng").gameObject.activeSelf));
                Assert.False(tiers.Find("2/2").gameObject.activeSelf);
                Assert.Equal(potions + 5, ServerCount(role, 1001));

                // taken: refused again; the tier of 2000 is refused too
                GameInstance.Game.RequestGetNYInfo(73, 2);
                Assert.True(s.RunUntil(() => s.Hints().Contains("重复领取了")));
                GameInstance.Game.RequestGetNYInfo(73, 3);
                Assert.True(s.RunUntil(() => s.Hints().Contains("不满足领取条件")));
                Assert.Equal(potions + 5, ServerCount(role, 1001));
            }
        }

        [Fact]
        public void TheOnlinePageDrawsOnceTheRoleHasBeenOnlineLongEnough()
        {
            using (GameSession s = new GameSession())
            {
                // six minutes online today already (counted on the server)
                RoleState role = Warrior(s, "Onliner", r => r.Data.DayOnlineSecond = 360);
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiZaiXian);
                // 360 seconds show as 6 minutes, and no draws have been taken yet.
                Assert.Equal("6", s.Text(ZaiXian + "OnlineTime_Lbl"));
                Assert.Equal("0", s.Text(ZaiXian + "ChouJiangNum_Lbl"));

                // the first draw is due after five minutes
                int potions = ServerCount(role, 1001);
                s.Click(ZaiXian + "BtnChouJiang");
                Assert.True(s.RunUntil(() => s.Text(ZaiXian + "Goods_Lbl") == "小瓶红药水"));
                Assert.Equal("1", s.Text(ZaiXian + "ChouJiangNum_Lbl"));
                Assert.Equal(potions + 1, ServerCount(role, 1001));

                // the second after fifteen: refused
                s.Click(ZaiXian + "BtnChouJiang");
                Assert.True(s.RunUntil(() => s.Hints().Contains("还没到领取下一次的时间")));
                // After the refused second draw, the server's step stays at 1.
                Assert.Equal(1, role.OnlineAwardStep);
                Assert.Equal(potions + 1, ServerCount(role, 1001));
            }
        }

        [Fact]
        public void TheCombatPowerPageGivesTheAwardsThePowerReachesOnce()
        {
            using (GameSession s = new GameSession())
            {
                // 40 strength: the power its attributes give is 142
                RoleState role = Warrior(s, "Mighty", r => r.Strength = 40);
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiItemZhanLi);
                Assert.Equal("142", s.Text(ZhanLi + "ZhanLi_Lbl"));
                // the tiers of FuLiZhanLi.xml: 100 reached, 1000 not
                Assert.True(s.RunUntil(() => s.Find(ZhanLi + "Award").transform.childCount == 2));
                Assert.Equal("100", s.Text(ZhanLi + "Award/1/NeedZhanLi_Lbl"));
                Assert.Equal("小瓶红药水x5", s.Text(ZhanLi + "Award/1/Award_Lbl"));
                Assert.True(s.Find(ZhanLi + "Award/1/BtnGet").GetComponent<TMButton>().isEnabled);
                // 1000 is above 142, so the second tier's button stays disabled.
                Assert.False(s.Find(ZhanLi + "Award/2/BtnGet").GetComponent<TMButton>().isEnabled);

                int potions = ServerCount(role, 1001);
                s.Click(ZhanLi + "Award/1/BtnGet");
                Assert.True(s.RunUntil(() => null != GameObject.Find(ZhanLi + "Award/1/yiwancheng")));
                Assert.Contains("领取成功", s.Hints());
                Assert.Equal(potions + 5, ServerCount(role, 1001));
                // taken: below the other; refused again, and the tier above the power too
                Assert.Equal("1", s.Find(ZhanLi + "Award").transform.GetChild(1).name);
                // Tier 1 again is refused with -3 and tier 2 with -2, the same two codes the level
                // awards use.
                GameInstance.Game.SpriteGetZhanLiGift(1);
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败(-3)")));
                GameInstance.Game.SpriteGetZhanLiGift(2);
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败(-2)")));
                Assert.Equal(potions + 5, ServerCount(role, 1001));
            }
        }

        [Fact]
        public void TheJourneyPageExchangesGoodsForItsAwardWhileTheBagHoldsThem()
        {
            using (GameSession s = new GameSession())
            {
                // three red potions in the bag: one exchange of two for a scroll (QiJiZhiLv.xml), not a second
                RoleState role = Warrior(s, "Traveller", r =>
                {
                    // Every red potion stack is removed and one stack of 3 is added, so the bag
                    // holds exactly three.
                    r.Data.GoodsDataList.RemoveAll(g => g.GoodsID == 1001);
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 801, GoodsID = 1001, GCount = 3, BagIndex = 40 });
                });
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiTravel);
                Assert.True(s.RunUntil(() => s.Text(Travel + "Award/1/Num_Lbl") == "0/3"));
                Assert.Equal("小瓶红药水x2", s.Text(Travel + "Award/1/Need_Lbl"));
                Assert.Equal("回城卷轴x1", s.Text(Travel + "Award/1/Award_Lbl"));

                int scrolls = ServerCount(role, 1003);
                s.Click(Travel + "Award/1/BtnGet");
                // The count of exchanges made goes from 0 to 1, out of 3.
                Assert.True(s.RunUntil(() => s.Text(Travel + "Award/1/Num_Lbl") == "1/3"));
                // Two of the three potions went into the exchange, leaving one.
                Assert.Equal(1, ServerCount(role, 1001));
                Assert.Equal(scrolls + 1, ServerCount(role, 1003));
                Assert.True(s.RunUntil(() => Count(Global.Data.roleData.GoodsDataList, 1003) == scrolls + 1));

                // one potion left: refused
                s.Click(Travel + "Award/1/BtnGet");
                Assert.True(s.RunUntil(() => s.Hints().Contains("没有足够的消耗物品")));
                Assert.Equal(1, ServerCount(role, 1001));
                // The server records one exchange for entry 1.
                Assert.Equal(1, role.QiJiZhiLvNums[1]);
            }
        }

        [Fact]
        public void TheHappyDayPageShowsTheServersExchangesAndTheirTime()
        {
            using (GameSession s = new GameSession())
            {
                Warrior(s, "Merry");
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiItemHappyDay);
                Assert.True(s.RunUntil(() => s.Text(HappyDay + "Grid/1/Need_Lbl") == "小瓶红药水x5"));
                Assert.Equal("回城卷轴x1", s.Text(HappyDay + "Grid/1/NewGoods_Lbl"));
                string format = "yyyy-MM-dd HH:mm:ss";
                // The time shown runs from the start of yesterday to the start of the sixth day
                // after today, formatted to the second.
                Assert.Equal(DateTime.Now.Date.AddDays(-1).ToString(format) + " - " + DateTime.Now.Date.AddDays(6).ToString(format), s.Text(HappyDay + "Time_Lbl"));
            }
        }

        [Fact]
        public void TheDailyPurchasePageGivesTodaysFreeGiftOnceAndLeavesThePaidOneUnpaid()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Warrior(s, "Bargainer");
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiItemZhiGou);
                // today's gifts (ZhiGou.xml): the free one and one to pay for
                Assert.True(s.RunUntil(() => s.Find(ZhiGou + "Grid").transform.childCount == 2));
                Assert.Equal("每日免费礼包", s.Text(ZhiGou + "Grid/8/Name_Lbl"));
                Assert.Equal("0元", s.Text(ZhiGou + "Grid/8/Price_Lbl"));
                Assert.Equal("每日强化石礼包", s.Text(ZhiGou + "Grid/9/Name_Lbl"));
                Assert.Equal("6元", s.Text(ZhiGou + "Grid/9/Price_Lbl"));

                int packs = ServerCount(role, 1301);
                // Cell 8 is the free gift. Taking it adds one of goods 1301 and shows the done
                // mark.
                s.Click(ZhiGou + "Grid/8/BtnBuy");
                Assert.True(s.RunUntil(() => null != GameObject.Find(ZhiGou + "Grid/8/yiwancheng")));
                Assert.Equal(packs + 1, ServerCount(role, 1301));

                // the paid one: ordered, left unpaid, nothing given
                int stones = ServerCount(role, 1401);
                int orders = MidasMPplugin.orders.Count;
                // The paid gift only places an order with the payment plugin; no server pay order
                // and no stones (1401) follow.
                s.Click(ZhiGou + "Grid/9/BtnBuy");
                Assert.True(s.RunUntil(() => MidasMPplugin.orders.Count == orders + 1));
                Assert.True(s.RunUntil(() => 0 == role.PayOrders.Count));
                Assert.Equal(stones, ServerCount(role, 1401));

                // the free one again today: refused
                GameInstance.Game.SpriteGetDailyZhiGouFreeGift();
                Assert.True(s.RunUntil(() => s.Hints().Contains("已领取过奖励")));
                Assert.Equal(packs + 1, ServerCount(role, 1301));
            }
        }

        [Fact]
        public void TheSpecialOfferPageShowsItsRebateTierNotReachedAndTheServerRefusesItUnpaid()
        {
            using (GameSession s = new GameSession())
            {
                Warrior(s, "Offered");
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiGiftTeHui);
                // nothing recharged: its tier not reached
                Assert.True(s.RunUntil(() => s.Find(TeHui + "TierGrid").transform.childCount == 1));
                Assert.False(s.Find(TeHui + "TierGrid/0/BtnGet").GetComponent<TMButton>().isEnabled);
                // Requests the tier directly with 39 and tier 0; nothing has been recharged, so it
                // is refused.
                GameInstance.Game.GetPayActiveAward(39, 0);
                Assert.True(s.RunUntil(() => s.Hints().Contains("条件不满足")));
            }
        }

        [Fact]
        public void TheInvestmentPageTakesTheDiamondsOnceAndThenGivesTheAwardOfTheLevelReached()
        {
            using (GameSession s = new GameSession())
            {
                // level 10: the first tier's level (FuLiTouZi.xml), not the second's
                RoleState role = Warrior(s, "Investor", r => r.Data.Level = 10);
                OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiGiftTouZi);
                Assert.True(s.RunUntil(() => s.Text(TouZi + "TotalInvest_Lbl") == "0"));
                Assert.Equal("10", s.Text(TouZi + "Award/1/Level_Lbl"));
                Assert.Equal("小瓶红药水x10", s.Text(TouZi + "Award/1/Award_Lbl"));
                // The second tier's level is above 10, so its button is disabled.
                Assert.False(s.Find(TouZi + "Award/2/BtnGet").GetComponent<TMButton>().isEnabled);

                // an award before investing: refused
                s.Click(TouZi + "Award/1/BtnGet");
                Assert.True(s.RunUntil(() => s.Hints().Contains("请先购买才能领取")));

                s.Click(TouZi + "BtnBuy");
                Assert.True(s.RunUntil(() => s.Text(TouZi + "TotalInvest_Lbl") == "1"));
                Assert.Contains("购买成功", s.Hints());
                Assert.Equal(400, role.Data.UserMoney);
                Assert.True(s.RunUntil(() => Global.Data.roleData.UserMoney == 400));
                // Once bought, the buy button is gone from the scene.
                Assert.Null(GameObject.Find(TouZi + "BtnBuy"));

                int potions = ServerCount(role, 1001);
                s.Click(TouZi + "Award/1/BtnGet");
                // With the investment made, the same click that was refused before now gives ten
                // potions.
                Assert.True(s.RunUntil(() => null != GameObject.Find(TouZi + "Award/1/yiwancheng")));
                Assert.Equal(potions + 10, ServerCount(role, 1001));
            }
        }
    }
}
