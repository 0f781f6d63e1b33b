using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The castle war's mount and title preview (SystemParams LuoLanAward): the lord guild's leader rides the castle's
    /// mount from it and takes it off; it is taken off her and refused once her guild no longer holds the castle.
    /// </summary>
    public class CastlePreviewJobTests
    {
        private const string Castle = "UI Root/GUI_CastleWarMainUI/";
        private const string Preview = Castle + "PanelAward/";

        private static string UseText(GameSession s)
        {
            return s.Find(Preview + "UseBtn").GetComponent<TMButton>().Label.text;
        }

        [Fact]
        public void TheLordsLeaderRidesTheCastlesMountUntilHerGuildLosesTheCastle()
        {
            using (GameSession s = new GameSession())
            {
                // Alice founds Knights and wins the castle war
                Assert.True(s.Login("alice"));
                Assert.True(s.CreateRole("Alice", 0));
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                PlayFaultsJobTests.FoundOwnGuild(s, alice, "Knights");
                CastleDailyAwardJobTests.OpenCastle(s, TMLocalization.Get("STR_XUWEIYIDAI5026"));
                // the screen's top bar closes it back onto the activity list, whose card opens it again
                s.Click("UI Root/GUI_PUBLICTOP/CloseBtn");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_CastleWarUI));
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic));
                s.Click("UI Root/GUI_ACTIVITYBASEUI/RightGrid/ActivityTab2701/ActivityContentBg");
                Assert.True(s.RunUntil(() => TMLocalization.Get("STR_XUWEIYIDAI5026") == s.Text(Castle + "CastleWarUIRightTitleName")));
                s.Click(Castle + "CastleWarBtnApply");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2024 && alice.InMap));
                // entering the battle takes the screen with its bar; the list does not come back
                Assert.Null(HostSettings.Find("UI Root/GUI_CastleWarMainUI"));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic));
                Assert.Equal("ended", s.Servers.World.Command("end Alice win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode != 2024 && alice.InMap));

                // the mount's preview: mount 101 with her on it, its attributes (占位); ridden and taken off
                CastleDailyAwardJobTests.OpenCastle(s, "Alice");
                s.Click(Castle + "CastleWarUIMountSprite");
                Assert.True(s.RunUntil(() => null != HostSettings.Find(Preview + "CenterRole3DModal/Mount_101/RidePoint/Alice")));
                Assert.EndsWith(":[-] 100", s.Text(Preview + "AttribLabel1"));
                s.Click(Preview + "UseBtn");
                Assert.True(s.RunUntil(() => 101 == Global.Data.roleData.mountsDataV2.UsingSkinID && 101 == alice.Data.mountsDataV2.UsingSkinID));
                Assert.Equal(TMLocalization.Get("STR_Tips_XieXia"), UseText(s));
                s.Click(Preview + "UseBtn");
                Assert.True(s.RunUntil(() => 0 == Global.Data.roleData.mountsDataV2.UsingSkinID && 0 == alice.Data.mountsDataV2.UsingSkinID));
                Assert.Equal(TMLocalization.Get("STR_Tips_ShiYong"), UseText(s));
                // the leader's title (ChengHao.xml 3): its goods' attributes (占位)
                s.Click(Castle + "CastleWarUIFashionSprite");
                Assert.EndsWith("：[-] 200", s.Text(Preview + "AttribLabel1"));

                // Carol's guild takes the castle while Alice rides its mount: taken off; the preview still
                // open, the stand-in refuses the mount; opened again, the preview has no use button
                s.Click(Castle + "CastleWarUIMountSprite");
                s.Click(Preview + "UseBtn");
                Assert.True(s.RunUntil(() => 101 == Global.Data.roleData.mountsDataV2.UsingSkinID));
                using (Peer carol = Peer.Enter(s, "carol", "Carola"))
                {
                    SocialScreensJobTests.FoundGuild(s, carol, "Rooks");
                    CastleDailyAwardJobTests.Wins(s, carol, "Carola");
                    Assert.True(s.RunUntil(() => 0 == Global.Data.roleData.mountsDataV2.UsingSkinID && 0 == alice.Data.mountsDataV2.UsingSkinID));
                    Assert.Equal(TMLocalization.Get("STR_Tips_ShiYong"), UseText(s));
                    s.Click(Preview + "UseBtn");
                    Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_WEIJIHUOBUNENGSHI139"))));
                    Assert.Equal(0, alice.Data.mountsDataV2.UsingSkinID);
                    s.Click(Preview + "CloseBtn");
                    CastleDailyAwardJobTests.OpenCastle(s, "Carola");
                    s.Click(Castle + "CastleWarUIMountSprite");
                    Assert.Null(HostSettings.Find(Preview + "UseBtn"));
                    Assert.Equal(TMLocalization.Get("STR_CHENGWEILUOLANCHENGZHU273"), s.Text(Preview + "NoLabel"));
                }
            }
        }
    }
}
