/*
 * A second client, Bobo, joins through SocialJobTests.Peer and creates a team by calling the game
 * connection directly. The player then drives the finder by clicks and frames, and the test checks
 * both the list rows and the role state in the server's world. Helpers find UI by scene path. Rows
 * that share a name are clicked by sending OnClick straight to their transform. The second test
 * fills a team from peers so that the finder's listing goes out of date before the player applies.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;

namespace Game.Tests
{
    /// <summary>
    /// The team finder's team list: a second player's team for a target, found and joined from the
    /// session's finder (targets from Config/TeamTargetList.xml) against the servers' stand-in.
    /// </summary>
    public class TeamListJobTests
    {
        private const string FinderUI = "UI Root/GUI_TEAMCREATE";
        private const string TargetTable = FinderUI + "/TargetPart/ScrollView/TargetTable";
        private const string TeamGrid = FinderUI + "/TeamPart/ScrollView/TeamGrid";
        /// <summary>
        /// The member index is appended to this path, giving Member0, Member1 and so on in join
        /// order.
        /// </summary>
        private const string TeamShowUI = "UI Root/GUI_TEAMSHOW/GridObj/Member";

        /// <summary>血色城堡 in TeamTargetList.xml</summary>
        private const int BloodCastle = 4;

        /// <summary>
        /// The finder opened from the main screen: the entrance's 队伍 without a team.
        /// </summary>
        private static void OpenFinder(GameSession s)
        {
            s.OpenEntrance();
            s.Click(SocialJobTests.Entrance + "CenterBtn_DuiWu");
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewTargetList));
        }

        /// <summary>The finder's target rows, in the table's order: the shown names.</summary>
        private static List<string> TargetNames(GameSession s)
        {
            List<string> names = new List<string>();
            // Rows returns the rows in the table's order, which the list equality in the first
            // test depends on.
            foreach (Transform row in SocialJobTests.Rows(s, TargetTable))
            {
                names.Add(row.Find("nameLb").GetComponent<UILabel>().text);
            }
            return names;
        }

        /// <summary>The host's "click" on a row that has no path of its own (the rows share their name).</summary>
        private static void Click(Transform t)
        {
            // Ticks one frame after the event so the click's handlers, and any window they open,
            // have run before the caller looks.
            UICamera.Notify(t.gameObject, "OnClick", null);
            EngineLoop.Tick();
        }

        /// <summary>Whether the finder shows its "no team" hint.</summary>
        private static bool NoTeam(GameSession s)
        {
            return s.Find(FinderUI).transform.Find("NoTeamObj").gameObject.activeSelf;
        }

        private static string Text(Transform row, string name)
        {
            // Unity's Find returns null for a missing child, so a missing label name ends in a
            // NullReferenceException here.
            return row.Find(name).GetComponent<UILabel>().text;
        }

        [Fact]
        public void TeamOfTheTargetPickedInTheFinderIsListedAndJoined()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("l1"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "l2", "Bobo"))
                {
                    // the other one creates a team for 血色城堡, as the finder's create button does
                    bob.Game.SpriteCopyTeam(TeamCmds.Create, BloodCastle, -1, -1);
                    // Waits until Bobo's connection receives command 1570 and reads its payload as
                    // CopyTeamData. The team id it carries is compared with the joined team later.
                    long teamID = Peer.Proto<CopyTeamData>(bob.WaitFor(s, 1570)).TeamID;

                    OpenFinder(s);
                    // The second entry is built from the current map's name, so this list holds on
                    // whichever map the new role starts.
                    Assert.Equal(new List<string>() { "经验副本", "野外(" + Global.GetCurrentMapName() + ")", "血色城堡", "恶魔广场", "卡利玛神庙", "狼魂要塞" }, TargetNames(s));

                    // Index 2 is the third row, 血色城堡. Picking it sets the search target to
                    // BloodCastle, and the team rows load over frames.
                    Click(SocialJobTests.Rows(s, TargetTable)[2]);
                    Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, TeamGrid).Count == 1));
                    Assert.Equal(BloodCastle, TeamManager.CopyTeamSearchData.TargetType);
                    Assert.False(NoTeam(s));
                    Transform row = SocialJobTests.Rows(s, TeamGrid)[0];
                    Assert.Equal("Bobo", Text(row, "nameLb"));
                    // The count shows members over the client's member limit; Bobo alone gives 1
                    // over that limit.
                    Assert.Equal("1/" + TeamUIManager.TEAM_MAX_PLAYER, Text(row, "numLb"));

                    // The apply button sits inside a row that shares its name with the other rows,
                    // so it is reached through the row's transform rather than a scene path.
                    Click(row.Find("applyBtn"));
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewShow)));
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewTargetList));
                    Assert.Equal("Bobo", s.Find(TeamShowUI + "0/nameLb").GetComponent<UILabel>().text);
                    Assert.Equal("Alice", s.Find(TeamShowUI + "1/nameLb").GetComponent<UILabel>().text);
                    Assert.Equal(BloodCastle, TeamUIManager.CurTeamTarget);
                    // Bobo's connection can receive several team updates. The filter waits for the
                    // one that lists two members, the second of them Alice.
                    CopyTeamData bobsTeam = Peer.Proto<CopyTeamData>(bob.WaitFor(s, 1570, e => Peer.Proto<CopyTeamData>(e).TeamRoles.Count == 2));
                    Assert.Equal(teamID, bobsTeam.TeamID);
                    Assert.Equal("Alice", bobsTeam.TeamRoles[1].RoleName);
                    // Checked in the server's world as well as on the client, so the join is
                    // recorded there and not only shown.
                    Assert.Equal(teamID, s.Servers.World.GetRole(aliceID).Data.TeamID);
                }
            }
        }

        [Fact]
        public void TeamFullAtTheClientsMemberLimitRefusesTheJoinAndLeavesTheList()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("l3"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                List<Peer> peers = new List<Peer>();
                try
                {
                    // Makes TEAM_MAX_PLAYER peers. The first creates the team, the middle ones
                    // bring it to one short of the limit, and the last is held back to take the
                    // final place after the finder has listed the team.
                    for (int i = 0; i < TeamUIManager.TEAM_MAX_PLAYER; i++)
                    {
                        peers.Add(Peer.Enter(s, "l4" + i, "Peer" + i));
                    }
                    peers[0].Game.SpriteCopyTeam(TeamCmds.Create, BloodCastle, -1, -1);
                    long teamID = Peer.Proto<CopyTeamData>(peers[0].WaitFor(s, 1570)).TeamID;
                    // Stops before the last peer. Each apply waits for that peer's 1570 reply, so
                    // the team's size is settled before the finder queries it.
                    for (int i = 1; i < peers.Count - 1; i++)
                    {
                        peers[i].Game.SpriteCopyTeam(TeamCmds.Apply, teamID);
                        peers[i].WaitFor(s, 1570);
                    }

                    // one place left: listed
                    OpenFinder(s);
                    Click(SocialJobTests.Rows(s, TargetTable)[2]);
                    Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, TeamGrid).Count == 1));
                    Transform row = SocialJobTests.Rows(s, TeamGrid)[0];
                    Assert.Equal((TeamUIManager.TEAM_MAX_PLAYER - 1) + "/" + TeamUIManager.TEAM_MAX_PLAYER, Text(row, "numLb"));

                    // the last one takes it before Alice applies: she is refused
                    Peer last = peers[peers.Count - 1];
                    last.Game.SpriteCopyTeam(TeamCmds.Apply, teamID);
                    // The last peer's reply already shows the team at the limit before Alice
                    // clicks, so the row she applies from is out of date.
                    Assert.Equal(TeamUIManager.TEAM_MAX_PLAYER, Peer.Proto<CopyTeamData>(last.WaitFor(s, 1570)).TeamRoles.Count);
                    Click(row.Find("applyBtn"));
                    // A condition that is never true makes RunUntil run all 30 frames, which gives
                    // the refusal time to arrive; its result is ignored.
                    s.RunUntil(() => false, 30);
                    Assert.False(TeamUIManager.HasTeam);
                    // Alice's server role still has team id 0, as it did before she applied.
                    Assert.Equal(0, s.Servers.World.GetRole(aliceID).Data.TeamID);
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewTargetList));

                    // and the full team is no longer listed
                    s.Click(FinderUI + "/BtnRefresh");
                    Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, TeamGrid).Count == 0));
                    Assert.True(NoTeam(s));
                }
                finally
                {
                    // Every peer that entered is disposed, even when an Enter or an assertion
                    // fails partway, before the session itself is disposed.
                    peers.ForEach(p => p.Dispose());
                }
            }
        }
    }
}
