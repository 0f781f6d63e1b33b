using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The reward screens outside the welfare screen: offline gains (LiXianShouYiUILogic) from the main
    /// screen's meditation-awards hint; from their main-screen buttons the first recharge (its tiers from 636,
    /// its recharge unpaid, a tier refused by the server), the daily recharge (ACTIVITY_GET_INFO, refused
    /// unpaid) and the new-server carnival (its goals from XinFuKuangHuanGoal.xml, one reached and taken).
    /// </summary>
    public class RewardScreensJobTests
    {
        private const string LiXian = "UI Root/GUI_MINGXIANGLINGQU/";
        private const string Main = "UI Root/GUI_MainUI/";
        private const string ShouChong = "UI Root/GUI_FULIGIFTSHOUCHONG/";
        private const string Daily = "UI Root/GUI_DAILYCHARGE/";
        private const string Carnival = "UI Root/GUI_XINFUKUANGHUAN/";

        [Fact]
        public void OfflineGainsOpenFromTheMeditationHintAndAreTakenOnce()
        {
            using (GameSession s = new GameSession())
            {
                // ten minutes of offline gains at level 7: 100 experience and 10 gold a minute (MeditateData.xml)
                RoleState role = WelfareJobTests.Warrior(s, "Sleeper", r => r.MeditateSecs = 600);
                Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_1")));
                Assert.Equal("冥想奖励", s.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_1").GetComponent<TMButton>().Label.text);
                s.Click("UI Root/GUI_HINTQUEUE/BotActivityBtn_1");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_LiXianShouYi));
                Assert.True(s.RunUntil(() => s.Text(LiXian + "ExpInfo_Label") == "1000"));
                Assert.Equal("100", s.Text(LiXian + "GlodInfo_Label"));

                long money = role.Data.Money1;
                s.Click(LiXian + "LingQu_Button");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_LiXianShouYi));
                // level 7 asks 2650 (Experience.xml): the 1000 experience stay on level 7
                Assert.True(s.RunUntil(() => Global.Data.roleData.Experience == 1000));
                Assert.Equal(7, role.Data.Level);
                Assert.Equal(money + 100, role.Data.Money1);
                // taken: the hint that opened it is gone
                Assert.Null(GameObject.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_1"));
            }
        }

        [Fact]
        public void TheFirstRechargeScreenShowsItsTiersNotReachedAndItsRechargeCreditsNothingUnpaid()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = WelfareJobTests.Warrior(s, "Newcomer");
                // first recharge not reached (nothing paid): its button shows
                Assert.True(s.RunUntil(() => null != Global.Data.leijiState && null != Global.Data.firstState));
                Assert.Equal("0", Global.Data.leijiState[0]);
                s.Click(Main + "ShouChongBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiGiftShouChong));
                // the first recharge and the one tier of the total: not reached, nothing to take
                Assert.Equal(1, s.Find(ShouChong + "TierGrid").transform.childCount);
                Assert.False(s.Find(ShouChong + "TierGrid/0/BtnGet").GetComponent<TMButton>().isEnabled);
                Assert.Null(GameObject.Find(ShouChong + "TierGrid/0/yiwancheng"));
                Assert.False(s.Find(ShouChong + "FirstBtnGet").GetComponent<TMButton>().isEnabled);

                // its recharge: the order stays unpaid, nothing is credited
                s.Click(ShouChong + "ChongZhiBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ChongZhi));
                int orders = MidasMPplugin.orders.Count;
                s.Click("UI Root/GUI_CHONGZHI/ChargeGrid/1");
                Assert.True(s.RunUntil(() => MidasMPplugin.orders.Count == orders + 1));
                Assert.True(s.RunUntil(() => 0 == role.PayOrders.Count));
                s.RunUntil(() => false, 30);
                Assert.Equal(500, role.Data.UserMoney);
                Assert.Equal(0, role.Data.VIPLevel);
                Assert.Equal(500, Global.Data.roleData.UserMoney);

                // the tier asked for all the same: the server refuses it
                GameInstance.Game.GetPayActiveAward(38, 0);
                Assert.True(s.RunUntil(() => s.Hints().Contains("条件不满足")));
                Assert.Equal("0", Global.Data.leijiState[0]);
            }
        }

        [Fact]
        public void TheDailyRechargeScreenShowsTodaysRechargeAgainstItsAwardAndTheServerRefusesItUnpaid()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = WelfareJobTests.Warrior(s, "Daily");
                s.Click(Main + "DailyChargeBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_DailyCharge));
                // nothing recharged today (unpaid) of the 60 diamonds its award needs
                Assert.True(s.RunUntil(() => s.Text(Daily + "ChargeNum_Lbl") == "0/60"));
                Assert.Equal("小瓶红药水x5", s.Text(Daily + "Award_Lbl"));
                Assert.False(s.Find(Daily + "BtnGet").GetComponent<TMButton>().isEnabled);

                int potions = WelfareJobTests.ServerCount(role, 1001);
                GameInstance.Game.SpriteActivityAward((int)Activity_Type.Type_DailyCharge);
                Assert.True(s.RunUntil(() => s.Hints().Contains("未达到领取条件")));
                Assert.Equal(potions, WelfareJobTests.ServerCount(role, 1001));
            }
        }

        [Fact]
        public void TheCarnivalListsItsGoalsWithTheRolesProgressAndGivesAReachedOneOnce()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = WelfareJobTests.Warrior(s, "Reveller");
                Assert.True(s.RunUntil(() => Global.Data.xinFuKuangHuanIsOpen));
                s.Click(Main + "XinFuKuangHuanBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_SevenDayActivity));
                Assert.Contains(DateTime.Now.ToString("yyyy-MM-dd"), s.Text(Carnival + "Time_Lbl"));
                // the first day's login reached (on top), the second day's and level 10 not yet
                Transform goals = null;
                Assert.True(s.RunUntil(() => (goals = s.Find(Carnival + "GoalGrid").transform).childCount == 3));
                Assert.Equal("1", goals.GetChild(0).name);
                Assert.Equal("累计登录1天", goals.GetChild(0).Find("Name_Lbl").GetComponent<UILabel>().text);
                Assert.Equal("1/1", goals.GetChild(0).Find("Progress_Lbl").GetComponent<UILabel>().text);
                Assert.Equal("小瓶红药水x5", goals.GetChild(0).Find("Award_Lbl").GetComponent<UILabel>().text);
                Assert.Equal("7/10", s.Text(Carnival + "GoalGrid/3/Progress_Lbl"));
                Assert.False(s.Find(Carnival + "GoalGrid/3/BtnGet").GetComponent<TMButton>().isEnabled);

                int potions = WelfareJobTests.ServerCount(role, 1001);
                s.Click(Carnival + "GoalGrid/1/BtnGet");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Carnival + "GoalGrid/1/yiwancheng")));
                Assert.Contains("操作成功", s.Hints());
                Assert.Equal(potions + 5, WelfareJobTests.ServerCount(role, 1001));
                // taken: last, refused again; level 10 refused
                Assert.Equal("1", s.Find(Carnival + "GoalGrid").transform.GetChild(2).name);
                GameInstance.Game.SpriteSevenDaysAwardCmd(1);
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败-3")));
                GameInstance.Game.SpriteSevenDaysAwardCmd(3);
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败-2")));
                Assert.Equal(potions + 5, WelfareJobTests.ServerCount(role, 1001));
            }
        }
    }
}
