using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The team dungeons from their cards in the activity list (卡利玛神庙, 狼魂要塞) against the servers' stand-in: the
    /// screen's team entry makes a team for the dungeon, the leader's entry (the team's confirmation) takes it
    /// in, the stand-in's console command ends it with the settlement and the team ends as the role leaves the dungeon;
    /// the day's entries used, the entry is refused.
    /// </summary>
    public class TeamActivityJobTests
    {
        private const string Screen = "UI Root/GUI_ACTIVITYKALIMATEMPLE/";

        [Fact]
        public void TheTempleAndTheFortressAreEnteredAsATeamUpToTheirDailyEntries()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("team1"));
                Assert.True(s.CreateRole("Leader", 0));
                RoleState role = s.Servers.World.FindRoleByName("Leader");

                // the card, its screen, the team target of its first difficulty (TeamTargetList.xml) and the dungeon's map
                object[,] dungeons =
                {
                    { 1501, E_UIWindows_Type.E_UIWindows_KaLiMaUILogic, (int)TeamUIManager.TeamTargetType.KaLiMaEasy, 2021 },
                    { 1, E_UIWindows_Type.E_UIWindwos_WolfSoulUILogic, (int)TeamUIManager.TeamTargetType.WolfSoulEasy, 2022 },
                };
                for (int i = 0; i < dungeons.GetLength(0); i++)
                {
                    int target = (int)dungeons[i, 2];
                    int map = (int)dungeons[i, 3];
                    for (int run = 1; run <= 3; run++)
                    {
                        s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                        s.Click("UI Root/GUI_ACTIVITYBASEUI/LeftTopGrid/ActivityTab" + dungeons[i, 0] + "/ActivityContentBg");
                        Assert.True(s.IsOpen((E_UIWindows_Type)dungeons[i, 1]));
                        s.RunUntil(() => false, 10);
                        if (run == 3)
                        {
                            Assert.Equal("进入次数:2/2", s.Text(Screen + "InfoGrid/Info3/InfoLb"));
                        }

                        // without a team the entry makes one for the dungeon; the leader's entry then takes it in
                        // (the team left by the first dungeon's refused third entry changes its target to the second)
                        bool hadTeam = TeamUIManager.HasTeam;
                        s.Click(Screen + "ActivityPanel/BtnTeamEnter");
                        if (!hadTeam)
                        {
                            Assert.True(s.RunUntil(() => TeamUIManager.HasTeam && TeamUIManager.CurTeamTarget == target));
                            Assert.Equal(1, role.Data.MapCode);
                            s.Click(Screen + "ActivityPanel/BtnTeamEnter");
                        }
                        if (run == 3)
                        {
                            // two entries a day (FuBen.xml): the stand-in refuses the third
                            Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_NINJINRIDEJINRU4337"))));
                            Assert.Equal(1, role.Data.MapCode);
                            s.Click(Screen + "BtnClose");
                            break;
                        }
                        Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == map && role.InMap), dungeons[i, 1] + " " + run);
                        Assert.Equal(target, TeamUIManager.CurTeamTarget);
                        Assert.Equal(run, Global.GetFuBenData(map).EnterNum);

                        Assert.Equal("ended", s.Servers.World.Command("end Leader win"));
                        Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                        s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
                        // back in the city the dungeon's team has ended with its last member's leave
                        Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap && !TeamUIManager.HasTeam));
                        Assert.Equal(0, role.Data.TeamID);
                    }
                }
            }
        }
    }
}
