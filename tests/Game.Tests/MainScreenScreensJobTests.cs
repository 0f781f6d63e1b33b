using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Screens of the main screen's buttons beside the rewards: the transfer (ZhuanZhiBtn → ZhuanZhi_FuWenUILogic,
    /// Config/ZhuanZhi.xml): the role's transfer, the next one and its level, the transfer done by the server;
    /// the new year's activities (BotBtnXinChun → XinChunActivityLogic): a tab for each of the server's
    /// new-year activities (its activity list, group 2), each opening its page.
    /// </summary>
    public class MainScreenScreensJobTests
    {
        private const string Main = "UI Root/GUI_MainUI/";
        private const string FuWen = "UI Root/GUI_ZHUANZHI_FUWEN/";
        private const string XinChun = "UI Root/GUI_XINCHUNACTIVITY/";

        [Fact]
        public void TheTransferScreenShowsTheNextTransferAndTransfersTheRoleAtItsLevel()
        {
            using (GameSession s = new GameSession())
            {
                // level 150: the first transfer's level; the hint of the transfer shows
                RoleState role = WelfareJobTests.Warrior(s, "Changer", r => r.Data.Level = 150);
                Assert.True(s.RunUntil(() => s.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_5").activeSelf));
                s.Click(Main + "ZhuanZhiBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhuanZhiFuWen));
                Assert.Equal(string.Empty, s.Text(FuWen + "ZhuanZhiName_Lbl"));
                Assert.Equal("一转", s.Text(FuWen + "NextName_Lbl"));
                Assert.Equal("150", s.Text(FuWen + "NeedLevel_Lbl"));

                s.Click(FuWen + "ZhuanZhiBtn");
                Assert.True(s.RunUntil(() => s.Text(FuWen + "ZhuanZhiName_Lbl") == "一转"));
                Assert.Equal(1, role.Data.ZhuanZhiLv);
                Assert.Equal(1, Global.Data.roleData.ZhuanZhiLv);
                Assert.Contains("操作成功", s.Hints());
                Assert.Equal("二转", s.Text(FuWen + "NextName_Lbl"));
                Assert.Equal("200", s.Text(FuWen + "NeedLevel_Lbl"));
                Assert.False(s.Find(FuWen + "ZhuanZhiBtn").GetComponent<TMButton>().isEnabled);
                Assert.Null(GameObject.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_5"));

                // the second transfer below its level: refused by the server
                ZhuanZhiDataManager.SubmitZhuanZhi();
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败-2")));
                Assert.Equal(1, role.Data.ZhuanZhiLv);
            }
        }

        [Fact]
        public void TheNewYearButtonListsTheServersNewYearActivitiesAndOpensTheirPages()
        {
            using (GameSession s = new GameSession())
            {
                // 600 diamonds spent: the spending page shows the tiers it reaches
                WelfareJobTests.Warrior(s, "Festive", r => r.ConsumedZuanShi = 600);
                s.Click(Main + "BotBtnXinChun");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_XinChunMainUI));
                int page = (int)E_UIWindows_Type.E_UIWindow_XinChunXiaoFei;
                Assert.Equal(1, s.Find(XinChun + "BtnGrid").transform.childCount);
                Assert.Equal("新春消费返利", s.Text(XinChun + "BtnGrid/BtnItem" + page + "/BtnLabel"));
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_XinChunXiaoFei));
                Assert.True(s.RunUntil(() => s.Text("UI Root/GUI_XinChunXiaoFei/Award/3/ChongZhiNumLable") == "600/2000"));
                Assert.True(s.Find("UI Root/GUI_XinChunXiaoFei/Award/1/1").GetComponent<TMButton>().isEnabled);
            }
        }
    }
}
