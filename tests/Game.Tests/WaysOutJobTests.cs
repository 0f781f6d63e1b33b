using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Screens left as a player leaves them, and their templates hidden: the mall (full screen) by the public top
    /// bar's close, its refresh only on a shop with a refresh cost; the team finder with its target rows and no row
    /// template; the activity list by the top bar's close, also after its cards' screens; the tower 圣天塔 by the top
    /// bar's close, and left on entering its map.
    /// </summary>
    public class WaysOutJobTests
    {
        private const string Store = "UI Root/GUI_GameStore/";
        private const string Finder = "UI Root/GUI_TEAMCREATE/";
        private const string TopClose = "UI Root/GUI_PUBLICTOP/CloseBtn";

        [Fact]
        public void TheMallTheFinderAndTheTowerAreLeftByTheirCloseAndShowNoTemplates()
        {
            using (GameSession s = new GameSession())
            {
                GrowthStatesJobTests.NewRole(s, "Leaver");

                // the mall: the gold shop (no refresh cost) without its refresh, the diamond shop (9) with it
                s.Click(GameSession.FunctionButtons + "RightBot_BtnShangCheng");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "Table/101_1")));
                Assert.Null(GameObject.Find(Store + "StoreItem"));
                Assert.Null(GameObject.Find(Store + "ButtonObj"));
                Assert.Null(GameObject.Find(Store + "FenYeButton"));
                Assert.Null(GameObject.Find(Store + "RefreshObj"));
                // the top bar's currencies: gold, diamonds and bound diamonds (the bound diamond shop's)
                Assert.NotNull(GameObject.Find("UI Root/GUI_PUBLICTOP/HuoBiTable/HuoBiItem" + (int)CostType.BYuanBao));
                s.Click(Store + "BottomGrid/9");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Store + "RefreshObj/RefreshBtn")));
                s.Click(TopClose);
                Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindow_BaseStore)));
                Assert.Null(GameObject.Find(TopClose));

                // the team finder: its six targets' rows, no template
                s.OpenEntrance();
                s.Click(SocialJobTests.Entrance + "CenterBtn_DuiWu");
                Assert.Equal(6, SocialJobTests.Rows(s, Finder + "TargetPart/ScrollView/TargetTable").Count);
                Assert.Null(GameObject.Find(Finder + "FubenItem"));
                Assert.Null(GameObject.Find(Finder + "TeamItem"));
                s.Click(Finder + "BtnClose");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewTargetList));

                // the activity list: left by the top bar's close and opened again; 天使神殿 and 缤纷活动 from their
                // cards close back onto it, with its bar
                s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                s.Click(TopClose);
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic));
                s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                s.Click("UI Root/GUI_ACTIVITYBASEUI/RightGrid/ActivityTab5001/ActivityContentBg");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_AngelPalaceUI)));
                s.Click(TopClose);
                s.Click("UI Root/GUI_ACTIVITYBASEUI/LeftTopGrid/ActivityTab5401/ActivityContentBg");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Gift)));
                s.Click(TopClose);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic));
                s.Click(TopClose);
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic));
                Assert.Null(GameObject.Find(TopClose));

                // 圣天塔 from its card in the activity list
                s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                s.Click("UI Root/GUI_ACTIVITYBASEUI/LeftTopGrid/ActivityTab3101/ActivityContentBg");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ShengTianTa)));
                s.Click(TopClose);
                Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_ShengTianTa)));

                // its challenge: on the tower's map the screen has left with its top bar
                s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                s.Click("UI Root/GUI_ACTIVITYBASEUI/LeftTopGrid/ActivityTab3101/ActivityContentBg");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ShengTianTa)));
                s.Click("UI Root/GUI_ShengTianTa/ActivityPanel/BtnTeamList");
                Assert.True(s.RunUntil(() => 2011 == Global.Data.roleData.MapCode && !s.IsOpen(E_UIWindows_Type.E_UIWindows_ShengTianTa)));
            }
        }
    }
}
