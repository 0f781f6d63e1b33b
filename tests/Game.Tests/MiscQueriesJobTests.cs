using System;
using System.IO;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using RoleState = GameServer.RoleState;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// What the screens and the activity list's cards ask the servers' stand-in by the way while playing, each
    /// answered as the client reads it and shown where the client shows it: the activity list's 罗兰盛宴 (no
    /// banquet) and 战盟战场 (not open) cards, the devil square's ranking, the new player's notice page once, the
    /// guild entrance of a role without a guild, the cross-server map's operator pages (none).
    /// </summary>
    public class MiscQueriesJobTests
    {
        private const string List = "UI Root/GUI_ACTIVITYBASEUI/RightGrid/ActivityTab";

        /// <summary>Runs the clicks with the console caught; the servers' lines of requests they did not answer.</summary>
        private static string Unanswered(Action clicks)
        {
            StringWriter log = new StringWriter();
            TextWriter output = Console.Out;
            Console.SetOut(log);
            try
            {
                clicks();
            }
            finally
            {
                Console.SetOut(output);
            }
            string unknown = string.Empty;
            foreach (string line in log.ToString().Split('\n'))
            {
                unknown += line.Contains("unknown command") ? line + "\n" : string.Empty;
            }
            return unknown;
        }

        [Fact]
        public void TheActivityCardsAndTheDevilSquareShowWhatTheStandInAnswers()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("misc1"));
                Assert.True(s.CreateRole("Asker", 0));
                RoleState role = s.Servers.World.FindRoleByName("Asker");
                string unknown = Unanswered(() =>
                {
                    // the guild battle not open: who may sign up; no banquet: going there is refused
                    s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                    Assert.True(s.RunUntil(() => TMLocalization.Get("STR_JINMENGZHUKEBAOMING5372") == s.Text(List + "2901/ContentLb")));
                    Assert.True(s.RunUntil(() => null != GameObject.Find(List + "2801/ActivityTabBtn2801")));
                    s.Click(List + "2801/ActivityTabBtn2801");
                    Assert.Contains(TMLocalization.Get("STR_DANGQIANYANHUIMEIYOU5356"), s.Hints());

                    // the devil square's ranking: the role first
                    s.Click(List + "2501/ActivityContentBg");
                    s.RunUntil(() => false, 10);
                    s.Click("UI Root/GUI_ACTIVITYEMOGUANGCHANG/BtnEnter");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2002 && role.InMap));
                    Assert.True(s.RunUntil(() => s.Text("UI Root/GUI_ACTIVITYEMOINFO/Info1/Name").Contains("Asker")));

                    // back in the city: the guild entrance of a role without a guild, then the abyss's map
                    s.Click("UI Root/GUI_ACTIVITYEMOINFO/Btn_Leave");
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                    s.OpenEntrance();
                    s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_ZhanMeng");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamCreate));
                    KuaFuActivityJobTests.ToAbyss(s, role);
                    s.RunUntil(() => false, 10);
                });
                Assert.Equal(string.Empty, unknown);
            }
        }

        [Fact]
        public void TheNewPlayersNoticePageShowsOnceTheFirstMainTaskIsDone()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("misc2"));
                Assert.True(s.CreateRole("Newbie", 0));
                RoleState role = s.Servers.World.FindRoleByName("Newbie");
                Assert.Null(UnityEngine.Object.FindObjectOfType<WebGongGao>());

                // the first main task handed in: the next entry shows the notice page, a later map change leaves it
                s.StopClient();
                role.Data.CompletedMainTaskID = TaskManager.GetFirstMainTaskID();
                s.StartClient();
                Assert.True(s.Login("misc2"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != UnityEngine.Object.FindObjectOfType<WebGongGao>()));
                Assert.True(UnityEngine.Object.FindObjectOfType<WebGongGao>().Visibility);
                Assert.True(role.NewPlayerNoticeShown);
            }
        }
    }
}
