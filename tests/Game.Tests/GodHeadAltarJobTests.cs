using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The god head's altar (祭坛, its tab STR_JITAN295): the role's spirit, its 炼灵 records (15161), and 炼灵 by
    /// experience (15156), refused when the role has too little.
    /// </summary>
    public class GodHeadAltarJobTests
    {
        private const string Altar = "UI Root/GUI_GODHEADLIANLING/";

        [Fact]
        public void TheAltarTurnsExperienceIntoSpiritAndRecordsItRefusedWithTooLittle()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = GrowthStatesJobTests.NewRole(s, "Altar");
                GrowthStatesJobTests.SetLevel(s, "设置等级", 50);
                ComposeJobTests.OpenTab(s, "CenterBtn_GodHead", E_UIWindows_Type.E_UIWindows_GodHeadUI, E_UIWindows_Type.E_UIWindows_GodHeadLianLing, E_UIWindows_Type.E_UIWindows_GodHeadLianLing);
                Assert.Equal("0", s.Text(Altar + "LingLi_Lbl"));

                // no experience at the new level: refused
                s.Click(Altar + "ExpLianLingBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_CAOZUOSHIBAI") + "-1")));
                Assert.Equal(0, role.Data.LingLi);

                // the test panel's 添加经验; a tenth of level 50's 6161700 makes 10 spirit
                s.Click(Altar + "CloseBtn");
                TestPanelJobTests.OpenPageTwo(s);
                s.Type("UI Root/GUI_F1TESTCODE/Panel2/list2_1/添加经验/Input", "1000000");
                s.Click("UI Root/GUI_F1TESTCODE/Panel2/list2_1/添加经验/btn");
                Assert.True(s.RunUntil(() => 1000000 == Global.Data.roleData.Experience));
                ComposeJobTests.OpenTab(s, "CenterBtn_GodHead", E_UIWindows_Type.E_UIWindows_GodHeadUI, E_UIWindows_Type.E_UIWindows_GodHeadLianLing, E_UIWindows_Type.E_UIWindows_GodHeadLianLing);
                s.Click(Altar + "ExpLianLingBtn");
                Assert.True(s.RunUntil(() => s.Text(Altar + "LingLi_Lbl") == "10"));
                Assert.True(s.RunUntil(() => s.Text(Altar + "RecordGrid/0/Record_Lbl") == "经验616170炼成灵力10"));
                Assert.Equal(383830, role.Data.Experience);
            }
        }
    }
}
