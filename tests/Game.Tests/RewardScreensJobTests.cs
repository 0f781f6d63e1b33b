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
    /// screen's meditation-awards hint; the first and daily recharge and the new-server carnival from their
    /// main-screen buttons; the colourful-feedback award and its screen
    /// (BinFenGetGiftLogic, BinFenHuiKuiLogic, which nothing opens).
    /// </summary>
    public class RewardScreensJobTests
    {
        private const string LiXian = "UI Root/GUI_MINGXIANGLINGQU/";
        private const string Main = "UI Root/GUI_MainUI/";
        private const string GetGift = "UI Root/GUI_BINFENGETGIFT/";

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
                // level 7 takes 700 of the 1000 experience
                Assert.True(s.RunUntil(() => Global.Data.roleData.Level == 8));
                Assert.Equal(300, (int)role.Data.Experience);
                Assert.Equal(money + 100, role.Data.Money1);
                Assert.Null(GameObject.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_1"));

                // taken: the screen (no opener left) shows nothing more, and the claim is refused
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LiXianShouYi, true, false);
                Assert.True(s.RunUntil(() => s.Text(LiXian + "ExpInfo_Label") == "0"));
                s.Click(LiXian + "LingQu_Button");
                Assert.Contains("没有可领取的奖励", s.Hints());
                s.RunUntil(() => false, 30);
                Assert.Equal(8, role.Data.Level);
                Assert.Equal(money + 100, role.Data.Money1);
            }
        }
        [Fact]
        public void TheRechargeAndCarnivalButtonsShowTheServersStateAndTheirScreensCreditNothingUnpaid()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = WelfareJobTests.Warrior(s, "Newcomer");
                // first recharge not reached (nothing paid): its button shows; the carnival is on
                Assert.True(s.RunUntil(() => null != Global.Data.leijiState && null != Global.Data.firstState));
                Assert.Equal("0", Global.Data.leijiState[0]);
                Assert.True(s.Find(Main + "ShouChongBtn").activeSelf);
                Assert.True(s.RunUntil(() => Global.Data.xinFuKuangHuanIsOpen));
                Assert.True(s.Find(Main + "XinFuKuangHuanBtn").activeSelf);

                s.Click(Main + "ShouChongBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiGiftShouChong));
                s.Click(Main + "DailyChargeBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_DailyCharge));
                s.Click(Main + "XinFuKuangHuanBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_SevenDayActivity));
                s.RunUntil(() => false, 30);
                Assert.Equal(500, role.Data.UserMoney);
                Assert.Equal(0, role.Data.VIPLevel);
                Assert.Equal(500, Global.Data.roleData.UserMoney);
            }
        }
        [Fact]
        public void TheColourfulFeedbackAwardIsTakenOnceTheRechargePointsReachIt()
        {
            using (GameSession s = new GameSession())
            {
                // 100 feedback points (they come from recharging, which stays unpaid here)
                RoleState role = WelfareJobTests.Warrior(s, "Colourful", r => r.BinFenPoint = 100);
                Assert.True(s.RunUntil(() => null != BinFenGetGiftLogic.GetGiftData && null != BinFenActivityLogic.Instance.CurrentBinFenData));
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BinFen_GetGift, true, false); // no opener in the code
                Assert.Equal("100/100", s.Text(GetGift + "TIME"));
                TMButton get = s.Find(GetGift + "BtnGet").GetComponent<TMButton>();
                Assert.True(get.isEnabled);

                int potions = WelfareJobTests.ServerCount(role, 1001);
                s.Click(GetGift + "BtnGet");
                Assert.True(s.RunUntil(() => !get.isEnabled));
                Assert.Contains("领取成功", s.Hints());
                Assert.Equal(potions + 5, WelfareJobTests.ServerCount(role, 1001));

                GameInstance.Game.GetBinFenAwardData();
                Assert.True(s.RunUntil(() => s.Hints().Contains("缤纷奖励已经领取")));
                Assert.Equal(potions + 5, WelfareJobTests.ServerCount(role, 1001));

                // the feedback screen: the points against the four tiers (100 of 100/200/400/800: a quarter)
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BinFen_HuiKui, true, false); // no opener in the code
                Assert.Equal("100", s.Text("UI Root/GUI_BINFENHUIKUI/CurrentVal"));
                Assert.Equal(0.25f, s.Find("UI Root/GUI_BINFENHUIKUI/TMSlider").GetComponent<TMSlider>().value);
            }
        }
    }
}
