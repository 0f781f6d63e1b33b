/*
 * Checks details of three screens: the tabs of the titles screen and the property rows of the role
 * screen. Each test builds a warrior through WelfareJobTests.Warrior, whose optional lambda edits
 * the server-side role before it enters. It then opens a screen through entrance helpers borrowed
 * from other test classes and reads labels by their scene paths. The path constants below are
 * prefixes that those reads build on.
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
    /// Loose ends of several screens: the titles' 转职 and 圣徽 tabs; the role screen's property rows without their templates.
    /// </summary>
    public class LooseEndsJobTests
    {
        /// <summary>
        /// Prefix of the tab column shared by several screens; each tab item below it is named
        /// BtnItem followed by the int value of the window type it opens.
        /// </summary>
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/";
        private const string Shield = "UI Root/GUI_SHENGWANG/";
        private const string Role = "UI Root/GUI_NEWROLEUI/RightAnchor/";

        [Fact]
        public void TheTitlesTransferTabOpensTheTransferScreen()
        {
            using (GameSession s = new GameSession())
            {
                // The role is set to level 150 on the server before entry, and the transfer
                // screen's required-level label below then reads 150.
                WelfareJobTests.Warrior(s, "Tabbed", r => r.Data.Level = 150);
                CharacterJobTests.ClickEntrance(s, "CenterBtn_ChengHao", E_UIWindows_Type.E_UIWindows_ChengHao);
                string tab = Tabs + "BtnItem" + (int)E_UIWindows_Type.E_UIWindows_MenPai;
                Assert.Equal("转职", s.Text(tab + "/BtnLabel"));
                s.Click(tab);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhuanZhiFuWen)));
                // Opening the transfer screen from the tab also closes the titles screen.
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_ChengHao));
                Assert.Equal("一转", s.Text("UI Root/GUI_ZHUANZHI_FUWEN/NextName_Lbl"));
                Assert.Equal("150", s.Text("UI Root/GUI_ZHUANZHI_FUWEN/NeedLevel_Lbl"));
            }
        }

        [Fact]
        public void TheTitlesShieldTabShowsTheShieldsStepAndTheNextStarsReputation()
        {
            using (GameSession s = new GameSession())
            {
                // a shield at step 1, star 2: the next star asks 300 (ShengWang.xml)
                WelfareJobTests.Warrior(s, "Shielded", r => r.Data.MyShieldData = new ShieldData() { IsOpen = true, Level = 1, Star = 2 });
                // OpenTab opens the titles screen through its entrance and then the shield tab,
                // landing on the ShengWang window.
                ComposeJobTests.OpenTab(s, "CenterBtn_ChengHao", E_UIWindows_Type.E_UIWindows_ChengHao, E_UIWindows_Type.E_UIWindows_SHENGHUI, E_UIWindows_Type.E_UIWindows_ShengWang);
                Assert.Equal("1", s.Text(Shield + "Level_Lbl"));
                Assert.Equal("300", s.Text(Shield + "NeedShengWang_Lbl"));
                // Each property line ends with a newline, so even a single line carries a trailing
                // newline.
                Assert.Equal("生命上限 300\n", s.Text(Shield + "Props_Lbl"));
            }
        }

        [Fact]
        public void TheRoleScreensPropertyRowsShowWithoutTheirTemplates()
        {
            using (GameSession s = new GameSession())
            {
                WelfareJobTests.Warrior(s, "Propped");
                CharacterJobTests.ClickEntrance(s, "CenterBtn_JueSe", E_UIWindows_Type.E_UIWindows_RoleUI);
                // The rows are built after the screen opens, so the test waits. Rows are named by
                // numeric keys, such as 120 for the first basic row.
                Assert.True(s.RunUntil(() => "力量" == s.Text(Role + "ShuXingPanel/Up/120/ShuXingStatic")));
                // Once the rows exist, nothing may remain under the panel with the template's
                // name.
                Assert.Null(GameObject.Find(Role + "ShuXingPanel/basicPropertyItem"));
                s.Click(Role + "ShuXingPanel/DetailBtn");
                Assert.True(s.RunUntil(() => "生命上限" == s.Text(Role + "ShuXingPanel/Items/13/ShuXingStatic")));
                Assert.Null(GameObject.Find(Role + "ShuXingPanel/DetailedPropertyItem"));
                // The JiaDianBtn button shows the AddPointPanel, whose grid rows are keyed the
                // same way as the detailed rows (13).
                s.Click(Role + "JiaDianBtn");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Role + "AddPointPanel/PropertyGrid/13")));
                Assert.Null(GameObject.Find(Role + "AddPointPanel/AddPointItem"));
            }
        }
    }
}
