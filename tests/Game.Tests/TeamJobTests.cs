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
    /// The team's screens between the session's player and a second player against the servers' stand-in:
    /// the other leader's invite tip (YaoQingLogic) and joining by it, the entry check before the team's dungeon
    /// (the ready screen) and the leader's change of the team's target (the modify screen); the team after its dungeon, shown from the task box's team tab.
    /// </summary>
    public class TeamJobTests
    {
        private const string ReadyUI = "UI Root/GUI_TEAMREADY/";
        private const string TipUI = "UI Root/GUI_MainUI/RBotYaoPart/YaoQingTipTmp/";

        /// <summary>The map of 经验副本 (FuBen.xml)</summary>
        private const int ExpDungeonMap = 3;

        [Fact]
        public void TheOtherLeadersInviteTipTakesThePlayerIntoTheTeamThatThenEntersItsDungeon()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("y1"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "y2", "Bobo"))
                {
                    // the other one creates a team for 经验副本 and invites her (as his team screen does)
                    bob.Game.SpriteCopyTeam(TeamCmds.Create, 30, -1, -1);
                    long teamID = Peer.Proto<CopyTeamData>(bob.WaitFor(s, 1570)).TeamID;
                    bob.Game.SpriteTeam((int)TeamCmds.Invite, aliceID, 0, 0);

                    // the tip names him and the dungeon; agreeing takes her into his team
                    Assert.True(s.RunUntil(() => null != GameObject.Find(TipUI + "agreeBtn")));
                    Assert.Equal("Bobo", s.Text(TipUI + "titles/TitleCenter"));
                    Assert.Equal("[FFF1D4FF]经验副本[-]", s.Text(TipUI + "taskDescription"));
                    s.Click(TipUI + "agreeBtn");
                    Assert.True(s.RunUntil(() => TeamUIManager.HasTeam && s.Servers.World.GetRole(aliceID).Data.TeamID == teamID));
                    Assert.Equal(bob.RoleID, Global.Data.CurrentCopyTeamData.LeaderRoleID);

                    // the leader starts: she is asked, agrees, and both are in the dungeon
                    bob.Game.SendData(bob.RoleID + ":1", 1572);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewReady)));
                    Assert.Equal("Bobo", s.Text(ReadyUI + "GridObj/Member0/nameLb"));
                    Assert.Equal("Alice", s.Text(ReadyUI + "GridObj/Member1/nameLb"));
                    s.Click(ReadyUI + "YesBtn");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == ExpDungeonMap));
                    Assert.Equal(ExpDungeonMap, s.Servers.World.GetRole(bob.RoleID).Data.MapCode);
                }
            }
        }

        [Fact]
        public void StartingAloneAsksFirstAMembersRefusalStopsTheEntryAndTheLeaderChangesTheTarget()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("y3"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "y4", "Bobo"))
                {
                    SocialJobTests.CreateTeam(s, SocialJobTests.ExpDungeon);

                    // starting alone asks first; cancelled, nothing starts
                    s.Click("UI Root/GUI_TEAMSHOW/StartFightBtn");
                    Assert.Equal(TMLocalization.Get("STR_DUIWUNEIZHIYOUYI6821"), s.Text("UI Root/GUI_CommonMessageTMNew/Content"));
                    s.Click("UI Root/GUI_CommonMessageTMNew/Cancel");
                    s.RunUntil(() => false, 20);
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewReady));

                    bob.Game.SpriteCopyTeam(TeamCmds.Apply, Global.Data.CurrentCopyTeamData.TeamID);
                    Assert.True(s.RunUntil(() => s.Text(SocialJobTests.TeamShowUI + "1/nameLb") == "Bobo"));

                    // the leader starts; the other one refuses: his place is marked, no one moves
                    s.Click("UI Root/GUI_TEAMSHOW/StartFightBtn");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewReady)));
                    Assert.False(s.Find(ReadyUI + "GridObj/Member1").transform.Find("refuseGo").gameObject.activeSelf);
                    bob.Game.SendData(bob.RoleID + ":0", 1572);
                    Assert.True(s.RunUntil(() => s.Find(ReadyUI + "GridObj/Member1/refuseGo").activeSelf));
                    Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewReady), 200));
                    Assert.Equal(1, Global.Data.roleData.MapCode);

                    // the leader changes the target to 血色城堡: the team and the other one have it
                    s.Click("UI Root/GUI_TEAMSHOW/EditBtn");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewModify));
                    List<Transform> targets = SocialJobTests.Rows(s, "UI Root/GUI_TEAMMODIFY/TargetPart/ScrollView/TargetTable");
                    Assert.Equal("血色城堡", targets[2].Find("nameLb").GetComponent<UILabel>().text);
                    UICamera.Notify(targets[2].gameObject, "OnClick", null);
                    s.Click("UI Root/GUI_TEAMMODIFY/BtnYes");
                    Assert.True(s.RunUntil(() => s.Text("UI Root/GUI_TEAMSHOW/TargetValLb") == "血色城堡"));
                    Assert.Equal("4", bob.WaitFor(s, 1574).fields[1]);
                    Assert.Equal(4, Global.Data.CurrentCopyTeamData.TeamTargetType);

                }
            }
        }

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
                        s.Click("MainGame/NewStage/GUI_MAINLEFTBOX/TeamBtn");
                        s.Click("MainGame/NewStage/GUI_MAINLEFTBOX/TeamBtn");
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
        [Fact]
        public void TheModifyScreensOpenTargetRowClosesOnAClickAndOpensOnTheNext()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("y5"));
                Assert.True(s.CreateRole("Alice", 0));
                SocialJobTests.CreateTeam(s, SocialJobTests.ExpDungeon);
                s.Click("UI Root/GUI_TEAMSHOW/EditBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewModify));

                // the team's target row stands open (its arrow down); a click closes it, the next opens it
                Transform row = SocialJobTests.Rows(s, "UI Root/GUI_TEAMMODIFY/TargetPart/ScrollView/TargetTable")
                    .Find(t => t.Find("nameLb").GetComponent<UILabel>().text == SocialJobTests.ExpDungeon);
                UISprite arrow = row.Find("openStateSpr").GetComponent<UISprite>();
                Assert.Equal(TeamTargetFubenItem.STATE_OPEN_STR, arrow.spriteName);
                UICamera.Notify(row.gameObject, "OnClick", null);
                Assert.Equal(TeamTargetFubenItem.STATE_CLOSE_STR, arrow.spriteName);
                UICamera.Notify(row.gameObject, "OnClick", null);
                Assert.Equal(TeamTargetFubenItem.STATE_OPEN_STR, arrow.spriteName);
            }
        }

        private const string GuildCreateUI = "UI Root/GUI_FightTeamCreate/";
    }
}
