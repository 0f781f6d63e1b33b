using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Network.Protocol;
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
        private const string GuildCreateUI = "UI Root/GUI_FightTeamCreate/";

        [Fact]
        public void APlayerAppliesToTheGuildIsTakenByItsLeaderLeavesAndTheLeaderDismissesIt()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("h1"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                s.Servers.World.GetRole(aliceID).Data.Level = Global.JoinBangHuiNeedLevel;
                SocialJobTests.Reenter(s, "h1", aliceID);
                using (Peer bob = Peer.Enter(s, "h2", "Bobo"))
                {
                    // he founds Knights and has applications checked
                    GameServer.RoleState b = s.Servers.World.GetRole(bob.RoleID);
                    b.Data.Level = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedLevel", 0);
                    b.Data.Gold = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedTongQian", 0);
                    bob.Game.SpriteCreateBangHui("Knights", string.Empty);
                    int bhid = int.Parse(bob.WaitFor(s, 296).fields[1]);
                    bob.Game.SpriteUpdateBHVerify(bhid, 1);
                    bob.Game.SpriteGetBangHuiListData(0, 0, 10);
                    MUSocketConnectEventArgs first = bob.WaitFor(s, 295);
                    Assert.Equal("Knights", Peer.Proto<BangHuiListData>(first).BangHuiItemDataList[0].BHName);

                    // her guild list: the row, selected; she applies: he gets her application, her row is marked
                    s.OpenEntrance();
                    s.Click(SocialJobTests.Entrance + "CenterBtn_ZhanMeng");
                    Assert.True(s.RunUntil(() => s.Text(GuildCreateUI + "ScrollView/Grid/0/Lbl_TeamName") == "Knights"));
                    s.Click(GuildCreateUI + "ScrollView/Grid/0");
                    s.Click(GuildCreateUI + "Btn_Apply");
                    MUSocketConnectEventArgs applied = bob.WaitFor(s, 30021);
                    Assert.Equal("Alice", Peer.Proto<List<BangHuiApplyerData>>(applied)[0].Rolename);
                    Assert.True(s.RunUntil(() => s.Find(GuildCreateUI + "ScrollView/Grid/0/Applyed").activeSelf));

                    // again: refused by her client; he refuses, her one-key application comes anew
                    s.Click(GuildCreateUI + "Btn_Apply");
                    Assert.Contains(TMLocalization.Get("STR_YISHENQINGJIARU5771"), s.Hints());
                    bob.Game.SpriteRefuseApplyToBHMember(bhid, aliceID);
                    MUSocketConnectEventArgs refused = bob.WaitFor(s, 30021, e => e != applied && 0 == e.bytesData.Length);
                    s.Click(GuildCreateUI + "Btn_OneKey");
                    applied = bob.WaitFor(s, 30021, e => e != applied && e != refused);
                    Assert.Equal(aliceID, Peer.Proto<List<BangHuiApplyerData>>(applied)[0].RoleId);
                    Assert.Equal(0, Global.Data.roleData.Faction);

                    // he takes her: she is in, her guild's members are both
                    bob.Game.AddBHMember(bhid, aliceID, "Alice");
                    string roles = "UI Root/FightTeamRolesUI/ScrollView/RolesGrid";
                    Assert.True(s.RunUntil(() => Global.Data.roleData.Faction == bhid && s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamManager)
                        && SocialJobTests.Rows(s, roles).Count == 2));

                    // she leaves (the members' screen's quit, confirmed); he, the last one, dismisses it: no guild is listed
                    s.Click("UI Root/FightTeamRolesUI/Btn_Quit");
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.Faction == 0));
                    bob.Game.SpriteQuitFromBangHui(bhid);
                    Assert.Equal("0", bob.WaitFor(s, 305).fields[0]);
                    bob.Game.SpriteGetBangHuiListData(0, 0, 10);
                    Assert.Null(Peer.Proto<BangHuiListData>(bob.WaitFor(s, 295, e => e != first)).BangHuiItemDataList);
                }
            }
        }
    }
}
