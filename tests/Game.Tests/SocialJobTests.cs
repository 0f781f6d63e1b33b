using System;
using System.Collections.Generic;
using System.Net.Sockets;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Network.Protocol;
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
        private sealed class Peer : IDisposable
        {
            public readonly TCPGame Game = new TCPGame();
            public int RoleID;
            private readonly List<MUSocketConnectEventArgs> m_Received = new List<MUSocketConnectEventArgs>();

            /// <summary>Signs up userID at the login server, creates the role and enters the game with it.</summary>
            public static Peer Enter(GameSession s, string userID, string roleName)
            {
                string ip = GameInstance.Game.GameClient.RemoteIP;
                int port = GameInstance.Game.GameClient.RemotePort;
                string[] account = null;
                TCPClient login = new TCPClient(2);
                login.SocketConnect += delegate(object sender, MUSocketConnectEventArgs e)
                {
                    if (e.NetSocketType == (int)EnumSocketType.Connect && e.Error == "Success")
                    {
                        login.SendData(TCPOutPacket.MakeTCPOutPacket(login.OutPacketPool, "20140624:" + userID + ":pw-" + userID, 1));
                    }
                    else if (e.NetSocketType == (int)EnumSocketType.Tcp && e.CmdID == 1)
                    {
                        account = e.fields;
                    }
                };
                login.Connect(ip, port);
                Assert.True(s.RunUntil(() => null != account), "login server did not answer");
                login.Disconnect(SocketShutdown.Both);

                Peer p = new Peer();
                p.Game.CurrentSession.UserID = account[0];
                p.Game.CurrentSession.UserName = account[1];
                p.Game.CurrentSession.UserToken = account[2];
                bool loggedOn = false;
                p.Game.SocketSuccess += delegate { loggedOn = true; };
                p.Game.SocketCommand += p.OnCommand;
                p.Game.Connect(ip, port);
                Assert.True(s.RunUntil(() => loggedOn), "game server refused the peer");
                p.Game.SendData(string.Format("{0}:0:0:{1}$:{2}", userID, roleName, Global.Data.GameServerID), 84);
                p.RoleID = int.Parse(p.WaitFor(s, 84).fields[1].Split('$')[0]);
                p.Game.CurrentSession.RoleID = p.RoleID;
                p.Game.InitPlayGame();
                p.WaitFor(s, 86);
                p.Game.StartPlayGame();
                p.WaitFor(s, 96);
                return p;
            }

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
                MUSocketConnectEventArgs found = null;
                s.RunUntil(() =>
                {
                    lock (m_Received)
                    {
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
                Assert.True(null != found, "peer got no command " + cmdID);
                return found;
            }

            public static T Proto<T>(MUSocketConnectEventArgs e)
            {
                return DataHelperEx.BytesToObject<T>(e.bytesData, 0, e.bytesData.Length);
            }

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
        private static List<Transform> Rows(GameSession s, string path)
        {
            List<Transform> rows = new List<Transform>();
            Transform list = Child(s, path);
            for (int i = 0; i < list.childCount; i++)
            {
                if (list.GetChild(i).gameObject.activeSelf)
                {
                    rows.Add(list.GetChild(i));
                }
            }
            return rows;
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
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "f2", "Bobo"))
                {
                    // as PlayZone.ShowFriendsWindow opens it
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FriendUIFriends, true, true, true, true, null);
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_FriendUIFriends));
                    s.Click(FriendsUI + "/FriendsPartPage/SearchBtn");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_FriendUISearch));
                    s.Find(SearchUI + "/InputUserName").GetComponent<UIInput>().value = "Bobo";
                    s.Click(SearchUI + "/btnSearch");

                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FriendUISearchResult)));
                    string list = SearchResultUI + "/FriendRecommendUI/HaveFriend/ScrollView/listBox";
                    List<Transform> found = Rows(s, list);
                    Assert.Single(found);
                    Assert.Equal(bob.RoleID.ToString(), found[0].name);
                    Assert.Equal("Bobo", found[0].Find("Name").GetComponent<UILabel>().text);
                    s.Click(SearchResultUI + "/FriendRecommendUI/BtnAdd");

                    // the other side sees the request and accepts it
                    List<FriendapplyProperty> applies = Peer.Proto<List<FriendapplyProperty>>(bob.WaitFor(s, 1513));
                    Assert.Single(applies);
                    Assert.Equal(aliceID, applies[0].applicant_roleid);
                    Assert.Equal("Alice", applies[0].applicant_rolename);
                    FriendTranslate accept = new FriendTranslate();
                    accept.nOpType = 0;
                    accept.nRoleID = bob.RoleID;
                    accept.nTargetRoleIDs = new List<int>() { aliceID };
                    bob.Game.SendMessage(TCPGameServerCmds.CMD_SPR_TRANSLATE_FRIEND, DataHelperEx.ObjectToBytes<FriendTranslate>(accept));
                    Assert.Equal(10, Peer.Proto<FriendTranslateResult>(bob.WaitFor(s, 1907)).nResult);

                    string grid = FriendsUI + "/FriendsPartPage/Grid";
                    Assert.True(s.RunUntil(() => Rows(s, grid).Count == 1));
                    Transform row = Rows(s, grid)[0];
                    Assert.Equal("Bobo", row.Find("Name").GetComponent<UILabel>().text);
                    Assert.True(FriendsManager.isFriend(bob.RoleID));

                    s.Click(grid + "/" + row.name + "/RemoveBtn");
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    Assert.True(s.RunUntil(() => Rows(s, grid).Count == 0));
                    Assert.False(FriendsManager.isFriend(bob.RoleID));
                    Assert.Empty(s.Servers.World.GetRole(aliceID).Friends);
                }
            }
        }
    }
}
