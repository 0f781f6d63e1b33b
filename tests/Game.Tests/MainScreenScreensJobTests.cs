using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Screens of the main screen's buttons beside the rewards: the transfer (ZhuanZhiBtn → ZhuanZhi_FuWenUILogic,
    /// Config/ZhuanZhi.xml): the role's transfer, the next one and its level, the transfer done by the server.
    /// </summary>
    public class MainScreenScreensJobTests
    {
        private const string Main = "UI Root/GUI_MainUI/";
        private const string FuWen = "UI Root/GUI_ZHUANZHI_FUWEN/";

        [Fact]
        public void TheTransferScreenShowsTheNextTransferAndTransfersTheRoleAtItsLevel()
        {
            using (GameSession s = new GameSession())
            {
                // level 50: the first transfer's level; the hint of the transfer shows
                RoleState role = WelfareJobTests.Warrior(s, "Changer", r => r.Data.Level = 50);
                Assert.True(s.RunUntil(() => s.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_5").activeSelf));
                s.Click(Main + "ZhuanZhiBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhuanZhiFuWen));
                Assert.Equal(string.Empty, s.Text(FuWen + "ZhuanZhiName_Lbl"));
                Assert.Equal("一转", s.Text(FuWen + "NextName_Lbl"));
                Assert.Equal("50", s.Text(FuWen + "NeedLevel_Lbl"));

                s.Click(FuWen + "ZhuanZhiBtn");
                Assert.True(s.RunUntil(() => s.Text(FuWen + "ZhuanZhiName_Lbl") == "一转"));
                Assert.Equal(1, role.Data.ZhuanZhiLv);
                Assert.Equal(1, Global.Data.roleData.ZhuanZhiLv);
                Assert.Contains("操作成功", s.Hints());
                Assert.Equal("二转", s.Text(FuWen + "NextName_Lbl"));
                Assert.Equal("100", s.Text(FuWen + "NeedLevel_Lbl"));
                Assert.False(s.Find(FuWen + "ZhuanZhiBtn").GetComponent<TMButton>().isEnabled);
                Assert.Null(GameObject.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_5"));

                // the second transfer below its level: refused by the server
                ZhuanZhiDataManager.SubmitZhuanZhi();
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败-2")));
                Assert.Equal(1, role.Data.ZhuanZhiLv);
            }
        }
    }
}
