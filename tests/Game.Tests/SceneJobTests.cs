using AldaRix.GameEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using GameServer;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The jobs on the map: a tap on a sprite (the host's click on SceneObjects/…), another player shown on
    /// the map, and the client reconnecting after its connection drops, against the servers' stand-in.
    /// </summary>
    public class SceneJobTests
    {
        [Fact]
        public void TapOnAnNpcWalksTheRoleThereAndOpensTheNpcDialog()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("tapper"));
                Assert.True(s.CreateRole("Tapper", 0));
                // NPC 1 (村长) at (2400, 3600), the role born at (2600, 3800): 283 away, the dialog opens 200 away
                GSprite npc = null;
                Assert.True(s.RunUntil(() => null != (npc = ObjectsManager.FindSprite(World.NPCRoleIDBase + 1))));
                GSprite leader = Global.Data.GameScene.Leader;
                // 药店老板 (2800, 3300) and 战盟管理员 (3100, 3900) lie outside the game's camera there: not tapped
                Assert.False(HostSettings.Click(s.Find("SceneObjects/NPC" + (World.NPCRoleIDBase + 2))));
                Assert.False(HostSettings.Click(s.Find("SceneObjects/NPC" + (World.NPCRoleIDBase + 33))));

                s.Click("SceneObjects/NPC" + npc.RoleID);
                Assert.NotNull(Global.Data.AutoRoadItemsList);     // on the way
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NPCDialogUI)));
                Assert.Equal("村长", s.Text("UI Root/GUI_NPCDIALOG/Name_Lbl"));
                Assert.InRange(MovingUtils.GetTwoPointDistance(leader.Coordinate, npc.Coordinate), 195, 205);
            }
        }

        [Fact]
        public void AnotherPlayerEnteringTheMapIsShownOnItUntilHeLeaves()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("seer"));
                Assert.True(s.CreateRole("Seer", 0));
                string path;
                using (Peer bob = Peer.Enter(s, "seen", "Bobo"))
                {
                    path = "SceneObjects/Role" + bob.RoleID;
                    Assert.True(s.RunUntil(() => null != GameObject.Find(path)));
                    Assert.Equal("Bobo", Global.Data.OtherRoles[bob.RoleID].RoleName);
                }
                Assert.True(s.RunUntil(() => null == GameObject.Find(path)));
            }
        }

        [Fact]
        public void ClientReconnectsByTheRetryOnceTheServersAnswerAgain()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("cut"));
                Assert.True(s.CreateRole("Cut", 0));
                RoleState role = s.Servers.World.FindRoleByName("Cut");

                s.Servers.Drop();
                // the automatic retries fail; the dialog comes after 12 s
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_ReconnectionUI), 1200));
                Assert.Null(role.Conn);

                s.Servers.Resume();
                s.Click("MainGame/SpecialStage/GUI_ReconnectionUI/ReconnectionPart/ReconnectBtn");
                Assert.True(s.RunUntil(() => null != role.Conn && role.InMap && Global.Data.PlayGame));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_ReconnectionUI));
                Assert.True(GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen());
            }
        }
    }
}
