/*
 * Drives one whole arena round through the client's screens. A first role is created and put on
 * the arena's rank list, the client restarts, and a second role challenges it. The fight is ended
 * by a world command, and the result and message screens are clicked away. Back on map 1, a
 * branch-task row must open its screen and a top button must show. Every wait goes through
 * RunUntil, since each step depends on replies that arrive over later ticks.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The arena's way back: the challenge hides the task box and the top buttons; after the fight, back in the city,
    /// the task box's rows open their screens again and the top buttons show.
    /// </summary>
    public class ArenaWayBackJobTests
    {
        [Fact]
        public void AfterAWonArenaFightTheTaskBoxsRowsAndTheTopButtonsAreBackInTheCity()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("holder"));
                Assert.True(s.CreateRole("Holder", 1));
                // Adding the first role's ID to JingJiRanks gives the arena a rank holder, the
                // target of Challenger0 below.
                s.Servers.World.JingJiRanks.Add(s.Servers.World.FindRoleByName("Holder").RoleID);
                // The client stops and starts again before the second role is made.
                s.StopClient();
                s.StartClient();
                RoleState role = KuaFuArenaJobTests.Fighter(s, "Climber");

                KuaFuArenaJobTests.OpenArena(s);
                s.Click("UI Root/GUI_JINGJICHANG/Challenger0/BtnChallenge");
                // A longer bound of 1200 covers the challenge's map change and info window. The
                // task box's bSetVisible must then be false during the fight.
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JingJiChangInfo) && role.InMap, 1200));
                Assert.False(GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.bSetVisible);
                // The world command ends the fight as a win for the challenger and answers
                // "ended".
                Assert.Equal("ended", s.Servers.World.Command("end Climber win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic), 1200));
                s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
                Assert.True(s.RunUntil(() => null != MsgBoxUILogic.Current && MsgBoxUILogic.Current.isOpen()));
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                // Map code 1 on the client, together with the server role being in its map, marks
                // the return to the city.
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));

                // The first branch-task row's click must open its screen again, the JinBiFuBen
                // window.
                s.ClickBranchTask(1);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiFuBen)));
                Assert.True(MainScreenJobTests.Shown("RTopBtn_TiSheng"));
            }
        }
    }
}
