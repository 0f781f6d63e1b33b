/*
 * Drives each welfare and recharge screen through a GameSession: WelfareJobTests.Warrior creates a
 * role with whatever state the test sets, the screen is opened by a click or by
 * WelfareJobTests.OpenPage, and its labels are read by path under the root constants. A claim is
 * clicked, and the test uses RunUntil to wait for the row's yiwancheng or YiLingQu marker or a
 * changed label. Only then does it compare WelfareJobTests.ServerCount or the role's gold with the
 * value read just before the click. Repeat or unmet claims are sent straight through
 * GameInstance.Game, past the disabled buttons, and must end in the server's hint with the count
 * unchanged. Each session is disposed by its using block.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Msdk;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The welfare and recharge screens that show what they are handed: the first recharge's and the special
    /// offer's tiers (ChongZhiHuiKui.xml: the diamonds to recharge and the award, taken once reached); the
    /// welfare tabs 充值有礼 (recharge activity 40), 消费有礼 (the spent diamonds' rebate, 1670/1671), 累计登录
    /// (FuLiTotalLogin.xml, 552/553; the tab gone once all are taken), 魅力, 鲜花, 充值排行 and 奇迹豪礼
    /// (ACTIVITY_GET_INFO/ACTIVITY_AWARD by type); the rating prompt after a transfer. Nothing is paid: the
    /// recharged diamonds are the test's own (RoleState.ChargedZuanShi).
    /// </summary>
    public class WelfareScreensJobTests
    {
        /// <summary>
        /// Root paths of the screens' objects; each test appends a child path such as
        /// TierGrid/0/BtnGet, so renaming an object in a screen breaks the lookups here.
        /// </summary>
        private const string FuLi = "UI Root/GUI_FULI/";
        private const string ShouChong = "UI Root/GUI_FULIGIFTSHOUCHONG/";
        private const string TeHui = "UI Root/GUI_FULIGIFTTEHUI/";
        private const string ChongZhi = "UI Root/GUI_FULIGIFTCHONGZHI/";
        private const string XiaoFei = "UI Root/GUI_FULIGIFTXIAOFEI/";
        private const string TotalLogin = "UI Root/GUI_FULITOTALLOGIN/";
        private const string Charm = "UI Root/GUI_FULIPARTCHARM/";
        private const string Flower = "UI Root/GUI_FULIPARTFLOWER/";
        private const string ChargeRank = "UI Root/GUI_FULIPARTCHARGERANK/";
        private const string Advance = "UI Root/GUI_ADVANCEGIFTACTIVITY/";
        private const string Lead = "UI Root/GUI_LEADTOSCORE/";

        /// <summary>
        /// An enabled button is how a screen marks an award as claimable, so the tests read this
        /// state rather than click a button that should not respond.
        /// </summary>
        private static bool Enabled(GameSession s, string path)
        {
            return s.Find(path).GetComponent<TMButton>().isEnabled;
        }

        [Fact]
        public void TheFirstRechargeShowsItsTiersAmountsAndAwardsAndGivesTheReachedOnes()
        {
            using (GameSession s = new GameSession())
            {
                // 100 recharged diamonds reach both the first-recharge line (10) and the first
                // tier (100), so both buttons start enabled.
                RoleState role = WelfareJobTests.Warrior(s, "Payer", r => r.ChargedZuanShi = 100);
                s.Click("UI Root/GUI_MainUI/ShouChongBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiGiftShouChong));
                Assert.Equal("10", s.Text(ShouChong + "FirstZuanShi_Lbl"));
                Assert.Equal("小瓶红药水x10", s.Text(ShouChong + "FirstAward_Lbl"));
                Assert.True(Enabled(s, ShouChong + "FirstBtnGet"));
                Assert.Equal("100", s.Text(ShouChong + "TierGrid/0/ZuanShi_Lbl"));
                Assert.Equal("回城卷轴x2", s.Text(ShouChong + "TierGrid/0/Award_Lbl"));
                Assert.True(Enabled(s, ShouChong + "TierGrid/0/BtnGet"));

                // The count is read before the claim, so the asserts check the increase and not
                // the role's starting stock.
                int scrolls = WelfareJobTests.ServerCount(role, 1003);
                s.Click(ShouChong + "TierGrid/0/BtnGet");
                // The award arrives asynchronously; RunUntil polls until the marker object exists,
                // and only after that is the count compared.
                Assert.True(s.RunUntil(() => null != GameObject.Find(ShouChong + "TierGrid/0/yiwancheng")));
                Assert.Equal(scrolls + 2, WelfareJobTests.ServerCount(role, 1003));
                int potions = WelfareJobTests.ServerCount(role, 1001);
                s.Click(ShouChong + "FirstBtnGet");
                Assert.True(s.RunUntil(() => null != GameObject.Find(ShouChong + "FirstYiLingQu")));
                Assert.Equal(potions + 10, WelfareJobTests.ServerCount(role, 1001));
                // Claiming spends nothing: the recharged total stays at 100 after both awards.
                Assert.Equal(100, role.ChargedZuanShi);
            }
        }

        [Fact]
        public void TheSpecialOfferShowsItsTierAndGivesItOnceReached()
        {
            using (GameSession s = new GameSession())
            {
                // 60 diamonds exactly meets the 60 tier, so this checks the boundary being counted
                // as reached.
                RoleState role = WelfareJobTests.Warrior(s, "Rebated", r => r.ChargedZuanShi = 60);
                WelfareJobTests.OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiGiftTeHui);
                // The page is filled from the server's reply, so the label is awaited rather than
                // read at once.
                Assert.True(s.RunUntil(() => s.Text(TeHui + "TierGrid/0/ZuanShi_Lbl") == "60"));
                Assert.Equal("小瓶蓝药水x5", s.Text(TeHui + "TierGrid/0/Award_Lbl"));
                int potions = WelfareJobTests.ServerCount(role, 1002);
                s.Click(TeHui + "TierGrid/0/BtnGet");
                Assert.True(s.RunUntil(() => null != GameObject.Find(TeHui + "TierGrid/0/yiwancheng")));
                Assert.Equal(potions + 5, WelfareJobTests.ServerCount(role, 1002));
                // taken: refused again
                GameInstance.Game.GetPayActiveAward(39, 0);
                // The direct call above asks for activity 39's tier 0 a second time, which the
                // button no longer offers; the server answers with the 已领取过 hint and gives no
                // potions.
                Assert.True(s.RunUntil(() => s.Hints().Contains("已领取过")));
                Assert.Equal(potions + 5, WelfareJobTests.ServerCount(role, 1002));
            }
        }

        [Fact]
        public void TheRechargeGiftTabGivesTheTierReachedAndRefusesTheNext()
        {
            using (GameSession s = new GameSession())
            {
                // 300 diamonds reach tier 0 (300) but not tier 1 (600), so one tier is claimable
                // and the next is not.
                RoleState role = WelfareJobTests.Warrior(s, "Gifted", r => r.ChargedZuanShi = 300);
                WelfareJobTests.OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiGiftChongZhi);
                // Each tab's button is named BtnItem followed by its window type's numeric value,
                // which is how the tab is found here.
                Assert.Equal("充值有礼", s.Text(FuLi + "BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindow_FuLiGiftChongZhi + "/BtnLabel"));
                Assert.True(s.RunUntil(() => Enabled(s, ChongZhi + "TierGrid/0/BtnGet")));
                Assert.Equal("300", s.Text(ChongZhi + "TierGrid/0/ZuanShi_Lbl"));
                Assert.Equal("小瓶红药水x20", s.Text(ChongZhi + "TierGrid/0/Award_Lbl"));
                Assert.Equal("600", s.Text(ChongZhi + "TierGrid/1/ZuanShi_Lbl"));
                Assert.Equal("回城卷轴x5", s.Text(ChongZhi + "TierGrid/1/Award_Lbl"));
                // Tier 1 stays disabled because 300 is below its 600.
                Assert.False(Enabled(s, ChongZhi + "TierGrid/1/BtnGet"));

                int potions = WelfareJobTests.ServerCount(role, 1001);
                s.Click(ChongZhi + "TierGrid/0/BtnGet");
                Assert.True(s.RunUntil(() => null != GameObject.Find(ChongZhi + "TierGrid/0/yiwancheng")));
                Assert.Equal(potions + 20, WelfareJobTests.ServerCount(role, 1001));
                // 600 not recharged: refused
                int scrolls = WelfareJobTests.ServerCount(role, 1003);
                // The button is disabled, so tier 1 of activity 40 is requested directly to reach
                // the server's own check; the scroll count read just before must not move.
                GameInstance.Game.GetPayActiveAward(40, 1);
                Assert.True(s.RunUntil(() => s.Hints().Contains("条件不满足")));
                Assert.Equal(scrolls, WelfareJobTests.ServerCount(role, 1003));
            }
        }

        [Fact]
        public void TheSpendingGiftTabGivesTheRebateOfTheDiamondsSpentOnce()
        {
            using (GameSession s = new GameSession())
            {
                // 205 spent diamonds are set up; the screen shows 20 as the rebate, and the claim
                // must add exactly that to gold.
                RoleState role = WelfareJobTests.Warrior(s, "Spender", r => r.ConsumedZuanShi = 205);
                WelfareJobTests.OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiGiftXiaoFei);
                Assert.True(s.RunUntil(() => s.Text(XiaoFei + "XiaoFei_Lbl") == "205"));
                Assert.Equal("20", s.Text(XiaoFei + "FanLi_Lbl"));
                int gold = role.Data.Gold;
                s.Click(XiaoFei + "BtnGet");
                // The rebate label dropping to 0 shows the claim was processed, so the hint and
                // gold are checked only after it.
                Assert.True(s.RunUntil(() => s.Text(XiaoFei + "FanLi_Lbl") == "0"));
                Assert.Contains("操作成功", s.Hints());
                Assert.Equal(gold + 20, role.Data.Gold);
                // With no rebate left the button is disabled, which is why the repeat claim below
                // goes through the direct call.
                Assert.False(Enabled(s, XiaoFei + "BtnGet"));
                // nothing more to take: refused
                GameInstance.Game.SpriteGetConsumeFanLi();
                // The second request finds nothing to take, so the server refuses it and gold
                // stays at the first claim's total.
                Assert.True(s.RunUntil(() => s.Hints().Contains("未达成目标,不能领取")));
                Assert.Equal(gold + 20, role.Data.Gold);
            }
        }

        [Fact]
        public void TheTotalLoginTabGivesTheDaysReachedAndIsGoneOnceAllAreTaken()
        {
            using (GameSession s = new GameSession())
            {
                // seven days logged in, the awards of 2 and 4 days taken
                RoleState role = WelfareJobTests.Warrior(s, "Regular", r =>
                {
                    r.LoginDays = 7;
                    r.FetchedAwards.Add(100002);
                    r.FetchedAwards.Add(100004);
                });
                WelfareJobTests.OpenPage(s, E_UIWindows_Type.E_UIWindow_FuLiTotalLogin);
                // The login count is awaited because the tab is filled from the server's reply.
                Assert.True(s.RunUntil(() => s.Text(TotalLogin + "LoginNum_Lbl") == "7"));
                // The two awards marked as fetched in the setup show their taken markers without
                // being claimed in this session.
                Assert.NotNull(GameObject.Find(TotalLogin + "Grid/2/yiwancheng"));
                Assert.NotNull(GameObject.Find(TotalLogin + "Grid/4/yiwancheng"));
                Assert.Equal("回城卷轴x3", s.Text(TotalLogin + "Grid/7/Award_Lbl"));
                // Seven days reach the day-7 award and it is not fetched yet, so its button is
                // enabled.
                Assert.True(Enabled(s, TotalLogin + "Grid/7/BtnGet"));

                int scrolls = WelfareJobTests.ServerCount(role, 1003);
                s.Click(TotalLogin + "Grid/7/BtnGet");
                Assert.True(s.RunUntil(() => null != GameObject.Find(TotalLogin + "Grid/7/yiwancheng")));
                Assert.Contains("领取成功", s.Hints());
                Assert.Equal(scrolls + 3, WelfareJobTests.ServerCount(role, 1003));
                // With day 7 taken every award is gone; the flag is read through the type, so it
                // is shared state that stays set after the screen closes.
                Assert.True(FuLiTotalLoginLogic.IsActivityEnd);

                // all taken: the welfare screen opens without its tab
                s.Click(FuLi + "CloseBtn");
                s.Click(GameSession.FunctionButtons + "RightBot_BtnFuLi");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiLogic));
                // The tab's button object is absent, not just disabled.
                Assert.Null(GameObject.Find(FuLi + "BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindow_FuLiTotalLogin));
            }
        }

        [Fact]
        public void TheCharmTabGivesItsAwardAtTheRolesCharm()
        {
            using (GameSession s = new GameSession())
            {
                // A charm of 100 meets the 100 shown as the target, so the value reads 100/100 and
                // the award can be taken.
                RoleState role = WelfareJobTests.Warrior(s, "Charmer", r => r.MeiLi = 100);
                WelfareJobTests.OpenPage(s, E_UIWindows_Type.E_UIWindows_FULIPARTCHARM);
                Assert.True(s.RunUntil(() => s.Text(Charm + "Value_Lbl") == "100/100"));
                Assert.Equal("小瓶红药水x5", s.Text(Charm + "Award_Lbl"));
                int potions = WelfareJobTests.ServerCount(role, 1001);
                s.Click(Charm + "BtnGet");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Charm + "yiwancheng")));
                Assert.Equal(potions + 5, WelfareJobTests.ServerCount(role, 1001));
            }
        }

        [Fact]
        public void TheFlowerTabGivesItsAwardForTheFlowersSentOnce()
        {
            using (GameSession s = new GameSession())
            {
                // One flower log entry of 9 flowers meets the 9 target, shown as 9/9.
                RoleState role = WelfareJobTests.Warrior(s, "Florist", r => r.FlowersSent.Add(new FlowerLogInfo { flowerNum = 9 }));
                WelfareJobTests.OpenPage(s, E_UIWindows_Type.E_UIWindows_FULIPARTFLOWER);
                Assert.True(s.RunUntil(() => s.Text(Flower + "Value_Lbl") == "9/9"));
                Assert.Equal("小瓶蓝药水x5", s.Text(Flower + "Award_Lbl"));
                int potions = WelfareJobTests.ServerCount(role, 1002);
                s.Click(Flower + "BtnGet");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Flower + "yiwancheng")));
                Assert.Equal(potions + 5, WelfareJobTests.ServerCount(role, 1002));
                // A second claim of the same activity type, sent directly, must be refused with
                // the 已经领取过奖励 hint.
                GameInstance.Game.SpriteActivityAward((int)Activity_Type.Type_FirstFlower);
                Assert.True(s.RunUntil(() => s.Hints().Contains("已经领取过奖励")));
                Assert.Equal(potions + 5, WelfareJobTests.ServerCount(role, 1002));
            }
        }

        [Fact]
        public void TheChargeRankTabShowsNothingRechargedAndTheServerRefusesItsAward()
        {
            using (GameSession s = new GameSession())
            {
                // No setup means nothing recharged, so the value is 0 against 1000 and the button
                // is disabled.
                RoleState role = WelfareJobTests.Warrior(s, "Ranked");
                WelfareJobTests.OpenPage(s, E_UIWindows_Type.E_UIWindows_FULIPARTCHARGERANK);
                Assert.True(s.RunUntil(() => s.Text(ChargeRank + "Value_Lbl") == "0/1000"));
                Assert.Equal("回城卷轴x5", s.Text(ChargeRank + "Award_Lbl"));
                Assert.False(Enabled(s, ChargeRank + "BtnGet"));
                int scrolls = WelfareJobTests.ServerCount(role, 1003);
                // The request is sent anyway to reach the server's check, which must answer with
                // 未达到领取条件 and give nothing.
                GameInstance.Game.SpriteActivityAward((int)Activity_Type.Type_FirstCharacterRank);
                Assert.True(s.RunUntil(() => s.Hints().Contains("未达到领取条件")));
                Assert.Equal(scrolls, WelfareJobTests.ServerCount(role, 1003));
            }
        }

        [Fact]
        public void TheAdvanceGiftTabGivesItsAwardOnceADay()
        {
            using (GameSession s = new GameSession())
            {
                // Level 10 meets the tab's 10 target, shown as 10/10.
                RoleState role = WelfareJobTests.Warrior(s, "Advancer", r => r.Data.Level = 10);
                WelfareJobTests.OpenPage(s, E_UIWindows_Type.E_UIWindows_AdvancedGiftActivity);
                Assert.True(s.RunUntil(() => s.Text(Advance + "Value_Lbl") == "10/10"));
                Assert.Equal("小瓶红药水x2", s.Text(Advance + "Award_Lbl"));
                int potions = WelfareJobTests.ServerCount(role, 1001);
                s.Click(Advance + "BtnGet");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Advance + "yiwancheng")));
                Assert.Equal(potions + 2, WelfareJobTests.ServerCount(role, 1001));
                // today's taken: the limit hint
                GameInstance.Game.SpriteActivityAward((int)Activity_Type.Type_AdvancedGift);
                Assert.True(s.RunUntil(() => s.Hints().Contains("本日次数已用完")));
                Assert.Equal(potions + 2, WelfareJobTests.ServerCount(role, 1001));
            }
        }

        [Fact]
        public void TheRatingPromptFollowsATransferAndOpensTheRatingPageOnlyOnce()
        {
            using (GameSession s = new GameSession())
            {
                // At level 150 the transfer goes through, which is what raises the rating prompt.
                WelfareJobTests.Warrior(s, "Rater", r => r.Data.Level = 150);
                s.Click("UI Root/GUI_MainUI/ZhuanZhiBtn");
                s.Click("UI Root/GUI_ZHUANZHI_FUWEN/ZhuanZhiBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess)));
                // The prompt waits behind the success window and opens only once that window is
                // closed.
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_LeadToScore));
                s.Click("UI Root/GUI_GRADEUPSUCCESS/CloseBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_LeadToScore));
                // The prompt shows its TouXianLV variant for a transfer, and not the
                // ActiveMountSkin one.
                Assert.NotNull(GameObject.Find(Lead + "TouXianLV"));
                Assert.Null(GameObject.Find(Lead + "ActiveMountSkin"));
                Assert.Equal("1", s.Text(Lead + "Param_Lbl"));

                // The platform records its calls in order, so the count before the click gives the
                // index of the call the button makes.
                int calls = WGPlatform.Instance.Calls.Count;
                s.Click(Lead + "GoBtn");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_LeadToScore));
                // GoBtn closes the prompt and calls WGOpenUrl with the rating page's address as
                // its first argument.
                Assert.Equal("WGOpenUrl", WGPlatform.Instance.Calls[calls].Key);
                Assert.Equal("http://127.0.0.1:8080/pingjia.html", WGPlatform.Instance.Calls[calls].Value[0]);
                // rated: not asked again
                LeadToScoreUILogic.CheckAndShowLeadUI(LeadToScoreUILogic.LeadToScoreType.ActiveMountSkin);
                // A prompt of another type is requested just above; once the player has rated, no
                // window opens.
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_LeadToScore));
            }
        }
    }
}
