using System;
using System.IO;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The main screen's skill schemes (战魂方案): the bottom-right switch shows the scheme buttons,
    /// clicked through the client's main screen against the servers' stand-in.
    /// </summary>
    public class MainScreenJobTests
    {
        private const string Main = "UI Root/GUI_MainUI/";

        /// <summary>Whether a part of the main screen is shown (hidden ones are not found by path).</summary>
        private static bool Shown(string part)
        {
            return GameUIFrameLogic.GetInstance().m_MainUILogic.GetGameObject(part).activeSelf;
        }

        [Fact]
        public void SwitchShowsTheSkillSchemesAndALockedOneHints()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("schemer"));
                Assert.True(s.CreateRole("Schemer", 0));
                RoleState role = s.Servers.World.FindRoleByName("Schemer");

                // the new role's only scheme is 1: it comes first, the other three are locked
                s.Click(Main + "RightBot_BtnSwitch");
                Assert.False(Shown("RBotBtnsPart"));
                Assert.True(Shown("RBotSchemeBtnsPart"));
                Assert.Equal("技能组1", s.Text(Main + "RightBot_BtnScheme1"));
                Assert.Equal("未解锁2", s.Text(Main + "RightBot_BtnScheme2"));
                Assert.Equal("未解锁3", s.Text(Main + "RightBot_BtnScheme3"));
                Assert.Equal("未解锁4", s.Text(Main + "RightBot_BtnScheme4"));

                StringWriter log = new StringWriter();
                TextWriter console = Console.Out;
                Console.SetOut(log);
                try
                {
                    s.Click(Main + "RightBot_BtnScheme3");
                }
                finally
                {
                    Console.SetOut(console);
                }
                // the hint in the middle of the screen (Super.HintMainText logs each one)
                Assert.Contains("HintMainText: 战魂页3未解锁", log.ToString());
                Assert.Equal(1, Global.Data.roleData.ZhanHunSchemeID);
                Assert.Equal(1, role.Data.ZhanHunSchemeID);

                s.Click(Main + "RightBot_BtnSwitch");
                Assert.True(Shown("RBotBtnsPart"));
                Assert.False(Shown("RBotSchemeBtnsPart"));
            }
        }
    }
}
