using RoleState = GameServer.RoleState;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The personal boss (个人首领) fought by a role in a team: its settlement shows as it does for a role with no team.
    /// </summary>
    public class TeamBossSettlementJobTests
    {
        [Fact]
        public void ARoleInATeamGetsThePersonalBossSettlement()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("bossteam1"));
                Assert.True(s.CreateRole("Teamer", 0));
                RoleState role = s.Servers.World.FindRoleByName("Teamer");

                // a team of her own for 经验副本, from the team screen
                SocialJobTests.CreateTeam(s, SocialJobTests.ExpDungeon);
                Assert.True(role.Data.TeamID > 0);

                // the personal boss from the task box, defeated: its settlement, back to the city
                s.ClickBranchTask(6);
                GeRenBossJobTests.DefeatBoss(s, role);
            }
        }
    }
}
