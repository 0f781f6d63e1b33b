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
    /// main-screen buttons.
    /// </summary>
    public class RewardScreensJobTests
    {
        private const string LiXian = "UI Root/GUI_MINGXIANGLINGQU/";
        private const string Main = "UI Root/GUI_MainUI/";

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
    }
}
