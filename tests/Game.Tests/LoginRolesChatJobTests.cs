/*
 * Drives the client through login, role creation and deletion, entering a map and chat. Each test
 * runs in its own GameSession, which holds the client and the servers and is disposed at the end.
 * Every test checks both sides: the client's screens and globals (Global.Data,
 * GameInstance.Game.CurrentSession) and the server world's account and role records, reached
 * through s.Servers.World. The chat tests bring in a second player through SocialJobTests.Peer.
 * The peer blocks until it receives the protocol message the first player's typing causes, and it
 * can send chat back.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The jobs login, roles, entering the game and chat, clicked through the screens against the servers' stand-in.
    /// </summary>
    public class LoginRolesChatJobTests
    {
        [Fact]
        public void SignedInPlayerGetsTheServerListAndTheLoginServerHandsHimToTheRoleScreens()
        {
            // The using block disposes the session even when an assertion throws, so no client or
            // server state carries into the next test.
            using (GameSession s = new GameSession())
            {
                // The screen object is fetched before logging in. After Login closes the window,
                // the same reference still holds the server that was chosen, which is read below.
                LoginLogic login = s.Screen<LoginLogic>(E_UIWindows_Type.E_UIWindows_LoginUI);
                Assert.True(s.Login("alice"));

                // the login screen gives way to the role screens (RoleManagerUILogic.CloseLoginUI)
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_LoginUI));
                // The server list offers one server, number 1 named Test, and the login screen
                // keeps it as its current choice.
                Assert.Equal(1, login.CurServerInfo.nServerID);
                Assert.Equal("Test", login.CurServerInfo.strServerName);
                // the login server's answer: the account and its token, which the game server checks
                Assert.Equal("alice", GameInstance.Game.CurrentSession.UserID);
                // The client's token must equal the one the server stored on the account record,
                // since the game server checks it.
                Assert.Equal(s.Servers.World.FindAccount("alice").Token, GameInstance.Game.CurrentSession.UserToken);
                // a new account has no roles: role creation opens
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_CreateRoleUI));
            }
        }

        [Fact]
        public void LoginServerRefusesAnEmptyUserIdAndTheLoginScreenSaysSo()
        {
            using (GameSession s = new GameSession())
            {
                // the client strips ':' from the platform's user id: this one arrives empty
                Assert.False(s.Login(":"));

                // Login returns false and the refusal goes through the shared message box, whose
                // text must match the localized string for that key.
                Assert.True(MsgBoxUILogic.Current.isOpen());
                Assert.Equal(TMLocalization.Get("STR_Login_UserError"), MsgBoxUILogic.Current.Message);
            }
        }

        [Fact]
        public void CreatedRoleIsInTheRoleListUntilDeleted()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("bob"));
                Assert.True(s.CreateRole("Bobby", 1));
                // Global.Data.roleData is filled once the new role has entered, and its RoleID
                // keys the server's role record.
                int roleID = Global.Data.roleData.RoleID;
                // The class index passed to CreateRole decides the occupation: 1 gives Magician
                // here, and 2 gives Archer in the entry test below.
                Assert.Equal((int)Occupation.Magician, s.Servers.World.GetRole(roleID).Data.Occupation);

                // The client is restarted so that the role list comes from the server and not from
                // what the client remembers of the creation.
                s.StopClient();
                s.StartClient();
                Assert.True(s.Login("bob"));
                SelectRoleUILogic select = s.Screen<SelectRoleUILogic>(E_UIWindows_Type.E_UIWindows_SelectRoleUI);
                Assert.True(select.isOpen());
                // Role list items are named RoleItem followed by the role id, so a role with id 5
                // is found at RoleGrid/RoleItem5.
                string item = "UI Root/GUI_SELECTROLE/RoleGrid/RoleItem" + roleID;
                Assert.Equal("Bobby", s.Find(item + "/RoleName").GetComponent<UILabel>().text);

                s.Click(item);
                s.Click("UI Root/GUI_SELECTROLE/DeleteBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_DeleteRoleUI));
                // The delete screen wants the code it shows typed back, so the test copies the
                // YanZhengMa label's text into the input.
                s.Type("UI Root/GUI_DELETEROLEUIPART/Input", s.Find("UI Root/GUI_DELETEROLEUIPART/YanZhengMa").GetComponent<UILabel>().text);
                s.Click("UI Root/GUI_DELETEROLEUIPART/OkBtn");

                // Deletion answers asynchronously, so RunUntil keeps the client running until the
                // list is empty.
                Assert.True(s.RunUntil(() => select.GetRolesCount() == 0));
                Assert.Null(GameObject.Find(item));
                // The server keeps the record and flags it Deleted, so GetRole still finds it.
                Assert.True(s.Servers.World.GetRole(roleID).Deleted);
            }
        }

        [Fact]
        public void NewRoleEntersTheGameWithTheMainScreenOpen()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("carol"));
                Assert.True(s.CreateRole("Carol", 2));

                // The role is checked on both sides: the server has it in a map, and the client's
                // globals, leader and scene object agree with it.
                GameServer.RoleState role = s.Servers.World.FindRoleByName("Carol");
                Assert.True(role.InMap);
                Assert.Equal(role.RoleID, Global.Data.roleData.RoleID);
                Assert.Equal("Carol", Global.Data.roleData.RoleName);
                Assert.Equal(1, Global.Data.roleData.Level);
                Assert.Equal((int)Occupation.Archer, Global.Data.roleData.Occupation);
                Assert.Equal("Carol", PlayZone.GetInstance().scene.Leader.VSName);
                Assert.NotNull(GameObject.Find("SceneObjects/Role" + role.RoleID));
                // The map name label must match the name in the server's map table for the map
                // code the role stands on.
                Assert.Equal(s.Servers.World.Tables.Maps[role.Data.MapCode].Name, s.Find("UI Root/GUI_MainUI/RTopTxtMapName").GetComponent<UILabel>().text);
            }
        }

        [Fact]
        public void ChatMessageTypedByOnePlayerShowsInTheOthersChatAndTheirsInHis()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("dave"));
                Assert.True(s.CreateRole("Dave", 0));
                // The peer enters the same map as a second account and leaves when the block is
                // disposed.
                using (SocialJobTests.Peer eve = SocialJobTests.Peer.Enter(s, "eve", "Eve"))
                {
                    s.Click("UI Root/GUI_MainUI/ChatBox");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ChatUI));
                    s.Type("UI Root/GUI_CHATUI/Input", "hello map");
                    // WaitFor blocks until the peer receives message 158 whose last field is the
                    // typed text and whose second field is the sender's name, proving the server
                    // relayed the chat.
                    eve.WaitFor(s, 158, e => e.fields[e.fields.Length - 1] == "hello map" && e.fields[1] == "Dave");

                    eve.Game.SpriteSendChat((int)ENUM_ChatChannel.Map, "Eve", string.Empty, "hi Dave");
                    // The client's chat rows are named by the sender's role id, so the row appears
                    // at TextList/ followed by the peer's RoleID.
                    string item = "UI Root/GUI_CHATUI/TextList/" + eve.RoleID;
                    Assert.True(s.RunUntil(() => null != GameObject.Find(item)));
                    Assert.Equal("hi Dave", s.Text(item + "/MeassagePanel/Line"));
                    Assert.Equal("Eve", s.Text(item + "/RoleName_Label"));
                }
            }
        }

        [Fact]
        public void ChatMessageWithAClosingCoordinateMarkBeforeAnOpeningOneIsSentAsTyped()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("dora"));
                Assert.True(s.CreateRole("Dora", 0));
                using (SocialJobTests.Peer eve = SocialJobTests.Peer.Enter(s, "evan", "Evan"))
                {
                    s.Click("UI Root/GUI_MainUI/ChatBox");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ChatUI));
                    // The closing mark comes before the opening one. The peer must receive the
                    // text unchanged, character for character.
                    s.Type("UI Root/GUI_CHATUI/Input", "a』b『c");
                    eve.WaitFor(s, 158, e => e.fields[e.fields.Length - 1] == "a』b『c" && e.fields[1] == "Dora");
                }
            }
        }
    }
}
