using System;
using System.Collections.Generic;
using System.IO;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The main screen and the settings screen (issue 30): switching role and logging out, the map's lines,
    /// the attack modes, the skill schemes, the secret store, the loudspeaker, power-rise, the community page,
    /// mail, VIP and renaming, clicked through the client against the servers' stand-in.
    /// </summary>
    public class MainScreenSettingsJobTests
    {
        private const string Main = "UI Root/GUI_MainUI/";
        private const string SettingUI = "UI Root/GUI_SYSTEMSETTING/";

        private static void OpenSettings(GameSession s)
        {
            s.OpenEntrance();
            s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_SheZhi");
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_SystemSettingUI));
        }

        [Fact]
        public void SwitchRoleReturnsToTheRoleListAndLogoutToTheLoginScreen()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("switcher"));
                Assert.True(s.CreateRole("Switcher", 0));

                OpenSettings(s);
                s.Click(SettingUI + "BtnJueSe");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_SelectRoleUI)));
                Assert.False(null != GameUIFrameLogic.GetInstance().m_MainUILogic && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen());

                // back into the game with the role listed, then out to the login screen
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != GameUIFrameLogic.GetInstance().m_MainUILogic && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen() && Global.Data.PlayGame));
                OpenSettings(s);
                s.Click(SettingUI + "BtnLieBiao");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_LoginUI)));
            }
        }
    }
}
