using System;
using System.Collections.Generic;
using System.IO;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using GameServer;
using Msdk;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The main screen's entrance buttons for the mount, the arena, meditation, the pets, marriage, the
    /// notice board, sharing and feedback, clicked in turn by a role whose record the server changed while
    /// he was offline (as reaching a level and getting a mount would).
    /// </summary>
    public class EntranceScreensCTests
    {
        private const string Entrance = "UI Root/GUI_UIENTRANCENEW/";

        private static void ClickEntrance(GameSession s, string button)
        {
            s.OpenEntrance();
            s.Click(Entrance + button);
        }

        [Fact]
        public void EntranceButtonsOpenTheirScreensWithTheRolesOwnData()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("entrant"));
                Assert.True(s.CreateRole("Entrant", 0));
                RoleState role = s.Servers.World.FindRoleByName("Entrant");
                s.StopClient();
                role.Data.Level = 30;
                role.Data.mountsDataV2 = new MountsDataV2 { MountID = 1, Level = 3, IsUse = true };
                s.StartClient();
                Assert.True(s.Login("entrant"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
                TextWriter stderr = Console.Error;
                StringWriter errors = new StringWriter();
                Console.SetError(errors);
                try
                {
                    // the mount: its level from the role's mount data
                    ClickEntrance(s, "CenterBtn_ZuoQi");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NewMountMain)));
                    Assert.Equal("3", s.Text("UI Root/GUI_NEWMOUNT/MountLevel_Lbl"));

                    // the arena (open from level 30): the role's rank, asked of the server, who ranks him
                    ClickEntrance(s, "CenterBtn_JingJi");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_JingJiChang)));
                    Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_JINGJICHANG/MyRank")));
                    Assert.Equal("1", s.Text("UI Root/GUI_JINGJICHANG/MyRank"));
                    Assert.Equal(new List<int> { role.RoleID }, s.Servers.World.JingJiRanks);

                    // meditation: the role's training time, nothing to take yet
                    ClickEntrance(s, "CenterBtn_MingXiang");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_MinXiangUI)));
                    Assert.Equal(Global.GetTimeStrBySecEx(0), s.Text("UI Root/GUI_XIUXING/XiuXingTime_Lbl"));
                    Assert.False(s.Find("UI Root/GUI_XIUXING").transform.Find("LingQuBtn").gameObject.activeSelf);

                    // the pets and the notice board open; marriage only closes the entrance
                    ClickEntrance(s, "CenterBtn_JingLing");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JingLin_Main)));
                    ClickEntrance(s, "CenterBtn_GongGao");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_GongGao)));
                    ClickEntrance(s, "CenterBtn_HunYin");
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_UIEntrance));

                    // sharing shows with the MSDK notice id; feedback opens the settings, whose
                    // feedback button hands the forum's address to the platform
                    s.OpenEntrance();
                    Assert.NotNull(GameObject.Find(Entrance + "CenterBtn_FenXiang"));
                    s.Click(Entrance + "CenterBtn_FanKui");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_SystemSettingUI)));
                    s.Click("UI Root/GUI_SYSTEMSETTING/BtnFanKui");
                    KeyValuePair<string, object[]> call = WGPlatform.Instance.Calls[WGPlatform.Instance.Calls.Count - 1];
                    Assert.Equal("WGOpenUrl", call.Key);
                    Assert.StartsWith("https://bbs.publisher.example/forum.php", (string)call.Value[0]);
                }
                finally
                {
                    Console.SetError(stderr);
                }
                Assert.DoesNotContain("Exception:", errors.ToString());
            }
        }
    }
}
