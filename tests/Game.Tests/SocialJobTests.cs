/*
 * Runs friend, team and guild flows between the session's client, driven by clicks on UI paths,
 * and one or two extra players built by Peer, which speak to the game server directly through the
 * game's own TCP classes. Peer.Enter logs in with a TCPClient, then connects a TCPGame, creates a
 * role and waits for the entry commands; each command the server then sends a peer is queued and
 * found again by WaitFor while the session runs frames. Rows, PathTo, OpenFriends, CreateTeam,
 * OpenGuild and Reenter wrap the screen steps the tests repeat. Server-side state reached through
 * s.Servers.World is seeded before a Reenter and checked after each flow.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Share.Protocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The social jobs (friends, team, fight team) between the session's client and a second player online at
    /// the same time, clicked through the client's screens against the servers' stand-in.
    /// </summary>
    public class SocialJobTests
    {
        /// <summary>
        /// A second player: its own connections through the game's TCPClient (login server) and TCPGame (game
        /// server), entering the game with the requests the role screens send and answering with the game's
        /// request methods. What the game server sends it is kept for the test to read.
        /// </summary>
        internal sealed class Peer : IDisposable
        {
            /// <summary>
            /// One game connection per peer, closed in Dispose; Enter fills its session's user and
            /// role fields before the calls that need them.
            /// </summary>
            public readonly TCPGame Game = new TCPGame();
            /// <summary>
            /// Set by Enter from the reply to command 84 and copied into Game's session before
            /// InitPlayGame.
            /// </summary>
            public int RoleID;
            /// <summary>
            /// Written by OnCommand on the socket's callback and read by WaitFor's polling, so both
            /// take the lock on this list; nothing is ever removed, so older commands stay
            /// matchable.
            /// </summary>
            private readonly List<MUSocketConnectEventArgs> m_Received = new List<MUSocketConnectEventArgs>();

            /// <summary>Signs up userID at the login server, creates the role and enters the game with it.</summary>
            public static Peer Enter(GameSession s, string userID, string roleName)
            {
                // Uses the remote endpoint of the session's own client, so the peer reaches the
                // same server; the same ip and port are used for both the login connection and the
                // game connection.
                string ip = GameInstance.Game.GameClient.RemoteIP;
                int port = GameInstance.Game.GameClient.RemotePort;
                // Stays null until the reply to command 1 arrives; the RunUntil below polls it.
                string[] account = null;
                TCPClient login = new TCPClient(2);
                login.SocketConnect += delegate(object sender, MUSocketConnectEventArgs e)
                {
                    // A successful connect sends the login packet; the later reply with command 1
                    // carries the account fields.
                    if (e.NetSocketType == (int)EnumSocketType.Connect && e.Error == "Success")
                    {
                        // The password is "pw-" followed by the userID, so each peer's credentials
                        // follow from its userID alone.
                        login.SendData(TCPOutPacket.MakeTCPOutPacket(login.OutPacketPool, "20140624:" + userID + ":pw-" + userID, 1));
                    }
                    else if (e.NetSocketType == (int)EnumSocketType.Tcp && e.CmdID == 1)
                    {
                        // Fields 0, 1 and 2 are read below as the user ID, the user name and the
                        // token of the game session.
                        account = e.fields;
                    }
                };
                login.Connect(ip, port);
                Assert.True(s.RunUntil(() => null != account), "login server did not answer");
                // The login connection is needed only for the account fields; the game connection
                // below is a separate socket.
                login.Disconnect(SocketShutdown.Both);

                Peer p = new Peer();
                p.Game.CurrentSession.UserID = account[0];
                p.Game.CurrentSession.UserName = account[1];
                p.Game.CurrentSession.UserToken = account[2];
                bool loggedOn = false;
                // SocketSuccess sets loggedOn, and the wait below fails the test with its message
                // if the server never accepts the connection.
                p.Game.SocketSuccess += delegate { loggedOn = true; };
                // Subscribed before Connect so that no command sent right after logon is missed.
                p.Game.SocketCommand += p.OnCommand;
                p.Game.Connect(ip, port);
                Assert.True(s.RunUntil(() => loggedOn), "game server refused the peer");
                // Sends command 84 with the userID, the role name after the third colon, and the
                // client's own GameServerID, so the role is made on the session's server.
                p.Game.SendData(string.Format("{0}:0:0:{1}$:{2}", userID, roleName, Global.Data.GameServerID), 84);
                // The role ID is the part of the reply's second field before '$'; for example, a
                // field "1234$Bobo" gives 1234.
                p.RoleID = int.Parse(p.WaitFor(s, 84).fields[1].Split('$')[0]);
                p.Game.CurrentSession.RoleID = p.RoleID;
                // The order matters: InitPlayGame, then wait for 86; StartPlayGame, then wait for
                // 96. Enter returns only after 96, so a test can use the peer at once.
                p.Game.InitPlayGame();
                p.WaitFor(s, 86);
                p.Game.StartPlayGame();
                p.WaitFor(s, 96);
                return p;
            }

            /// <summary>
            /// Raised on whatever thread the socket uses, hence the lock shared with WaitFor.
            /// </summary>
            private void OnCommand(object sender, MUSocketConnectEventArgs e)
            {
                lock (m_Received)
                {
                    m_Received.Add(e);
                }
            }

            /// <summary>The last command cmdID received that matches, after running frames until one comes.</summary>
            public MUSocketConnectEventArgs WaitFor(GameSession s, int cmdID, Func<MUSocketConnectEventArgs, bool> match = null)
            {
                // Captured by the lambda and set inside it at most once, because the loop stops at
                // the first hit.
                MUSocketConnectEventArgs found = null;
                s.RunUntil(() =>
                {
                    lock (m_Received)
                    {
                        // Scans newest-first and stops at the first hit, so the latest matching
                        // command wins; with two 1570 commands queued, the second is returned
                        // unless match rejects it. Because nothing is removed, calling again with
                        // the same cmdID returns the same command until a newer match arrives.
                        for (int i = m_Received.Count - 1; i >= 0 && null == found; i--)
                        {
                            if (m_Received[i].CmdID == cmdID && (null == match || match(m_Received[i])))
                            {
                                found = m_Received[i];
                            }
                        }
                    }
                    return null != found;
                });
                // RunUntil's own result is ignored here; this assert names the command that never
                // came.
                Assert.True(null != found, "peer got no command " + cmdID);
                return found;
            }

            /// <summary>
            /// Decodes the whole of bytesData as T, for commands whose body is binary rather than
            /// colon-separated fields.
            /// </summary>
            public static T Proto<T>(MUSocketConnectEventArgs e)
            {
                return DataHelperEx.BytesToObject<T>(e.bytesData, 0, e.bytesData.Length);
            }

            /// <summary>
            /// Only the game connection remains open; Enter already closed the login connection.
            /// </summary>
            public void Dispose()
            {
                Game.Disconnect();
            }
        }

        private static Transform Child(GameSession s, string path)
        {
            return s.Find(path).transform;
        }

        /// <summary>The rows of a list: the active children of the object at path.</summary>
        internal static List<Transform> Rows(GameSession s, string path)
        {
            List<Transform> rows = new List<Transform>();
            Transform list = Child(s, path);
            for (int i = 0; i < list.childCount; i++)
            {
                // Tests activeSelf of the direct children only, so hidden or pooled rows are
                // skipped and deeper objects are never counted.
                if (list.GetChild(i).gameObject.activeSelf)
                {
                    rows.Add(list.GetChild(i));
                }
            }
            return rows;
        }

        /// <summary>The path of the first object named name under the object at path.</summary>
        private static string PathTo(GameSession s, string path, string name)
        {
            // GetComponentsInChildren with true includes inactive objects and the root itself, so
            // a hidden object is found too; the first match in the returned order wins.
            foreach (Transform t in Child(s, path).GetComponentsInChildren<Transform>(true))
            {
                if (t.name == name)
                {
                    string p = t.name;
                    // Prepends each parent's name up to the scene root, so the result is a full
                    // path such as "UI Root/GUI_TEAMINVITE/…/listBox".
                    for (Transform up = t.parent; null != up; up = up.parent)
                    {
                        p = up.name + "/" + p;
                    }
                    return p;
                }
            }
            // Null when no object of that name lies under path.
            return null;
        }

        internal const string Entrance = "UI Root/GUI_UIENTRANCENEW/";

        /// <summary>
        /// From the main screen, as the player: the entrance's 好友 opens the friends' board with the friend
        /// screens' tabs beside it, and the tab of the screen type opens it.
        /// </summary>
        internal static void OpenFriends(GameSession s, E_UIWindows_Type tab)
        {
            s.OpenEntrance();
            s.Click(Entrance + "CenterBtn_HaoYou");
            // Asserted without RunUntil, so the board must be open as soon as the click returns.
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_QinPeng));
            // The tab button's name ends with the enum's int value, so the screen type chooses its
            // own button.
            s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)tab);
            Assert.True(s.IsOpen(tab));
        }

        /// <summary>
        /// From the main screen, as the player: the entrance's 队伍 opens the team finder, where the team is
        /// created for the target in the row of that name.
        /// </summary>
        internal static void CreateTeam(GameSession s, string target)
        {
            s.OpenEntrance();
            s.Click(Entrance + "CenterBtn_DuiWu");
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewTargetList));
            foreach (Transform row in Rows(s, "UI Root/GUI_TEAMCREATE/TargetPart/ScrollView/TargetTable"))
            {
                if (row.Find("nameLb").GetComponent<UILabel>().text == target)
                {
                    // Sends OnClick straight to the row object; every row whose label equals
                    // target is clicked, and the last one clicked is the selection when BtnCreate
                    // is pressed.
                    UICamera.Notify(row.gameObject, "OnClick", null);
                }
            }
            s.Click("UI Root/GUI_TEAMCREATE/BtnCreate");
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewShow)));
        }

        private const string FriendsUI = "UI Root/GUI_FRIENDSUI_FRIENDS";
        private const string SearchUI = "UI Root/GUI_FriendsSearch";
        private const string SearchResultUI = "UI Root/GUI_FriendsSearchResult";

        [Fact]
        public void FriendFoundByNameIsListedOnceTheOtherAcceptsAndGoesWhenRemoved()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("f1"));
                Assert.True(s.CreateRole("Alice", 0));
                // Taken from the client's role data; the peer's application and the server-side
                // checks below refer to it.
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "f2", "Bobo"))
                {
                    OpenFriends(s, E_UIWindows_Type.E_UIWindows_FriendUIFriends);
                    s.Click(FriendsUI + "/FriendsPartPage/SearchBtn");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_FriendUISearch));
                    // Sets the UIInput's value directly rather than typing, before the search
                    // button reads it.
                    s.Find(SearchUI + "/InputUserName").GetComponent<UIInput>().value = "Bobo";
                    s.Click(SearchUI + "/btnSearch");

                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FriendUISearchResult)));
                    string list = SearchResultUI + "/FriendRecommendUI/HaveFriend/ScrollView/listBox";
                    List<Transform> found = Rows(s, list);
                    Assert.Single(found);
                    // A search-result row is named by the found role's ID, so the name proves the
                    // row is the peer's.
                    Assert.Equal(bob.RoleID.ToString(), found[0].name);
                    Assert.Equal("Bobo", found[0].Find("Name").GetComponent<UILabel>().text);
                    s.Click(SearchResultUI + "/FriendRecommendUI/BtnAdd");

                    // the other side sees the request and accepts it
                    List<FriendapplyProperty> applies = Peer.Proto<List<FriendapplyProperty>>(bob.WaitFor(s, 1513));
                    Assert.Single(applies);
                    Assert.Equal(aliceID, applies[0].applicant_roleid);
                    Assert.Equal("Alice", applies[0].applicant_rolename);
                    // nOpType 0 with Alice as the single target is the answer the peer sends back
                    // on the request; command 1907 then carries its result.
                    FriendTranslate accept = new FriendTranslate();
                    accept.nOpType = 0;
                    accept.nRoleID = bob.RoleID;
                    accept.nTargetRoleIDs = new List<int>() { aliceID };
                    bob.Game.SendMessage(TCPGameServerCmds.CMD_SPR_TRANSLATE_FRIEND, DataHelperEx.ObjectToBytes<FriendTranslate>(accept));
                    Assert.Equal(10, Peer.Proto<FriendTranslateResult>(bob.WaitFor(s, 1907)).nResult);

                    string grid = FriendsUI + "/FriendsPartPage/Grid";
                    // Waits until the server's acceptance has reached the client and the grid
                    // shows exactly one active row.
                    Assert.True(s.RunUntil(() => Rows(s, grid).Count == 1));
                    Transform row = Rows(s, grid)[0];
                    Assert.Equal("Bobo", row.Find("Name").GetComponent<UILabel>().text);
                    Assert.True(FriendsManager.isFriend(bob.RoleID));

                    // The row's own name completes the path to its remove button; the confirmation
                    // dialog's OK must follow, or the removal is not sent.
                    s.Click(grid + "/" + row.name + "/RemoveBtn");
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    Assert.True(s.RunUntil(() => Rows(s, grid).Count == 0));
                    Assert.False(FriendsManager.isFriend(bob.RoleID));
                    // Checks the server side as well, so the removal is not only a change in the
                    // client's list.
                    Assert.Empty(s.Servers.World.GetRole(aliceID).Friends);
                }
            }
        }

        /// <summary>
        /// Ends in "Member", so a slot index completes it: slot 0 holds the leader and slot 1 the
        /// first other place.
        /// </summary>
        internal const string TeamShowUI = "UI Root/GUI_TEAMSHOW/GridObj/Member";

        /// <summary>The team target 经验副本 in TeamTargetList.xml, and its dungeon</summary>
        internal const string ExpDungeon = "经验副本";
        /// <summary>
        /// Compared with field 2 of the invite the peer receives.
        /// </summary>
        internal const int ExpDungeonID = 5009;

        [Fact]
        public void TeamCreatedOnTheTeamScreenTakesTheInvitedPlayerLosesHimWhenKickedAndEndsWhenTheLeaderLeaves()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("t1"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "t2", "Bobo"))
                {
                    CreateTeam(s, ExpDungeon);
                    Assert.Equal("Alice", s.Text(TeamShowUI + "0/nameLb"));
                    Assert.True(s.Find(TeamShowUI + "0/leaderFlag").activeSelf);

                    // an empty place's invite button: the players nearby
                    s.Click(TeamShowUI + "1/inviteBtn");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewInvite));
                    s.Click("UI Root/GUI_TEAMINVITE/btnNear");
                    // PathTo finds the list under the invite screen without spelling out its
                    // depth.
                    string list = PathTo(s, "UI Root/GUI_TEAMINVITE", "listBox");
                    Assert.True(s.RunUntil(() => Rows(s, list).Count == 1));
                    Assert.Equal("Bobo", Rows(s, list)[0].Find("nameLb").GetComponent<UILabel>().text);
                    Assert.Null(GameObject.Find("UI Root/GUI_TEAMINVITE/RoleItem"));
                    // the hint that no one is there to invite hides beside the rows
                    Assert.Null(GameObject.Find(PathTo(s, "UI Root/GUI_TEAMINVITE", "NoRequestHint")));
                    s.Click(list + "/" + Rows(s, list)[0].name + "/inviteBtn");
                    // 战盟 without a guild: its hint alone, the row hidden with the list
                    s.Click("UI Root/GUI_TEAMINVITE/btnFamily");
                    Assert.NotNull(GameObject.Find(PathTo(s, "UI Root/GUI_TEAMINVITE", "NoRequestHint")));
                    // The list object itself is no longer active, so GameObject.Find returns null
                    // for its path.
                    Assert.Null(GameObject.Find(list));

                    // the other side gets the invite to the team's dungeon and takes it as the invite's tip does
                    string[] invite = bob.WaitFor(s, 1304).fields;
                    Assert.Equal(aliceID.ToString(), invite[0]);
                    Assert.Equal("Alice", invite[1]);
                    Assert.Equal(ExpDungeonID.ToString(), invite[2]);
                    bob.Game.SpriteCopyTeam(TeamCmds.Apply, long.Parse(invite[3]));

                    Assert.True(s.RunUntil(() => s.Text(TeamShowUI + "1/nameLb") == "Bobo"));
                    Assert.True(TeamManager.IsInTeam(bob.RoleID));
                    // The match skips earlier 1570 commands that hold fewer roles and waits for
                    // the one listing both members.
                    CopyTeamData bobsTeam = Peer.Proto<CopyTeamData>(bob.WaitFor(s, 1570, e => Peer.Proto<CopyTeamData>(e).TeamRoles.Count == 2));
                    Assert.Equal(aliceID, bobsTeam.LeaderRoleID);
                    Assert.Equal("Alice", bobsTeam.TeamRoles[0].RoleName);
                    Assert.Equal("Bobo", bobsTeam.TeamRoles[1].RoleName);

                    // the leader's menu on the member: kick him out
                    s.Click(TeamShowUI + "1/iconImg");
                    // The menu item is looked up under the clicked icon because it opens there;
                    // the existing comment names it as the kick.
                    s.Click(PathTo(s, TeamShowUI + "1/iconImg", "Item_4"));
                    // An empty slot shows NullObj, so its appearance in slot 1 marks the kick on
                    // the client.
                    Assert.True(s.RunUntil(() => null != GameObject.Find(TeamShowUI + "1/NullObj")));
                    Assert.False(TeamManager.IsInTeam(bob.RoleID));
                    // A LeaderRoleID below zero in the peer's team data shows that the peer has
                    // been told he is out.
                    bob.WaitFor(s, 1570, e => Peer.Proto<CopyTeamData>(e).LeaderRoleID < 0);
                    Assert.Equal(0, s.Servers.World.GetRole(bob.RoleID).Data.TeamID);
                    // The server keeps Alice's team after the kick; only Bob's TeamID goes back to
                    // 0.
                    Assert.True(s.Servers.World.GetRole(aliceID).Data.TeamID > 0);

                    // the leader leaves too: the team is gone
                    s.Click("UI Root/GUI_TEAMSHOW/LeaveTeamBtn");
                    // The leave needs the confirmation dialog's OK, like the friend removal.
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_TeamNewShow)));
                    Assert.False(TeamUIManager.HasTeam);
                    Assert.Equal(0, s.Servers.World.GetRole(aliceID).Data.TeamID);
                }
            }
        }

        /// <summary>
        /// Quits the client and enters the game again with the account's first role (what the server changed
        /// meanwhile comes with it).
        /// </summary>
        internal static void Reenter(GameSession s, string openId, int roleID)
        {
            // A full client restart makes the client load the role again on entry, so server-side
            // values changed before this call, such as level or gold, appear in the client.
            s.StopClient();
            s.StartClient();
            Assert.True(s.Login(openId));
            // The role row is named by role ID, so this selects the role passed in.
            s.Click("UI Root/GUI_SELECTROLE/RoleGrid/RoleItem" + roleID);
            s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
            Assert.True(s.RunUntil(() => Global.Data.PlayGame && null != GameUIFrameLogic.GetInstance().m_MainUILogic
                && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen()));
        }

        /// <summary>
        /// From the main screen, as the player: the entrance's 战盟 opens the guild's create/list screen
        /// without a guild, the guild's hall with one.
        /// </summary>
        private static void OpenGuild(GameSession s, E_UIWindows_Type screen)
        {
            s.OpenEntrance();
            s.Click(Entrance + "CenterBtn_ZhanMeng");
            // Asserted right after the click, so the screen type must already be open without
            // waiting.
            Assert.True(s.IsOpen(screen));
        }

        /// <summary>The guild hall's member count ("members/most").</summary>
        private static string GuildMembers(GameSession s)
        {
            // The count text is the second child of MemberCount, for example "2/50" with two
            // members.
            return s.Find("UI Root/GUI_FightTeamHouseNew/Right/MemberCount").transform.GetChild(1).GetComponent<UILabel>().text;
        }

        private const string GuildCreateUI = "UI Root/GUI_FightTeamCreate";
        private const string GuildRolesUI = "UI Root/FightTeamRolesUI/ScrollView/RolesGrid";

        [Fact]
        public void GuildCreatedForItsPriceListsTheMemberWhoJoinedUntilHeLeaves()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("g1"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                GameServer.RoleState alice = s.Servers.World.GetRole(aliceID);
                // The price and the level come from the server's own tables, so the test follows
                // whatever values those tables hold.
                int cost = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedTongQian", 0);
                alice.Data.Level = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedLevel", 0);
                // Seven more than the price, so exactly 7 must be left after the guild is created,
                // as checked below.
                alice.Data.Gold = cost + 7;
                // Without this re-entry the client would still hold the level and gold from before
                // the server-side change.
                Reenter(s, "g1", aliceID);
                using (Peer bob = Peer.Enter(s, "g2", "Bobo"))
                {
                    OpenGuild(s, E_UIWindows_Type.E_UIWindows_FightTeamCreate);
                    // the list's top bar leads back to the main screen
                    s.Click("UI Root/GUI_PUBLICTOP/CloseBtn");
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamCreate));
                    OpenGuild(s, E_UIWindows_Type.E_UIWindows_FightTeamCreate);
                    Assert.Null(GameObject.Find(GuildCreateUI + "/Item"));
                    // no guild yet: no rows, the "no guild" text
                    Assert.True(s.RunUntil(() => Rows(s, GuildCreateUI + "/ScrollView/Grid").Count == 0 && s.Find(GuildCreateUI + "/NoZhanMengTxt").activeSelf));
                    s.Click(GuildCreateUI + "/Btn_OpenCreatePanel");
                    s.Find(GuildCreateUI + "/Input").GetComponent<UIInput>().value = "Knights";
                    s.Click(GuildCreateUI + "/Btn_Create");

                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamManager) && Rows(s, GuildRolesUI).Count == 1));
                    Assert.Equal("Alice", Rows(s, GuildRolesUI)[0].Find("Lbl_PlayerName").GetComponent<UILabel>().text);
                    Assert.Equal("Knights", Global.Data.roleData.BHName);
                    Assert.Equal(7, alice.Data.Gold);
                    // The new guild's ID, read from the client's Faction, is what the peer applies
                    // to and quits.
                    int bhid = Global.Data.roleData.Faction;

                    // the other one applies and is in
                    bob.Game.SpriteApplyToBHMember(bhid, "Knights");
                    // Command 302 carries a binary apply result; RetCode 0 is expected here, with
                    // Bob already counted in the hall below.
                    Assert.Equal(0, Peer.Proto<BangHuiApplyRet_2_client>(bob.WaitFor(s, 302)).RetCode);
                    // the guild button again: the guild's hall counts him
                    OpenGuild(s, E_UIWindows_Type.E_UIWindows_FightTeamHouse);
                    Assert.True(s.RunUntil(() => GuildMembers(s) == "2/50"));

                    // and leaves
                    bob.Game.SpriteQuitFromBangHui(bhid);
                    // Field 0 of command 305 is expected to be "0" once the quit is done.
                    Assert.Equal("0", bob.WaitFor(s, 305).fields[0]);
                    OpenGuild(s, E_UIWindows_Type.E_UIWindows_FightTeamHouse);
                    Assert.True(s.RunUntil(() => GuildMembers(s) == "1/50"));
                    Assert.Equal(0, s.Servers.World.GetRole(bob.RoleID).Data.Faction);
                }
            }
        }

        [Fact]
        public void GuildIsNotCreatedBelowTheLevelNorWithoutTheBindDiamondsItCosts()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("g3"));
                Assert.True(s.CreateRole("Carol", 0));
                GameServer.RoleState carol = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                // Round 0 uses the role as CreateRole made it; round 1 meets the level with gold
                // one short of the price. Both rounds must leave the role without a guild.
                for (int round = 0; round < 2; round++)
                {
                    if (round == 1)
                    {
                        // the level comes, the diamonds stay short of the price
                        carol.Data.Level = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedLevel", 0);
                        // One below the price; for example, a price of 1000 leaves 999 gold, which
                        // must stay untouched after the refusal.
                        carol.Data.Gold = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedTongQian", 0) - 1;
                        Reenter(s, "g3", carol.RoleID);
                    }
                    OpenGuild(s, E_UIWindows_Type.E_UIWindows_FightTeamCreate);
                    s.Click(GuildCreateUI + "/Btn_OpenCreatePanel");
                    s.Find(GuildCreateUI + "/Input").GetComponent<UIInput>().value = "Knights";
                    s.Click(GuildCreateUI + "/Btn_Create");
                    if (round == 1)
                    {
                        // asked whether to pay the rest otherwise, the player goes on: refused with one hint, and
                        // none that the network is poor once the create screen's five-second wait is past
                        s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                        Assert.True(s.RunUntil(() => s.Hints().Count > 0));
                        // The hints must be exactly one entry: the localized message formatted
                        // with the error code BangZuanNotEnough as an int.
                        Assert.Equal(new List<string> { string.Format(TMLocalization.Get("STR_CHUANGJIANZHANMENGSHIFA2434"), (int)BangHuiErrorCodes.BangHuiErrorEnum.BangZuanNotEnough) }, s.Hints());
                        // The wait uses its bound of 240 and must run out without the
                        // network-is-poor hint ever showing.
                        Assert.False(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_WANGLUOHUANJINGJIAOCHA5769")), 240));
                    }
                    // The condition is never true, so this simply runs out its bound of 30, giving
                    // late replies time to arrive before the checks.
                    s.RunUntil(() => false, 30);
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamCreate));
                    Assert.Equal(0, Global.Data.roleData.Faction);
                    Assert.Equal(0, carol.Data.Faction);
                }
                // Gold must still be one short of the price, so the refused creations took
                // nothing.
                Assert.Equal(s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedTongQian", 0) - 1, carol.Data.Gold);
            }
        }

        private const string ApplyListUI = "UI Root/FightTeamRolesUI/FightTeamApplyListUI/";

        /// <summary>The rows of the leader's application list (申请名单), once there are count of them.</summary>
        private static List<FightTeamEventItem> Applications(GameSession s, int count)
        {
            List<FightTeamEventItem> rows = new List<FightTeamEventItem>();
            // The list is rebuilt on every poll because its rows can change between frames; a
            // failure message reports the last count seen.
            Assert.True(s.RunUntil(() =>
            {
                rows.Clear();
                foreach (Transform row in Rows(s, ApplyListUI + "HaveApplyRequest/ScrollView/ApplyGrid"))
                {
                    rows.Add(row.GetComponent<FightTeamEventItem>());
                }
                return rows.Count == count;
            }), "applications: " + rows.Count);
            return rows;
        }

        [Fact]
        public void TheLeaderTakesOneApplicationAndRefusesAnotherByClicksAndOnceSheLeftAppliesFromTheList()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("h1"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                GameServer.RoleState alice = s.Servers.World.GetRole(aliceID);
                // Math.Max gives a level high enough both to create a guild and to join one, which
                // her own application at the end needs.
                alice.Data.Level = Math.Max(s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedLevel", 0), Global.JoinBangHuiNeedLevel);
                // Exactly the price, so creating the guild leaves her with no gold to spare.
                alice.Data.Gold = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedTongQian", 0);
                Reenter(s, "h1", aliceID);
                using (Peer bob = Peer.Enter(s, "h2", "Bobo"))
                using (Peer carol = Peer.Enter(s, "h3", "Carol"))
                {
                    // she founds Knights and, in her application list, turns the automatic taking off
                    OpenGuild(s, E_UIWindows_Type.E_UIWindows_FightTeamCreate);
                    s.Click(GuildCreateUI + "/Btn_OpenCreatePanel");
                    s.Find(GuildCreateUI + "/Input").GetComponent<UIInput>().value = "Knights";
                    s.Click(GuildCreateUI + "/Btn_Create");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamManager) && Rows(s, GuildRolesUI).Count == 1));
                    int bhid = Global.Data.roleData.Faction;
                    s.Click("UI Root/FightTeamRolesUI/Btn_ApplayList");
                    s.Click(ApplyListUI + "toggleAutoApply");
                    // Waits for the server's guild to show IsVerify 1 before the applications are
                    // sent, so they wait for her decision.
                    Assert.True(s.RunUntil(() => s.Servers.World.GetGuild(bhid).IsVerify == 1));

                    // the two apply; her list's refresh shows them
                    bob.Game.SpriteApplyToBHMember(bhid, "Knights");
                    carol.Game.SpriteApplyToBHMember(bhid, "Knights");
                    // The client's queue must hold both applications before the refresh, or the
                    // list could show fewer.
                    Assert.True(s.RunUntil(() => Super.GData.BangHuiUIItemQueue.Count == 2));
                    s.Click(ApplyListUI + "BtnRefresh");
                    List<FightTeamEventItem> rows = Applications(s, 2);
                    // Rows are picked by their name labels, so the test does not depend on the
                    // order of the rows.
                    FightTeamEventItem bobsRow = rows.Find(r => r.Lbl_MemberName.text == "Bobo");
                    FightTeamEventItem carolsRow = rows.Find(r => r.Lbl_MemberName.text == "Carol");

                    // she takes him and refuses her
                    Assert.True(HostSettings.Click(bobsRow.Btn_Agree.gameObject));
                    Assert.True(HostSettings.Click(carolsRow.Btn_Refuse.gameObject));
                    // Called only for its wait: the list must drop to zero rows after both
                    // decisions.
                    Applications(s, 0);
                    Assert.True(s.RunUntil(() => s.Servers.World.GetRole(bob.RoleID).Data.Faction == bhid));
                    Assert.Equal(0, s.Servers.World.GetRole(carol.RoleID).Data.Faction);
                    Assert.Empty(s.Servers.World.GetGuild(bhid).Applies);

                    // her one-key application comes anew: 清空 refuses it too
                    carol.Game.SpriteApplyToBHMember(-1, string.Empty);
                    Assert.True(s.RunUntil(() => Super.GData.BangHuiUIItemQueue.Count == 1));
                    s.Click(ApplyListUI + "BtnRefresh");
                    Applications(s, 1);
                    s.Click(ApplyListUI + "BtnClear");
                    Applications(s, 0);
                    // Checks that the server also dropped the application, not only the client's
                    // list.
                    Assert.True(s.RunUntil(() => s.Servers.World.GetGuild(bhid).Applies.Count == 0));

                    // she leaves (the members' screen's quit, confirmed): he leads; from her guild list, the row selected,
                    // she applies (one-key): he gets her application, her row is marked; again: refused by her client
                    s.Click("UI Root/FightTeamRolesUI/Btn_Quit");
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    // Her client's Faction becoming 0 shows that the quit went through before she
                    // looks at the guild list.
                    Assert.True(s.RunUntil(() => Global.Data.roleData.Faction == 0));
                    OpenGuild(s, E_UIWindows_Type.E_UIWindows_FightTeamCreate);
                    // The first guild row is named "0"; the wait ensures the list has loaded and
                    // shows Knights.
                    Assert.True(s.RunUntil(() => s.Text(GuildCreateUI + "/ScrollView/Grid/0/Lbl_TeamName") == "Knights"));
                    s.Click(GuildCreateUI + "/ScrollView/Grid/0");
                    s.Click(GuildCreateUI + "/Btn_OneKey");
                    // Command 30021's body is a binary list of applicants; her entry is found by
                    // role ID, since the list may hold others.
                    Assert.Equal("Alice", Peer.Proto<List<BangHuiApplyerData>>(bob.WaitFor(s, 30021)).Find(a => a.RoleId == aliceID).Rolename);
                    Assert.True(s.RunUntil(() => s.Find(GuildCreateUI + "/ScrollView/Grid/0/Applyed").activeSelf));
                    // A second application is refused by her own client with the already-applied
                    // hint, without waiting for the server.
                    s.Click(GuildCreateUI + "/Btn_Apply");
                    Assert.Contains(TMLocalization.Get("STR_YISHENQINGJIARU5771"), s.Hints());
                }
            }
        }
    }
}
