using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The panels that a running dungeon or activity shows, grouped by activity: each shows what the servers' stand-in
    /// sends from the role's state there (its kills on the map, the gold and experience they bring, the battle's
    /// points and time), entered from the main screen as the player does.
    /// </summary>
    public class ActivityPanelsJobTests
    {
        private const string Base = "UI Root/GUI_RICHANGFUBENBASE/";
        private const string Tab = "UI Root/GUI_RICHANGFUBEN/";

        [Fact]
        public void TheDailyDungeonsPanelsShowTheGoldAndTheExperienceTheKillsBring()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("daily1"));
                Assert.True(s.CreateRole("Daily", 0));
                RoleState role = s.Servers.World.FindRoleByName("Daily");

                // the gold dungeon: its panel counts the gold of each kill (auto-fight starts on entering)
                s.ClickBranchTask(1);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiFuBen)));
                s.Click("UI Root/GUI_ACTIVITYJINGBI/BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 4 && s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiTask)));
                Assert.True(s.RunUntil(() => "0" != s.Text("UI Root/GUI_RICHANGJINBITASK/MoneyLabel"), 3000));
                Assert.Equal(role.CopyMoney.ToString(), s.Text("UI Root/GUI_RICHANGJINBITASK/MoneyLabel"));
                Assert.Equal("ended", s.Servers.World.Command("end Daily lose"));
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && !s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiTask)));

                // the daily dungeons' tab: each with today's entries, its button opens its page
                s.ClickBranchTask(1);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiFuBen)));
                s.Click(Base + "Tab2");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RiChangFuBenUIlogic)));
                Assert.Equal("金币副本", s.Text(Tab + "Row0/Name"));
                Assert.Equal("1/2", s.Text(Tab + "Row0/Times"));
                Assert.Equal("经验副本", s.Text(Tab + "Row1/Name"));
                Assert.Equal("0/2", s.Text(Tab + "Row1/Times"));

                // the experience dungeon: the kills of the map's monsters and the experience they gave
                s.Click(Tab + "Row1/BtnGo");
                Assert.True(s.RunUntil(() => s.Find("UI Root/GUI_ACTIVITYJINGYANINFO/InfoGrid").transform.childCount > 0));
                s.Click("UI Root/GUI_ACTIVITYJINGYANINFO/BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 3 && s.IsOpen(E_UIWindows_Type.E_UIWindows_JingYanTask)));
                Assert.True(s.RunUntil(() => "0/2" == s.Text("UI Root/GUI_RICHANGJINGYANTASK/KillLabel")));
                Assert.True(s.RunUntil(() => "2/2" == s.Text("UI Root/GUI_RICHANGJINGYANTASK/KillLabel"), 3000));
                Assert.Equal("90", s.Text("UI Root/GUI_RICHANGJINGYANTASK/ExpLabel"));
            }
        }
    }
}
