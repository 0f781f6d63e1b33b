using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;

namespace Game.Tests
{
    /// <summary>
    /// Social jobs between the session's player and a second player against the servers' stand-in: the team
    /// kept after its dungeon, joining a guild by its leader's consent, the marriage proposals' list, a voice
    /// message in the chat.
    /// </summary>
    public class SocialTwoPlayersJobTests
    {
        private const string ReadyUI = "UI Root/GUI_TEAMREADY/";
        private const string TaskBoxTeamBtn = "MainGame/NewStage/GUI_MAINLEFTBOX/TeamBtn";

        /// <summary>The map of 经验副本 (FuBen.xml)</summary>
        private const int ExpDungeonMap = 3;

        [Fact]
        public void TheTeamIsShownAfterItsDungeonEntersAgainAndSeesAMemberLeave()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("r1"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "r2", "Bobo"))
                {
                    SocialJobTests.CreateTeam(s, SocialJobTests.ExpDungeon);
                    bob.Game.SpriteCopyTeam(TeamCmds.Apply, Global.Data.CurrentCopyTeamData.TeamID);
                    Assert.True(s.RunUntil(() => s.Text(SocialJobTests.TeamShowUI + "1/nameLb") == "Bobo"));

                    for (int run = 0; run < 2; run++)
                    {
                        // the leader starts, the other one agrees: both in the dungeon, ended, back in the city
                        s.Click("UI Root/GUI_TEAMSHOW/StartFightBtn");
                        Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewReady)));
                        Assert.Equal("Bobo", s.Text(ReadyUI + "GridObj/Member1/nameLb"));
                        if (run == 1)
                        {
                            // the second time he first refuses: marked, no one moves; the leader starts again
                            bob.Game.SendData(bob.RoleID + ":0", 1572);
                            Assert.True(s.RunUntil(() => s.Find(ReadyUI + "GridObj/Member1/refuseGo").activeSelf));
                            Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewReady), 200));
                            Assert.Equal(1, Global.Data.roleData.MapCode);
                            s.Click("UI Root/GUI_TEAMSHOW/StartFightBtn");
                            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewReady)));
                        }
                        bob.Game.SendData(bob.RoleID + ":1", 1572);
                        Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == ExpDungeonMap), "run " + run);
                        Assert.Equal(ExpDungeonMap, s.Servers.World.GetRole(bob.RoleID).Data.MapCode);
                        Assert.Equal("ended", s.Servers.World.Command("end Alice win"));
                        Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                        s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
                        bob.Game.SpriteRunNPCScript(1000000, 10);
                        Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && s.Servers.World.GetRole(bob.RoleID).Data.MapCode == 1));

                        // the team is there for both
                        // (the task box's team tab, then the team screen from it)
                        s.Click(TaskBoxTeamBtn);
                        s.Click(TaskBoxTeamBtn);
                        Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewShow)), "run " + run);
                        Assert.True(s.RunUntil(() => s.Text(SocialJobTests.TeamShowUI + "1/nameLb") == "Bobo"));
                        Assert.Equal(aliceID, Peer.Proto<CopyTeamData>(bob.WaitFor(s, 1570)).LeaderRoleID);
                    }

                    // the other one leaves: the leader sees it
                    bob.Game.SpriteCopyTeam(TeamCmds.Quit, Global.Data.CurrentCopyTeamData.TeamID);
                    Assert.True(s.RunUntil(() => null != GameObject.Find(SocialJobTests.TeamShowUI + "1/NullObj")));
                    Assert.Single(Global.Data.CurrentCopyTeamData.TeamRoles);
                }
            }
        }
    }
}
