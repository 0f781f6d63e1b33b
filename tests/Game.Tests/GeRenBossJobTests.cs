using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using RoleState = GameServer.RoleState;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The personal bosses (个人首领) from the main screen's task box: the bosses of GeRenBoss.xml, the one above the
    /// role's level refused; the open one entered, ended by the stand-in's console command with its result, back to
    /// the city; today's entry used, a second is refused.
    /// </summary>
    public class GeRenBossJobTests
    {
        private const string Boss = "UI Root/GUI_GERENBOSS/";

        /// <summary>The chosen boss (the first) entered from the screen, defeated by the stand-in's console command; its result leaves to the city.</summary>
        internal static void DefeatBoss(GameSession s, RoleState role)
        {
            s.Click(Boss + "EnterBtn");
            Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2030 && role.InMap));
            Assert.Equal("ended", s.Servers.World.Command("end " + role.Data.RoleName + " win"));
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
            s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
            Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
        }

        [Fact]
        public void TheOpenPersonalBossIsFoughtOnceADayWithItsResult()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("boss1"));
                Assert.True(s.CreateRole("Slayer", 0));
                RoleState role = s.Servers.World.FindRoleByName("Slayer");
                // the personal bosses' branch task taken on the server: its row stays the way back to the screen
                role.ZhiXianClaimed.Add(6);

                // the bosses: the first open and chosen with today's entry, the second above the role's level
                s.ClickBranchTask(6);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_GeRenBoss));
                Assert.Equal("骷髅王", s.Text(Boss + "BossGrid/1/CopyName"));
                Assert.True(s.Find(Boss + "BossGrid/1/ChooseState").activeSelf);
                Assert.Equal("1/1", s.Text(Boss + "EnterNum"));
                s.Click(Boss + "BossGrid/2");
                Assert.Contains(TMLocalization.Get("STR_DENGJIBUZUWUFA5268"), s.Hints());

                // entered, ended: its result leaves to the city
                DefeatBoss(s, role);

                // today's entry used
                s.ClickBranchTask(6);
                Assert.Equal("0/1", s.Text(Boss + "EnterNum"));
                s.Click(Boss + "EnterBtn");
                Assert.Contains(TMLocalization.Get("STR_JINRICISHUYIYONG5443"), s.Hints());
                s.RunUntil(() => false, 20);
                Assert.Equal(1, role.Data.MapCode);
            }
        }
    }
}
