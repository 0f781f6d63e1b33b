using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;

namespace Game.Tests
{
    /// <summary>
    /// Team matching against the servers' stand-in: the team finder's 自动匹配 (1551) for a role without a team
    /// and a leader's matching for his team (1573, as the team screen's AutoMatchBtn sends it).
    /// </summary>
    public class TeamMatchJobTests
    {
        private const string FinderUI = "UI Root/GUI_TEAMCREATE/";

        /// <summary>血色城堡 in TeamTargetList.xml: the finder's third row</summary>
        private const int BloodCastle = 4;

        private static void OpenFinderOn(GameSession s, int row)
        {
            s.OpenEntrance();
            s.Click(SocialJobTests.Entrance + "CenterBtn_DuiWu");
            s.Click(FinderUI + "TargetPart/ScrollView/TargetTable/FubenItem[" + row + "]");
        }

        /// <summary>She seeks a team for 血色城堡 from the finder: it shows her searching.</summary>
        private static void SeeksBloodCastle(GameSession s)
        {
            OpenFinderOn(s, 3);
            s.Click(FinderUI + "BtnAutoMatch");
            Assert.True(s.RunUntil(() => Active(s, FinderUI + "BtnCancelMatch")));
        }

        /// <summary>The peer makes a team for 血色城堡 and seeks members for it; its ID.</summary>
        private static long LeadsMatchingTeam(GameSession s, Peer leader)
        {
            leader.Game.SpriteCopyTeam(TeamCmds.Create, BloodCastle, -1, -1);
            long teamID = Peer.Proto<CopyTeamData>(leader.WaitFor(s, 1570)).TeamID;
            leader.Game.SendData(leader.RoleID + ":" + BloodCastle + ":1", 1573);
            Assert.Equal("0:4:1", string.Join(":", leader.WaitFor(s, 1573).fields));
            return teamID;
        }

        /// <summary>Whether the object at path is on the screen (the host's "show" lists it).</summary>
        private static bool Active(GameSession s, string path)
        {
            return null != HostSettings.Find(path);
        }

        [Fact]
        public void TheSeekerIsMatchedIntoTheMatchingTeamOfItsTargetAfterACancelAndRefusedOnceInATeam()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("m1"));
                Assert.True(s.CreateRole("Alice", 0));
                using (Peer bob = Peer.Enter(s, "m2", "Bobo"))
                {
                    // she seeks a team for 血色城堡: the finder shows it searching; a second click cancels
                    SeeksBloodCastle(s);
                    Assert.False(Active(s, FinderUI + "BtnAutoMatch"));
                    Assert.True(Active(s, FinderUI + "TargetPart/ScrollView/TargetTable/FubenItem[3]/searchingFlagGo"));
                    s.Click(FinderUI + "BtnCancelMatch");
                    Assert.True(s.RunUntil(() => Active(s, FinderUI + "BtnAutoMatch")));
                    Assert.Equal(TeamUIManager.NewTeamAutoMatchState.NotMatch, TeamUIManager.MatchState);

                    // his team for 血色城堡 seeks members; her next click puts her in it
                    long teamID = LeadsMatchingTeam(s, bob);
                    s.Click(FinderUI + "BtnAutoMatch");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewShow)));
                    Assert.True(s.RunUntil(() => Active(s, SocialJobTests.TeamShowUI + "2/NullObj/searchingLb")));
                    Assert.Equal("Bobo", s.Text(SocialJobTests.TeamShowUI + "0/nameLb"));
                    Assert.Equal("Alice", s.Text(SocialJobTests.TeamShowUI + "1/nameLb"));
                    Assert.Equal(teamID, Global.Data.CurrentCopyTeamData.TeamID);
                    Assert.Equal(TeamUIManager.NewTeamAutoMatchState.Matching, TeamUIManager.MatchState);

                    // he stops: her screen stops searching
                    bob.Game.SendData(bob.RoleID + ":" + BloodCastle + ":0", 1573);
                    Assert.True(s.RunUntil(() => !Active(s, SocialJobTests.TeamShowUI + "2/NullObj/searchingLb")));

                    // in a team she is refused
                    OpenFinderOn(s, 3);
                    s.Click(FinderUI + "BtnAutoMatch");
                    Assert.True(s.RunUntil(() => s.Hints().Contains("STR_YIYOUFANGJIAN5471")));
                    Assert.Equal(TeamUIManager.NewTeamAutoMatchState.NotMatch, TeamUIManager.MatchState);
                }
            }
        }

        [Fact]
        public void ASeekerWhoMadeHerOwnTeamSeeksNoMore()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("m1"));
                Assert.True(s.CreateRole("Alice", 0));
                using (Peer bob = Peer.Enter(s, "m2", "Bobo"))
                {
                    // she seeks a team for 血色城堡, then makes her own for 恶魔广场: it is not searching
                    SeeksBloodCastle(s);
                    s.Click(FinderUI + "TargetPart/ScrollView/TargetTable/FubenItem[4]");
                    s.Click(FinderUI + "BtnCreate");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewShow)
                        && TeamUIManager.NewTeamAutoMatchState.NotMatch == TeamUIManager.MatchState));
                    Assert.False(Active(s, SocialJobTests.TeamShowUI + "1/NullObj/searchingLb"));

                    // she leaves it; his team for 血色城堡 seeks members, and does not take her
                    s.Click("UI Root/GUI_TEAMSHOW/LeaveTeamBtn");
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    Assert.True(s.RunUntil(() => !TeamUIManager.HasTeam));
                    LeadsMatchingTeam(s, bob);
                    Assert.Equal(0, s.Servers.World.GetRole(Global.Data.roleData.RoleID).Data.TeamID);
                }
            }
        }
    }
}
