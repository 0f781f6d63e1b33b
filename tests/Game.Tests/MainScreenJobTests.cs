using System;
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
    /// The main screen's buttons: the screens they open (the entrance and its buttons' screens, the function
    /// buttons', the activity list, recharge, red packets, the map, chat), and the skill schemes (战魂方案)
    /// the bottom-right switch shows, clicked through the client's main screen against the servers' stand-in.
    /// </summary>
    public class MainScreenJobTests
    {
        private const string Main = "UI Root/GUI_MainUI/";

        /// <summary>Whether a part of the main screen is shown (hidden ones are not found by path).</summary>
        internal static bool Shown(string part)
        {
            return GameUIFrameLogic.GetInstance().m_MainUILogic.GetGameObject(part).activeSelf;
        }

        [Fact]
        public void TheMainScreensButtonsOpenTheirScreens()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("clicker"));
                Assert.True(s.CreateRole("Clicker", 0));

                // the button the player presses, the screen that opens
                object[,] buttons =
                {
                    { GameSession.FunctionButtons + "RightBot_BtnBeiBao", E_UIWindows_Type.E_UIWindows_NewBackPack },
                    { GameSession.FunctionButtons + "RightBot_BtnShangCheng", E_UIWindows_Type.E_UIWindow_BaseStore },
                    { GameSession.FunctionButtons + "RightBot_BtnFuLi", E_UIWindows_Type.E_UIWindow_FuLiLogic },
                    { Main + "RTopBtn_HuoDong", E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic },
                    { Main + "ShouChongBtn", E_UIWindows_Type.E_UIWindow_FuLiGiftShouChong },
                    { Main + "RedBagBtn", E_UIWindows_Type.E_UIWindows_RedBagUI },
                    { Main + "RTopMapNetImage", E_UIWindows_Type.E_UIWindows_AreaNavigation },
                };
                for (int i = 0; i < buttons.GetLength(0); i++)
                {
                    E_UIWindows_Type screen = (E_UIWindows_Type)buttons[i, 1];
                    s.Click((string)buttons[i, 0]);
                    Assert.True(s.IsOpen(screen), (string)buttons[i, 0]);
                }

                // the entrance, and one of its buttons' screens
                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JiNeng");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_SkillUI));
                Assert.Null(GameObject.Find("UI Root/GUI_SKILL/SkillItem"));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_UIEntrance));
                // the entrance closed leaves the top buttons standing
                Assert.True(Shown("RTopBtn_TiSheng"));

                // the chat box: the chat screen, where a message typed goes out (and comes back on the map channel)
                s.Click(Main + "ChatBox");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ChatUI));
                s.Type("UI Root/GUI_CHATUI/Input", "hello all");
                string item = "UI Root/GUI_CHATUI/TextList/" + Global.Data.roleData.RoleID;
                Assert.True(s.RunUntil(() => null != GameObject.Find(item)));
                Assert.Equal("hello all", s.Text(item + "/MeassagePanel/Line"));
                Assert.Null(GameObject.Find("UI Root/GUI_CHATUI/MineChatItem"));
            }
        }

        [Fact]
        public void ChatsPrivateListHasARowForThePlayerWhisperedTo()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("whisperer"));
                Assert.True(s.CreateRole("Whisperer", 0));
                using (SocialJobTests.Peer pal = SocialJobTests.Peer.Enter(s, "pal", "Pal"))
                {
                    // Pal speaks on the map; his head's menu 私聊, then the private list (私聊列表)
                    const string Chat = "UI Root/GUI_CHATUI/";
                    s.Click(Main + "ChatBox");
                    // nothing unread yet: the private chat's red dots stand hidden
                    Assert.Null(GameObject.Find(Chat + "SiLiaoListHongDian") ?? GameObject.Find(Chat + "SiLiaoHongDian"));
                    pal.Game.SpriteSendChat((int)ENUM_ChatChannel.Map, "Pal", string.Empty, "hello");
                    Assert.True(s.RunUntil(() => null != GameObject.Find(Chat + "TextList/" + pal.RoleID)));
                    s.Click(Chat + "TextList/" + pal.RoleID + "/Icon");
                    s.Click(Chat + "SiLiangBtn");
                    s.Click(Chat + "TabPrivateList");

                    // his row is a copy of the row template privateItem, which stays hidden; the row opens the private tab
                    Assert.Equal("Pal", s.Text(Chat + "NameTable/" + pal.RoleID + "/PrivateRoleName_Label"));
                    Assert.Null(GameObject.Find(Chat + "privateItem"));
                    s.Click(Chat + "NameTable/" + pal.RoleID);
                    Assert.Equal("STR_YULIAOTIANZHONG5536", s.Text(Chat + "ChatingName"));

                    // a message typed there goes to Pal alone (by his name) and shows in her private tab, as his answer does
                    s.Type(Chat + "Input", "psst");
                    pal.WaitFor(s, 158, e => e.fields[e.fields.Length - 1] == "psst" && e.fields[2] == "Pal");
                    string mine = Chat + "TextList/" + Global.Data.roleData.RoleID;
                    Assert.True(s.RunUntil(() => null != GameObject.Find(mine)));
                    Assert.Equal("psst", s.Text(mine + "/MeassagePanel/Line"));
                    pal.Game.SpriteSendChat((int)ENUM_ChatChannel.Private, "Pal", "Whisperer", "hush");
                    Assert.True(s.RunUntil(() => null != GameObject.Find(Chat + "TextList/" + pal.RoleID)));
                    Assert.Equal("hush", s.Text(Chat + "TextList/" + pal.RoleID + "/MeassagePanel/Line"));
                    // read there, it leaves his row in the list without the unread mark
                    s.Click(Chat + "TabPrivateList");
                    Assert.Null(GameObject.Find(Chat + "NameTable/" + pal.RoleID + "/Hongdian"));
                }
            }
        }

        [Fact]
        public void SwitchShowsTheSkillSchemesAndALockedOneHints()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("schemer"));
                Assert.True(s.CreateRole("Schemer", 0));
                RoleState role = s.Servers.World.FindRoleByName("Schemer");

                // the new role's only scheme is 1: it comes first, the other three are locked
                s.Click(Main + "RightBot_BtnSwitch");
                Assert.False(Shown("RBotBtnsPart"));
                Assert.True(Shown("RBotSchemeBtnsPart"));
                Assert.Equal("技能组1", s.Text(Main + "RightBot_BtnScheme1"));
                Assert.Equal("未解锁2", s.Text(Main + "RightBot_BtnScheme2"));
                Assert.Equal("未解锁3", s.Text(Main + "RightBot_BtnScheme3"));
                Assert.Equal("未解锁4", s.Text(Main + "RightBot_BtnScheme4"));

                StringWriter log = new StringWriter();
                TextWriter console = Console.Out;
                Console.SetOut(log);
                try
                {
                    s.Click(Main + "RightBot_BtnScheme3");
                }
                finally
                {
                    Console.SetOut(console);
                }
                // the hint in the middle of the screen (Super.HintMainText logs each one)
                Assert.Contains("HintMainText: 战魂页3未解锁", log.ToString());
                Assert.Equal(1, Global.Data.roleData.ZhanHunSchemeID);
                Assert.Equal(1, role.Data.ZhanHunSchemeID);

                s.Click(Main + "RightBot_BtnSwitch");
                Assert.True(Shown("RBotBtnsPart"));
                Assert.False(Shown("RBotSchemeBtnsPart"));
            }
        }
    }
}
