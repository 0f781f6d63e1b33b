using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The test panel (TestCodeUILogic): F1, pressed as the host's "key F1" does, opens it; its rows run
    /// their commands (the power change opens the power-rise banner, the guild row the share panel); the game-master
    /// rows of its second page send their commands as chat, which the servers' stand-in carries out (levels by the
    /// experience table, money, goods), the value typed into a row counting on every opening.
    /// </summary>
    public class TestPanelJobTests
    {
        private const string Panel = "UI Root/GUI_F1TESTCODE/";

        internal static void PressF1(GameSession s)
        {
            Input.PressKey(KeyCode.F1);
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_F1_TestCode)), "test panel not open");
        }

        [Fact]
        public void F1OpensTheTestPanelWhoseRowsOpenThePowerBannerAndTheSharePanel()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("tester"));
                Assert.True(s.CreateRole("Tester", 0));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_F1_TestCode));

                PressF1(s);
                Assert.Null(GameObject.Find(Panel + "Panel2"));
                s.Click(Panel + "Panel1/list1_1/战斗力变化/btn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_F1_TestCode));

                PressF1(s);
                s.Click(Panel + "btn2");
                Assert.True(s.Find(Panel + "Panel2").activeSelf);
                s.Click(Panel + "Panel2/list2_3/战盟0/btn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_SharePanel));
            }
        }

        private const string LevelRow = Panel + "Panel2/list2_1/";
        internal const string GoodsRow = Panel + "Panel2/list2_2/";

        /// <summary>F1, then the second page: the game-master rows.</summary>
        internal static void OpenPageTwo(GameSession s)
        {
            PressF1(s);
            s.Click(Panel + "btn2");
        }

        [Fact]
        public void TheRowThatRaisesTheLevelTakesANewRoleToTheArena()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("tester"));
                Assert.True(s.CreateRole("Tester", 0));
                RoleState role = s.Servers.World.FindRoleByName("Tester");

                // 升级到等级 30: the experience that Experience.xml asks up to level 30
                OpenPageTwo(s);
                s.Type(LevelRow + "升级到等级/Input", "30");
                s.Click(LevelRow + "升级到等级/btn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.Level == 30));
                Assert.Equal(30, role.Data.Level);

                // a level-30 screen: the entrance's arena
                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JingJi");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_JingJiChang)));
            }
        }

        [Fact]
        public void TheValueTypedIntoARowCountsOnTheSecondOpeningToo()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("tester"));
                Assert.True(s.CreateRole("Tester", 0));
                RoleState role = s.Servers.World.FindRoleByName("Tester");
                long money = role.Data.Money1;

                // the second of the two 金币 rows adds gold
                OpenPageTwo(s);
                s.Type(GoodsRow + "金币[2]/Input", "100");
                s.Click(GoodsRow + "金币[2]/btn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == money + 100));

                OpenPageTwo(s);
                s.Type(GoodsRow + "金币[2]/Input", "250");
                s.Click(GoodsRow + "金币[2]/btn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == money + 350));
                Assert.Equal(money + 350, role.Data.Money1);
            }
        }

        /// <summary>
        /// Alice, raised to the marriage's level by 设置等级 (the level typed, no change of life as the row offers),
        /// proposes to Bob from the chat's role menu: refused while Bob is below it; once Bob's own game-master
        /// command raises him, Alice's client has his new level and the proposal opens.
        /// </summary>
        [Fact]
        public void ANewLevelReachesThePlayersWhoSeeTheRole()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("alice"));
                Assert.True(s.CreateRole("Alice", 2));
                OpenPageTwo(s);
                s.Type(LevelRow + "设置等级/Input", "60");
                s.Click(LevelRow + "设置等级/btn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.Level == 60));

                using (Peer bob = Peer.Enter(s, "bob", "Bobo"))
                {
                    Assert.True(s.RunUntil(() => Global.Data.OtherRoles.ContainsKey(bob.RoleID)));
                    s.Click("UI Root/GUI_MainUI/ChatBox");
                    bob.Game.SpriteSendChat((int)ENUM_ChatChannel.Map, "Bobo", string.Empty, "hello");
                    string item = "UI Root/GUI_CHATUI/TextList/" + bob.RoleID;
                    Assert.True(s.RunUntil(() => null != GameObject.Find(item)));
                    s.Click(item + "/Icon");
                    s.Click("UI Root/GUI_CHATUI/QiuHunBtn");
                    Assert.True(s.Hints().Exists(h => h.Contains(TMLocalization.Get("STR_DUIFANGDENGJIBUZU478"))));
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_RequestMarry));

                    bob.Game.SpriteSendChat(0, string.Empty, string.Empty, "-setlev Bobo 0 60");
                    Assert.True(s.RunUntil(() => 60 == Global.FindRoleDataByID(bob.RoleID).Level));
                    s.Click(item + "/Icon");
                    s.Click("UI Root/GUI_CHATUI/QiuHunBtn");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_RequestMarry));
                }
            }
        }
    }
}
