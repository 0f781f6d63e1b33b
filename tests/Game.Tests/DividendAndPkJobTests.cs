/*
 * Drives a client and its server through one GameSession per test to check two screens. In the
 * guild hall, the leader's dividend switch pauses and resumes the dividend, and the server refuses
 * the same request from an ordinary member. On the role screen, the clear-PK controls cannot be
 * reached, and the fortune icon opens its change window. The guild test also owns a second peer in
 * the same guild, and both objects are disposed when the test ends.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Xunit;
using Guild = GameServer.Guild;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The guild hall's dividend switch (战盟信息's FenHongBtn), the role screen's clear-PK panel.
    /// </summary>
    public class DividendAndPkJobTests
    {
        /// <summary>
        /// Path prefix of the guild hall window; the tests join it with child names for Text and
        /// Click.
        /// </summary>
        private const string Hall = "UI Root/GUI_FightTeamHouseNew/";

        [Fact]
        public void TheLeadersSwitchPausesAndResumesTheGuildsDividendAMembersIsRefused()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a =>
            {
                // Alice leads the guild Bob founded, he is a member
                Guild g = s.Servers.World.GetGuild(a.Data.Faction);
                // The founder's ID is read from LeaderRoleID before the next line overwrites it,
                // so these two lines must keep this order.
                RoleState b = s.Servers.World.GetRole(g.LeaderRoleID);
                g.LeaderRoleID = a.RoleID;
                // The chained assignment writes rank 1 to both the server's member table and
                // Alice's own BHZhiWu, so the guild record and the role data agree; Bob gets 5 the
                // same way.
                g.Members[a.RoleID] = a.Data.BHZhiWu = 1;
                g.Members[b.RoleID] = b.Data.BHZhiWu = 5;
            }))
            {
                // Both labels come from the localization table, so the assertions follow whatever
                // text the table holds.
                string running = TMLocalization.Get("STR_JIJINFENHONG5828");
                string paused = TMLocalization.Get("STR_ZANTINGFENHONG5829");
                MarryRedBagJobTests.OpenGuildHall(s);
                // The dividend starts out running, so the first click pauses it.
                Assert.Equal(running, s.Text(Hall + "FenHongIconBtn"));

                s.Click(Hall + "Right/FenHongBtn");
                // The label changes only after the server answers, so the test polls with RunUntil
                // instead of checking right after the click.
                Assert.True(s.RunUntil(() => s.Text(Hall + "FenHongIconBtn") == paused));

                // the member's switch is refused: still paused
                bob.Game.SendData(bob.RoleID + ":" + (int)FenHong_Status.Normal, 1330);
                Assert.Equal("-1070", bob.WaitFor(s, 1330).fields[0]);
                bob.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);
                // A fresh guild-detail query shows the server kept the paused state after refusing
                // Bob.
                Assert.False(Peer.Proto<BangHuiDetailData>(bob.WaitFor(s, 298)).NormalFenHong);

                s.Click(Hall + "Right/FenHongBtn");
                // The leader's second click resumes the dividend.
                Assert.True(s.RunUntil(() => s.Text(Hall + "FenHongIconBtn") == running));
            }
        }

        [Fact]
        public void TheClearPkPanelsButtonsStayInItsClosedPanelAndTheFortuneOpensItsChange()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("pk"));
                Assert.True(s.CreateRole("Hero", 0));
                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JueSe");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));

                // none of them stands on the screen to be clicked
                foreach (string name in new string[] { "RemovePKNumAll_Button", "CloseRemovePK_Button", "ClearPKNeedNum" })
                {
                    // A null from the full-path lookup is the check that neither button nor the
                    // cost label can be found under the open role screen.
                    Assert.Null(HostSettings.Find("UI Root/GUI_NEWROLEUI/" + name));
                }

                // the role's fortune (运势, a new role in no guild) opens its change
                s.Click("UI Root/GUI_NEWROLEUI/YunShiIcon");
                // The new role is in no guild, so clicking the fortune icon must open the change
                // window.
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_FightTeamChangeYunShi)));
            }
        }
    }
}
