using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Equipment screens that the first commit feeds (issue 37, second half): the grade-up popup after a transfer,
    /// the ornaments' recycling and the award tip of what it gives, the element heart's level-up from its tip, the
    /// forge's 追加, another role's equipment from his menu, selling to a buyer, the artifact.
    /// </summary>
    public class EquipScreensJobTests
    {
        private const string Main = "UI Root/GUI_MainUI/";

        [Fact]
        public void ATransferShowsTheGradeUpPopupWithTheLevelAndTheAttributesBeforeAndAfter()
        {
            using (GameSession s = new GameSession())
            {
                const string popup = "UI Root/GUI_GRADEUPSUCCESS/Grid/";
                WelfareJobTests.Warrior(s, "Grader", r => r.Data.Level = 150);
                s.Click(Main + "ZhuanZhiBtn");
                s.Click("UI Root/GUI_ZHUANZHI_FUWEN/ZhuanZhiBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess)));
                Assert.Equal("0", s.Text(popup + "1/Before_Lbl"));
                Assert.Equal("1", s.Text(popup + "1/After_Lbl"));
                // ZhuanZhi.xml: the first transfer gives 100 life
                Assert.Equal("生命上限", s.Text(popup + "2/Name_Lbl"));
                Assert.Equal("0", s.Text(popup + "2/Before_Lbl"));
                Assert.Equal("[7AE47A]100", s.Text(popup + "2/After_Lbl"));
            }
        }
    }
}
