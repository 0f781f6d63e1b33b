using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The test panel (TestCodeUILogic): F1, pressed as the host's "key F1" does, opens it; its rows run
    /// their commands (the power change opens the power-rise banner, the guild row the share panel).
    /// </summary>
    public class TestPanelJobTests
    {
        private const string Panel = "UI Root/GUI_F1TESTCODE/";

        private static void PressF1(GameSession s)
        {
            Input.PressKey(KeyCode.F1);
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_F1_TestCode)), "test panel not open");
        }

        [Fact]
        public void F1OpensTheTestPanelWhoseRowsOpenThePowerBannerAndTheSharePanel()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("tester"));
                Assert.True(s.CreateRole("Tester", 0));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_F1_TestCode));

                PressF1(s);
                Assert.Null(GameObject.Find(Panel + "Panel2"));
                s.Click(Panel + "Panel1/list1_1/战斗力变化/btn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_F1_TestCode));

                PressF1(s);
                s.Click(Panel + "btn2");
                Assert.True(s.Find(Panel + "Panel2").activeSelf);
                s.Click(Panel + "Panel2/list2_3/战盟0/btn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_SharePanel));
            }
        }
    }
}
