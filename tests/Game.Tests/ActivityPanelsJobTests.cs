/*
 * Drives a GameSession through the activity screens the way a player would, and checks each
 * panel's labels against the role's state kept by s.Servers.World. Each test logs in, creates a
 * role and fetches its RoleState by name. It then clicks UI object paths and polls with RunUntil
 * until a label, a window or the map code changes. Runs are ended with World.Command("end <name>
 * win|lose"), which must answer "ended". Cards are opened through ActivityJobTests.OpenCard, and
 * other roles come from SocialJobTests.Peer. Each session lives in a using block, so it is
 * disposed even when an assertion throws.
 */
using System;
using System.IO;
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
        /// <summary>
        /// Path prefixes for objects under "UI Root": the daily dungeons' base screen with its
        /// tabs, the tab that lists the daily dungeons, and the temple's task panel.
        /// </summary>
        private const string Base = "UI Root/GUI_RICHANGFUBENBASE/";
        private const string Tab = "UI Root/GUI_RICHANGFUBEN/";
        private const string Temple = "UI Root/GUI_JUQINGFUBENTASK/";

        /// <summary>From the main screen: the activity's card, then its screen's entry button.</summary>
        private static void EnterFromCard(GameSession s, string grid, int id, string enter)
        {
            // Waits on nothing after opening the card. Since the predicate is never true, the
            // RunUntil below only lets ten steps pass before the click, and its false result is
            // ignored. Callers confirm the entry themselves by waiting for the map code.
            ActivityJobTests.OpenCard(s, grid, id);
            s.RunUntil(() => false, 10);
            s.Click(enter);
        }

        /// <summary>
        /// The gold run is ended with a loss, yet it still counts as an entry, so the tab shows 1/2
        /// for gold and 0/2 for experience, which has not been entered.
        /// </summary>
        [Fact]
        public void TheDailyDungeonsPanelsShowTheGoldAndTheExperienceTheKillsBring()
        {
            using (GameSession s = new GameSession())
            {
                // Login and CreateRole both return false on failure, and the test stops there. The
                // role looked up afterwards is the server-side state that the client's labels are
                // compared against.
                Assert.True(s.Login("daily1"));
                Assert.True(s.CreateRole("Daily", 0));
                RoleState role = s.Servers.World.FindRoleByName("Daily");

                // the gold dungeon: its panel counts the gold of each kill (auto-fight starts on entering)
                s.ClickBranchTask(1);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiFuBen)));
                s.Click("UI Root/GUI_ACTIVITYJINGBI/BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 4 && s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiTask)));
                // Waits up to 3000 steps for the label to leave "0". The next line then requires
                // the exact server value, so a count that is still climbing at that moment fails
                // the test.
                Assert.True(s.RunUntil(() => "0" != s.Text("UI Root/GUI_RICHANGJINBITASK/MoneyLabel"), 3000));
                Assert.Equal(role.CopyMoney.ToString(), s.Text("UI Root/GUI_RICHANGJINBITASK/MoneyLabel"));
                // Losing ends the run and returns the role to map 1, and the task panel must close
                // before the tab is opened again.
                Assert.Equal("ended", s.Servers.World.Command("end Daily lose"));
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && !s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiTask)));

                // the daily dungeons' tab: each with today's entries, its button opens its page
                s.ClickBranchTask(1);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiFuBen)));
                s.Click(Base + "Tab2");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RiChangFuBenUIlogic)));
                Assert.Equal("金币副本", s.Text(Tab + "Row0/Name"));
                // Row0 and Row1 are read by position, so the test depends on gold being listed
                // before experience.
                Assert.Equal("1/2", s.Text(Tab + "Row0/Times"));
                Assert.Equal("经验副本", s.Text(Tab + "Row1/Name"));
                Assert.Equal("0/2", s.Text(Tab + "Row1/Times"));

                // the experience dungeon: the kills of the map's monsters and the experience they gave
                s.Click(Tab + "Row1/BtnGo");
                // The enter button is only clicked once the info grid has at least one child, so
                // the screen's data has arrived first.
                Assert.True(s.RunUntil(() => s.Find("UI Root/GUI_ACTIVITYJINGYANINFO/InfoGrid").transform.childCount > 0));
                s.Click("UI Root/GUI_ACTIVITYJINGYANINFO/BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 3 && s.IsOpen(E_UIWindows_Type.E_UIWindows_JingYanTask)));
                // Both kill labels share the default limit for 0/2, then up to 3000 steps for
                // auto-fight to reach 2/2. The experience label is read only after both kills, so
                // 90 is the total for the two.
                Assert.True(s.RunUntil(() => "0/2" == s.Text("UI Root/GUI_RICHANGJINGYANTASK/KillLabel")));
                Assert.True(s.RunUntil(() => "2/2" == s.Text("UI Root/GUI_RICHANGJINGYANTASK/KillLabel"), 3000));
                Assert.Equal("90", s.Text("UI Root/GUI_RICHANGJINGYANTASK/ExpLabel"));
            }
        }

        [Fact]
        public void TheDailyDungeonsBranchTaskCountsTheWonRunsAndIsClaimedFromTheTaskBox()
        {
            // Prefix of the task box's row objects; the row for branch task 1 ends in "01".
            const string Row = "MainGame/NewStage/GUI_MAINLEFTBOX/TaskTable/F|";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("branch1"));
                Assert.True(s.CreateRole("Brancher", 0));
                RoleState role = s.Servers.World.FindRoleByName("Brancher");

                // each gold dungeon won moves the daily dungeons' task (ZhiXian.xml 1: two runs)
                for (int run = 1; run <= 2; run++)
                {
                    s.ClickBranchTask(1);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiFuBen)));
                    // The first pass waits one step before the click, and the second waits 400.
                    // The predicate is never true, so the call only uses up its count.
                    s.RunUntil(() => false, run > 1 ? 400 : 1);
                    s.Click("UI Root/GUI_ACTIVITYJINGBI/BtnEnter");
                    // Waits for both sides to agree the role is on map 4: the client's map code
                    // and the server's InMap flag.
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 4 && role.InMap));
                    Assert.Equal("ended", s.Servers.World.Command("end Brancher win"));
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                    s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                    // The task's progress must equal the number of runs won so far, so it reads 1
                    // after the first pass and 2 after the second.
                    Assert.Equal(run, TaskManager.GetTaskOverValue(1));
                }

                // done: its row marked so, its click claims it, and the task box lists it no more
                Assert.True(s.RunUntil(() => null != UnityEngine.GameObject.Find(Row + "01")));
                Assert.Contains("(2/2)", s.Text(Row + "01"));
                s.Click(Row + "01");
                // Claiming is confirmed by the localized hint for that key appearing among the
                // session's hints.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_LINGQUCHENGGONG3149"))));
                // After the claim the row must vanish. The next line also checks the unpadded
                // name, so the row is gone under either form of its name.
                Assert.True(s.RunUntil(() => null == UnityEngine.GameObject.Find(Row + "01")));
                Assert.Null(UnityEngine.GameObject.Find(Row + "1"));
            }
        }

        [Fact]
        public void TheTemplesPanelCountsTheKillsOfItsMonster()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("temple1"));
                Assert.True(s.CreateRole("Templar", 0));
                RoleState role = s.Servers.World.FindRoleByName("Templar");

                // the temple's card: the first entry makes the team, the second takes it in
                EnterFromCard(s, "LeftTopGrid", 1501, "UI Root/GUI_ACTIVITYKALIMATEMPLE/ActivityPanel/BtnTeamEnter");
                // The first click on the team entry only forms a team. The same button is clicked
                // again once HasTeam holds, and that click enters map 2021.
                Assert.True(s.RunUntil(() => TeamUIManager.HasTeam));
                s.Click("UI Root/GUI_ACTIVITYKALIMATEMPLE/ActivityPanel/BtnTeamEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2021 && role.InMap));

                // the map's one spider (MapSettings/2021), killed by auto-fight
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic)));
                Assert.Equal("毒蜘蛛", s.Text(Temple + "MonsterName"));
                // The label starts at 0/1 and has up to 3000 steps to reach 1/1 as auto-fight
                // kills the spider.
                Assert.Equal("0/1", s.Text(Temple + "MonsterNum"));
                Assert.True(s.RunUntil(() => "1/1" == s.Text(Temple + "MonsterNum"), 3000));
            }
        }

        [Fact]
        public void TheTrialsScreenShowsTheLevelsItsResultTheOutcomeAndTheLostRoleComesBackToLife()
        {
            const string Trial = "UI Root/GUI_ACTIVITYWARRIORTEST/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("trial2"));
                Assert.True(s.CreateRole("Trier", 0));
                RoleState role = s.Servers.World.FindRoleByName("Trier");
                // Opening the trial is repeated after the defeat, so it is a shared action. It
                // waits until CurLevelLb is not empty, so the labels hold data and not their blank
                // start.
                Action openTrial = () =>
                {
                    ActivityJobTests.OpenCard(s, "LeftTopGrid", 301);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_YongZheShiLian) && "" != s.Text(Trial + "CurLevelLb")));
                };

                // nothing passed yet, today's reset left; entered from the screen
                openTrial();
                Assert.Equal("0", s.Text(Trial + "CurLevelLb"));
                // The reset count reads 1/1 while today's reset is unused.
                Assert.Equal("1/1", s.Text(Trial + "ResetTimesLb"));
                s.Click(Trial + "EnterBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2023 && role.InMap));

                // a level won, then lost: the result says which
                Assert.Equal("ended", s.Servers.World.Command("end Trier win"));
                // After the win the result window must show WinObj, and it is closed before the
                // loss so that the next wait sees a freshly opened window showing LoseObj.
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Result)));
                Assert.True(s.Find("UI Root/GUI_RESULT/WinObj").activeSelf);
                s.Click("UI Root/GUI_RESULT/CloseBtn");
                Assert.Equal("ended", s.Servers.World.Command("end Trier lose"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Result) && s.Find("UI Root/GUI_RESULT/LoseObj").activeSelf));

                // closing it revives the role where the stand-in puts it (104)
                TextWriter console = Console.Out;
                StringWriter log = new StringWriter();
                Console.SetOut(log);
                try
                {
                    // The leader is first moved to an arbitrary point (1234, 567). The wait can
                    // then only pass once the client moves it to the server's PosX and PosY,
                    // unless the revive point happens to be that same point.
                    Global.Data.GameScene.Leader.Coordinate = new AldaRix.Drawing.Point(1234, 567);
                    s.Click("UI Root/GUI_RESULT/CloseBtn");
                    Assert.True(s.RunUntil(() => Global.Data.GameScene.Leader.Coordinate.X == role.Data.PosX && Global.Data.GameScene.Leader.Coordinate.Y == role.Data.PosY));
                }
                finally
                {
                    Console.SetOut(console);
                }
                // Checked after the console is restored, and the trailing space in the text is
                // part of what is looked for.
                Assert.DoesNotContain("unknown command 104 ", log.ToString());
                // Leaving the trial asks for confirmation, and OK on the common message box brings
                // the role back to map 1.
                s.Click("UI Root/GUI_JINGJICHANGINFO/Btn_Leave");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));

                // the level passed shows; lost, the screen enters no more
                openTrial();
                // One level won shows as both the current and the best level. The loss leaves the
                // enter button disabled.
                Assert.Equal("1", s.Text(Trial + "CurLevelLb"));
                Assert.Equal("1", s.Text(Trial + "MaxLevelLb"));
                Assert.False(s.Find(Trial + "EnterBtn").GetComponent<TMButton>().isEnabled);
            }
        }

        [Fact]
        public void TheBloodCastlesPanelRanksTheRolesByTheirKills()
        {
            const string Ranks = "UI Root/GUI_YONGZHETASK/RankGrid/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("blood1"));
                Assert.True(s.CreateRole("Bloody", 0));
                RoleState role = s.Servers.World.FindRoleByName("Bloody");
                // Enters the blood castle from its card. The server's InMap and the client's map
                // code 2001 must both hold before the ranks are read.
                EnterFromCard(s, "RightGrid", 2401, "UI Root/GUI_ACTIVITYBLOODCASTLEUI/BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2001 && role.InMap));

                // the role alone on the ranks; the castle's spider killed (auto-fight from its icon) brings ten points
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_YongZheTask) && "Bloody" == s.Text(Ranks + "Rank0/Name")));
                Assert.Equal("0", s.Text(Ranks + "Rank0/Score"));
                s.Click("UI Root/GUI_MainUI/TightBotBtnGuajiIcon");
                // The score goes from 0 to 10 after the auto-fight icon is clicked, with up to
                // 3000 steps for the kill.
                Assert.True(s.RunUntil(() => "10" == s.Text(Ranks + "Rank0/Score"), 3000));
            }
        }

        [Fact]
        public void TheArenasReportListsTheChallengeWhichPutsUpTheRivalsGuideWithoutAFault()
        {
            const string Report = "UI Root/GUI_JINGJICHANGREPORT/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("climber2"));
                Assert.True(s.CreateRole("Climber", 0));
                RoleState role = s.Servers.World.FindRoleByName("Climber");
                // The level is raised on the server between StopClient and StartClient, so the
                // next login reads the role with level 30. After login the role is entered from
                // the role-select screen because it already exists.
                s.StopClient();
                role.Data.Level = 30;
                s.StartClient();
                Assert.True(s.Login("climber2"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));

                // the first of the ranks is in the city: challenged, the arena's panel knows him from the start and puts
                // up the guide to him on the arena's map (Decoration.xml 2) without a fault
                using (SocialJobTests.Peer holder = SocialJobTests.Peer.Enter(s, "holder2", "Holder"))
                {
                    // The peer's role ID is put at the head of the arena ranks, so it fills
                    // Challenger0 on the arena screen. The test waits until the client also knows
                    // that role.
                    s.Servers.World.JingJiRanks.Insert(0, holder.RoleID);
                    Assert.True(s.RunUntil(() => Global.Data.OtherRoles.ContainsKey(holder.RoleID)));
                    TextWriter console = Console.Out;
                    StringWriter log = new StringWriter();
                    Console.SetOut(log);
                    try
                    {
                        // Output is captured from opening the arena until ten steps after the
                        // guide locks onto the peer. Any logged message matching the text in the
                        // later assertion fails the test.
                        s.OpenEntrance();
                        s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JingJi");
                        Assert.True(s.RunUntil(() => "Holder" == s.Text("UI Root/GUI_JINGJICHANG/Challenger0/Name")));
                        s.Click("UI Root/GUI_JINGJICHANG/Challenger0/BtnChallenge");
                        // The challenge counts as started only when the client is on the arena map
                        // and the guide's locked sprite is the peer's role ID.
                        Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == GameServer.World.ArenaMapCode && LeaderDecoManager.Inst.LockedSpriteID == holder.RoleID));
                        s.RunUntil(() => false, 10);
                    }
                    finally
                    {
                        Console.SetOut(console);
                    }
                    Assert.DoesNotContain("指令处理时发生异常", log.ToString());
                    // FindObjectOfType returns only an active guide object; the check on
                    // activeSelf then confirms that the guide object itself is shown.
                    Assert.True(UnityEngine.Object.FindObjectOfType<LeaderDeco>().gameObject.activeSelf);

                    // won: the report gives the new rank and the fight
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JingJiChangInfo), 1200));
                    // Waits up to 1200 steps for the arena info panel before ending the fight with
                    // a win. The settlement window's button and the common message's OK then lead
                    // back to map 1.
                    Assert.Equal("ended", s.Servers.World.Command("end Climber win"));
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic), 1200));
                    s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                }
                // The report is opened after the peer is disposed, so its row must come from the
                // recorded fight and not from a role that is still present.
                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JingJi");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_JingJiChang)));
                s.Click("UI Root/GUI_JINGJICHANG/BtnReport");
                Assert.True(s.RunUntil(() => "Holder" == s.Text(Report + "ReportGrid/Report0/Name")));
                // Having beaten the rank-1 holder, the role shows rank 1, and the first report row
                // shows the win with the rank it reached.
                Assert.Equal("1", s.Text(Report + "MyRank"));
                Assert.True(s.Find(Report + "ReportGrid/Report0/Win").activeSelf);
                Assert.Equal("1", s.Text(Report + "ReportGrid/Report0/Rank"));
            }
        }

        /// <summary>
        /// The same enter button path serves all three battle cards, while the panel paths differ:
        /// one for the ice-fire and iron-blood battles, one for the dragon battle.
        /// </summary>
        [Fact]
        public void TheBattlesPanelsShowTheSidesPointsAndTheTimeToTheFight()
        {
            const string Screen = "UI Root/GUI_ACTIVITYBINGHUO/BtnEnter";
            const string Info = "UI Root/GUI_WANGZHEXIAGUINFO/";
            const string Dragon = "UI Root/GUI_DRAGONBATTLEINFO/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("battle1"));
                Assert.True(s.CreateRole("Fighter", 0));
                RoleState role = s.Servers.World.FindRoleByName("Fighter");

                // the ice-fire and the iron-blood battles: their panel asks the time to the fight and the points
                // (30098/30099, 30094/30095): the role alone on the ice side, no points yet, the bosses whole
                foreach (int card in new[] { 1101, 100901 })
                {
                    EnterFromCard(s, "LeftBottomGrid", card, Screen);
                    // The card number is passed as the failure message, so a failing pass names
                    // its card. ActivityTeam >= 0 means the server has put the role on a side.
                    Assert.True(s.RunUntil(() => role.ActivityTeam >= 0 && role.InMap && "100%" == s.Text(Info + "progress2")), card.ToString());
                    Assert.Equal("0", s.Text(Info + "RoleInfoVal2"));
                    // int.Parse throws if the label is not a plain number. The count must lie in
                    // 1..BattleWaitSecs, so a label of 0 or one above the server's wait fails.
                    int toFight = int.Parse(s.Text(Info + "TimeLb"));
                    Assert.InRange(toFight, 1, GameServer.World.BattleWaitSecs);
                    s.Click(Info + "Btn_Leave");
                    // Leaving asks for confirmation. Both battles must return the role to map 1
                    // before the next card is tried, or the second pass would start on the wrong
                    // map.
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap), card.ToString());
                }

                // the dragon battle: its panel has the sides' points and numbers, the time to the fight and today's
                // battles left; the end clears the field
                EnterFromCard(s, "LeftBottomGrid", 6002, Screen);
                // Waits until the ice side counts one role (the test's own) and one battle is left
                // today; the fire side and the role's score stay at 0.
                Assert.True(s.RunUntil(() => role.InMap && "1" == s.Text(Dragon + "IceNumLb") && "1" == s.Text(Dragon + "LastTimeLb")));
                Assert.Equal("0", s.Text(Dragon + "FireNumLb"));
                Assert.Equal("0", s.Text(Dragon + "MyScoreLb"));
                Assert.InRange(int.Parse(s.Text(Dragon + "BeginTimeLb")), 1, GameServer.World.BattleWaitSecs);
                Assert.Equal("ended", s.Servers.World.Command("end Fighter win"));
                // After the end command the state label must read "4", polled with the default
                // limit.
                Assert.True(s.RunUntil(() => "4" == s.Text(Dragon + "StateLb")));
            }
        }

        [Fact]
        public void TheTemplesOfIllusionPanelShowsBothSidesPointsAndTheEnd()
        {
            const string Info = "UI Root/GUI_HUANYINGSIYUANINFO/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("illusion1"));
                Assert.True(s.CreateRole("Seer", 0));
                RoleState role = s.Servers.World.FindRoleByName("Seer");
                // KuaFuActivityJobTests.ToAbyss runs before the card opens, and
                // KuaFuActivityJobTests.OpenCard is used for it instead of
                // ActivityJobTests.OpenCard.
                KuaFuActivityJobTests.ToAbyss(s, role);
                KuaFuActivityJobTests.OpenCard(s, 3801);
                s.Click("UI Root/GUI_ACTIVITYHUANYINGSIYUAN/BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2019 && role.InMap));

                // the panel asks the battle (30047): no points on either side yet; the end shows on it
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_HuanYingSiYuanInfo) && "0" == s.Text(Info + "KillLb")));
                Assert.Equal("0", s.Text(Info + "BlueScoreLb"));
                Assert.Equal("0", s.Text(Info + "RedScoreLb"));
                Assert.Equal("0", s.Text(Info + "MyScoreLb"));
                Assert.Equal("ended", s.Servers.World.Command("end Seer win"));
                // The state label shows the number of the battle state, so the expected text is
                // EndFight cast to int and turned to a string.
                Assert.True(s.RunUntil(() => ((int)BattleStates.EndFight).ToString() == s.Text(Info + "StateLb")));
            }
        }

        [Fact]
        public void TheAngelTemplesPanelShowsTheTimeLeftItAsks()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("angel1"));
                Assert.True(s.CreateRole("Angel", 0));
                RoleState role = s.Servers.World.FindRoleByName("Angel");
                // the card shows its boss (AngelTemple.xml), its rules' tip closed; the top bar's close leads back to the list
                ActivityJobTests.OpenCard(s, "RightGrid", 5001);
                // Ten steps pass before the card is read. PanelTip must not be found, and since
                // GameObject.Find skips inactive objects, a hidden tip passes.
                s.RunUntil(() => false, 10);
                Assert.Equal("毒蜘蛛", s.Text("UI Root/GUI_AngelPalace/MonsterNameLabel"));
                Assert.Null(UnityEngine.GameObject.Find("UI Root/GUI_AngelPalace/PanelTip"));
                s.Click("UI Root/GUI_PUBLICTOP/CloseBtn");
                // Checked right after the click without polling, so the close must take effect
                // within the click: the activity list stays open and the temple screen is closed.
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) && !s.IsOpen(E_UIWindows_Type.E_UIWindows_AngelPalaceUI));

                // entered from the card again: the list stays closed on the temple's map
                EnterFromCard(s, "RightGrid", 5001, "UI Root/GUI_AngelPalace/BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2005 && role.InMap));
                // Entering from the card must leave the activity list closed once the role is on
                // map 2005.
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic));

                // the panel asks its time (827): the activity's ten minutes from the entry
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo) && null != s.Find("UI Root/GUI_ACTIVITYEMOINFO/title")
                    && s.Text("UI Root/GUI_ACTIVITYEMOINFO/title").Contains(":")));
                string[] time = s.Text("UI Root/GUI_ACTIVITYEMOINFO/title").Split(':');
                // Uses the last two colon-separated parts. The last two characters of the
                // second-to-last part are the minutes, and the last part is the seconds. For a
                // title like "Time 09:58" this gives 9*60+58 = 598. The result must be within the
                // 30 seconds up to BattleFightSecs.
                int left = int.Parse(time[time.Length - 2].Substring(time[time.Length - 2].Length - 2)) * 60 + int.Parse(time[time.Length - 1]);
                Assert.InRange(left, GameServer.World.BattleFightSecs - 30, GameServer.World.BattleFightSecs);
            }
        }

        [Fact]
        public void TheEliteBossesListTheFieldBossesWithTheirDefeaters()
        {
            const string Boss = "UI Root/GUI_JINGYINGBOSS/BossGrid/Boss701/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("elite1"));
                Assert.True(s.CreateRole("Hunter", 0));
                RoleState role = s.Servers.World.FindRoleByName("Hunter");
                // Opening the boss list is repeated after the kill. It waits until the Boss701
                // entry shows its boss name, so the row's data has arrived.
                Action openElite = () =>
                {
                    ActivityJobTests.OpenCard(s, "RightGrid", 4301);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JingYingBoss) && "魔王" == s.Text(Boss + "Name")));
                };

                // the world boss (ActivityAll.xml 701, its boss 9001 in BossInfo.xml), not defeated
                openElite();
                Assert.Equal("1", s.Text(Boss + "Level"));
                // Before any defeat the killer label is empty, and the level label reads 1.
                Assert.Equal("", s.Text(Boss + "Killer"));
                s.Click("UI Root/GUI_JINGYINGBOSS/CloseBtn");

                // defeated by the role on its map: its name and the time it comes back
                EnterFromCard(s, "RightGrid", 701, "UI Root/GUI_WORLDBOSS/BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2016 && role.InMap));
                Assert.Equal("ended", s.Servers.World.Command("end Hunter win"));
                // Ten steps are given for the win to reach the server's boss record before the
                // list is opened again; the killer is then polled until it shows the role's name.
                s.RunUntil(() => false, 10);
                openElite();
                Assert.True(s.RunUntil(() => "Hunter" == s.Text(Boss + "Killer")));
                Assert.Equal("20:00", s.Text(Boss + "NextTime"));
            }
        }

        [Fact]
        public void TheVipBossesPanelShowsItsAltarsWithTheBossesAliveThere()
        {
            const string Altar = "UI Root/GUI_ACTIVITYVIP/AltarGrid/Altar3501/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("vip1"));
                Assert.True(s.CreateRole("Patron", 0));

                // the altar of ActivityAll.xml 3501: its VIP level and price; the boss alive on its map (879)
                ActivityJobTests.OpenCard(s, "LeftTopGrid", 3501);
                // Waits for the VIP screen and a boss count of 1 on the altar before reading its
                // name, VIP level and price.
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_VipActivityUIlogic) && "1" == s.Text(Altar + "BossNum")));
                Assert.Equal("VIP首领", s.Text(Altar + "Name"));
                Assert.Equal("1", s.Text(Altar + "NeedVip"));
                Assert.Equal("100", s.Text(Altar + "NeedGoods"));

                // its button opens the altar chosen
                s.Click(Altar + "BtnGo");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_BossJiTan)));
                // The altar screen that opens must be set to the ID of the altar row clicked.
                Assert.Equal(3501, s.Screen<ActivityBossAltarUILogic>(E_UIWindows_Type.E_UIWindows_BossJiTan).CurrentID);
            }
        }

        [Fact]
        public void TheVipDungeonIsEnteredFromItsCardAtItsVipLevelAndItsPanelCountsTheKills()
        {
            const string Item = "UI Root/GUI_VIPFUBEN/ItemGrid/5301/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("vipdungeon1"));
                Assert.True(s.CreateRole("Noble", 0));
                RoleState role = s.Servers.World.FindRoleByName("Noble");
                // Opening the VIP dungeon is repeated after the VIP change, waiting until item
                // 5301 shows its dungeon name.
                Action openVip = () =>
                {
                    ActivityJobTests.OpenCard(s, "LeftTopGrid", 5301);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_VIPFuBenUIlogic) && "VIP副本" == s.Text(Item + "CopyName")));
                };

                // below its VIP level (ActivityAll.xml 5301): the condition shown, no entry
                openVip();
                // Below the VIP level the condition object is shown and the enter button is
                // disabled.
                Assert.True(s.Find(Item + "OpenTiaoJianObj").activeSelf);
                Assert.False(s.Find(Item + "EnterBtn").GetComponent<TMButton>().isEnabled);
                s.StopClient();
                // VIP level 1 is set on the server while the client is stopped. After the new
                // login the role is entered from the role-select screen, as in the arena test.
                role.Data.VIPLevel = 1;
                s.StartClient();
                Assert.True(s.Login("vipdungeon1"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));

                // at VIP 1: entered (FuBen.xml 5301, its map's scene VIPFuBen); the panel counts the spider's kill
                openVip();
                Assert.True(s.Find(Item + "EnterBtn").GetComponent<TMButton>().isEnabled);
                s.Click(Item + "EnterBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2026 && role.InMap));
                // The task panel first shows 0/1 kills for the spider and has up to 3000 steps to
                // reach 1/1.
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_VIPFuBenTaskLogic) && "0/1" == s.Text("UI Root/GUI_VIPFUBENTASK/MonsterNum")));
                Assert.Equal("毒蜘蛛", s.Text("UI Root/GUI_VIPFUBENTASK/MonsterName"));
                Assert.True(s.RunUntil(() => "1/1" == s.Text("UI Root/GUI_VIPFUBENTASK/MonsterNum"), 3000));
            }
        }

        [Fact]
        public void TheTowersFloorPanelCountsDownTheMonstersLeftToKill()
        {
            const string Spider = "UI Root/GUI_LEVELPT/MonsterGrid/Monster102/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("tower2"));
                Assert.True(s.CreateRole("Tower", 0));
                RoleState role = s.Servers.World.FindRoleByName("Tower");
                // On this card the team list button is the one that leads onto map 2013.
                EnterFromCard(s, "LeftTopGrid", 8001, "UI Root/GUI_FuBenWANMOTA/ActivityPanel/BtnTeamList");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2013 && role.InMap));

                // the floor's one spider (MapSettings/2013) to kill (882), then none left once auto-fight kills it
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_LevelPT) && "1" == s.Text(Spider + "Num")));
                Assert.Equal("毒蜘蛛", s.Text(Spider + "Name"));
                Assert.True(s.RunUntil(() => "0" == s.Text(Spider + "Num"), 3000));
            }
        }

        [Fact]
        public void TheCastleWarsPanelCountsEachGuildsRolesInTheCastleAndTheTowersOwner()
        {
            const string Info = "UI Root/GUI_CASTLEWARINFO/";
            using (GameSession s = new GameSession())
            using (SocialJobTests.Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                // The test's own role is found by the client's RoleID, since its name is not known
                // here.
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);

                // the castle war's card, its enter button (a guild's member, during the battle: SiegeWarfare.xml)
                ActivityJobTests.OpenCard(s, "RightGrid", 2701);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CastleWarUI)));
                // Forty steps pass after the castle war screen opens before its apply button is
                // clicked.
                s.RunUntil(() => false, 40);
                s.Click("UI Root/GUI_CastleWarMainUI/CastleWarBtnApply");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2024 && alice.InMap));

                // the guild alone in the castle, the tower its; a second of its members comes in
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CastleWarInfoUI) && "1" == s.Text(Info + "RoleGrid/Role0/Count")));
                Assert.Equal("Knights", s.Text(Info + "RoleGrid/Role0/BHName"));
                Assert.Equal("Knights", s.Text(Info + "LongTaOwner"));
                // The peer's client enters the castle war itself. It calls LuoLanChengZhan(1),
                // waits for 108 through WaitFor on this session, then starts play, after which the
                // row's count must reach 2.
                bob.Game.LuoLanChengZhan(1);
                bob.WaitFor(s, 108);
                bob.Game.StartPlayGame();
                Assert.True(s.RunUntil(() => "2" == s.Text(Info + "RoleGrid/Role0/Count")));
            }
        }
    }
}
