using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Gathering and the maps: the main task's gathering (采集草药 1003: the herb, a gathering NPC), the
    /// transfer of skill between two players (传功) with its progress tip, the area map from the minimap, the daily
    /// gathering (物资采集 2001) taken at the guild keeper and gathered from its row in the task box.
    /// </summary>
    public class MapGatherJobTests
    {
        [Fact]
        public void TheGatheringTaskRunsToTheHerbGathersItAndTheServerCountsIt()
        {
            using (GameSession s = new GameSession())
            {
                // a role at the gathering task (the one after visiting the drugstore)
                Assert.True(s.Login("gatherer"));
                Assert.True(s.CreateRole("Gatherer", 0));
                RoleState role = s.Servers.World.FindRoleByName("Gatherer");
                s.StopClient();
                role.Data.Level = 3;
                role.Data.CompletedMainTaskID = 1002;
                role.Data.TaskDataList.Clear();
                role.Data.TaskDataList.Add(new TaskData() { DbID = 9001, DoingTaskID = 1003 });
                s.StartClient();
                Assert.True(s.Login("gatherer"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));

                s.Click("MainGame/NewStage/GUI_MAINLEFTBOX/A|MainTaskInfo");
                // the gathering bar (made when a gathering starts, not one of the registered screens)
                Assert.True(s.RunUntil(() => null != GameUIFrameLogic.GetInstance().m_CaiJiLogic));
                Assert.Equal("采集草药", s.Text("UI Root/GUI_ACTIVITYCaiJiTip/Name"));
                Assert.Equal(0, role.Data.TaskDataList[0].DoingTaskVal1);
                Assert.True(s.RunUntil(() => 1 == role.Data.TaskDataList[0].DoingTaskVal1));
                Assert.True(s.RunUntil(() => 1 == Global.Data.roleData.TaskDataList[0].DoingTaskVal1));
                Assert.Null(GameUIFrameLogic.GetInstance().m_CaiJiLogic);
            }
        }

        [Fact]
        public void AnAcceptedTransferOfSkillShowsItsProgressTipUntilItEnds()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("taught"));
                Assert.True(s.CreateRole("Taught", 0));
                using (Peer bob = Peer.Enter(s, "teacher", "Bobo"))
                {
                    // the other player asks; the request comes as the hint icon
                    ReqChuanGongData ask = new ReqChuanGongData() { ToRoleID = Global.Data.roleData.RoleID, FromRoleID = bob.RoleID };
                    bob.Game.SpriteReqChuanGong(ask);
                    string icon = "UI Root/GUI_HINTQUEUE/BotActivityBtn_2";
                    Assert.True(s.RunUntil(() => TMLocalization.Get("STR_LINGHUNCHUANDAO790") == s.Find(icon).GetComponent<TMButton>().Label.text));
                    s.Click(icon);
                    Assert.True(MsgBoxUILogic.Current.isOpen());
                    Assert.Contains("Bobo", MsgBoxUILogic.Current.Message);
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");

                    // both get the transfer's end; the tip shows its progress and closes at the end (5 s)
                    bob.WaitFor(s, 1414);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_ChuanGong)));
                    Assert.NotNull(Global.Data.roleData.ChuanGongData);
                    Assert.EndsWith("%", s.Text("UI Root/GUI_ChuanGongiTip/ProgressLabel"));
                    Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindow_ChuanGong), 1500));
                }
            }
        }

        [Fact]
        public void RefusingAnOlderTransferOfSkillKeepsTheNewerRequestAsked()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("taught2"));
                Assert.True(s.CreateRole("Taught", 0));
                using (Peer bob = Peer.Enter(s, "teacher2", "Bobo"))
                using (Peer carl = Peer.Enter(s, "teacher3", "Carlo"))
                {
                    // Bobo asks; the box opens on his request; Carlo asks while it is open
                    string icon = "UI Root/GUI_HINTQUEUE/BotActivityBtn_2";
                    bob.Game.SpriteReqChuanGong(new ReqChuanGongData() { ToRoleID = Global.Data.roleData.RoleID, FromRoleID = bob.RoleID });
                    Assert.True(s.RunUntil(() => TMLocalization.Get("STR_LINGHUNCHUANDAO790") == s.Find(icon).GetComponent<TMButton>().Label.text));
                    s.Click(icon);
                    Assert.Contains("Bobo", MsgBoxUILogic.Current.Message);
                    carl.Game.SpriteReqChuanGong(new ReqChuanGongData() { ToRoleID = Global.Data.roleData.RoleID, FromRoleID = carl.RoleID });
                    Assert.True(s.RunUntil(() => 2 == GameUIFrameLogic.GetInstance().m_HintQueueUILogic.HintList2.Count));

                    // Bobo is refused; Carlo's request is still there to answer
                    s.Click("UI Root/GUI_CommonMessageTMNew/Cancel");
                    Assert.True(s.Find(icon).activeInHierarchy);
                    s.Click(icon);
                    Assert.Contains("Carlo", MsgBoxUILogic.Current.Message);
                }
            }
        }
    
        [Fact]
        public void ATransferOfSkillAskedFromTheGuildsMemberListStartsForBothWhenTheOtherAccepts()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                // Bob, the founder, is the levels apart (ChuanDaoJiBieCha) that a transfer asks
                s.Servers.World.GetRole(bob.RoleID).Data.Level = Global.Data.roleData.Level + s.Servers.World.Tables.GetParamInt("ChuanDaoJiBieCha", 0);
                MarryRedBagJobTests.OpenGuildHall(s);
                s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindows_FightTeamManager);
                Transform row = null;
                Assert.True(s.RunUntil(() => null != (row = SocialJobTests.Rows(s, "UI Root/FightTeamRolesUI/ScrollView/RolesGrid").Find(r => r.Find("Lbl_PlayerName").GetComponent<UILabel>().text == "Bobo"))));
                // its button is hooked in its first frame
                EngineLoop.Tick();
                Assert.True(row.Find("ChuangGongBtn").gameObject.activeInHierarchy);
                Assert.True(HostSettings.Click(row.Find("ChuangGongBtn").gameObject));

                // he is asked (her name on his hint) and accepts: both get the transfer's end, her tip shows it
                ReqChuanGongData ask = Peer.Proto<ReqChuanGongData>(bob.WaitFor(s, 1413));
                Assert.Equal("Alice", ask.FromRoleName);
                Assert.Equal(bob.RoleID, ask.ToRoleID);
                ask.Operation = 1;
                bob.Game.SpriteReqChuanGong(ask);
                bob.WaitFor(s, 1414);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_ChuanGong)));
                Assert.NotNull(Global.Data.roleData.ChuanGongData);
            }
        }

        [Fact]
        public void TheMinimapOpensTheAreaMapWhoseTabsOpenTheWorldAndTheDeepMaps()
        {
            using (GameSession s = new GameSession())
            {
                // the login map: no scene exists, its bundle loads as a placeholder and the load is marked done
                Assert.NotNull(Global.Login3DBakMapLoader);
                Assert.Null(CubeApmAgent.loadingLevel);
                Assert.True(s.Login("mapper"));
                Assert.True(s.CreateRole("Mapper", 0));

                s.Click("UI Root/GUI_MainUI/RTopMapNetImage");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_AreaNavigation));
                Assert.Equal("地图说明", s.Text("UI Root/GUI_AREANAVIGATION/MapMode/TitleName"));
                Assert.StartsWith("普通地图\n", s.Text("UI Root/GUI_AREANAVIGATION/MapMode/NorMalMap"));

                // the map screen's tabs: the world map, the deep (cross-server) map
                string tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";
                s.Click(tabs + (int)E_UIWindows_Type.E_UIWindows_MAP);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_MAP));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_AreaNavigation));
                s.Click(tabs + (int)E_UIWindows_Type.E_UIWindow_DeepMineMap);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_DeepMineMap));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_MAP));
            }
        }
    
        [Fact]
        public void TheDailyGatheringFromTheActivityListRunsToTheGuildKeeperWhoseTaskShowsAtOnceAndGathersTheHerb()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("supplier"));
                Assert.True(s.CreateRole("Supplier", 0));
                Assert.True(s.RunUntil(() => Global.CanGetWuZiCaiJiTask));

                // the activity list's card (ActivityAll 801, team 800) opens the gathering screen
                Func<ActivityItem> openCard = () =>
                {
                    s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                    ActivityItem found = null;
                    foreach (ActivityItem item in s.Find("UI Root/GUI_ACTIVITYBASEUI").GetComponentsInChildren<ActivityItem>())
                    {
                        found = item.itemBase is ActivityItemWZCJ ? item : found;
                    }
                    return found;
                };
                Transform card = openCard().transform;
                string path = card.name;
                for (Transform up = card.parent; null != up; up = up.parent)
                {
                    path = up.name + "/" + path;
                }
                s.Click(path + "/ActivityContentBg");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_WuZiCaiJi));
                Assert.Equal("0/1", s.Text("UI Root/GUI_WuZiCaiJi/LastNumValue"));
                // its description and rule (TeShuTaskAward.xml)
                Assert.Equal("每天一次, 在战盟管理员处领取采集任务", s.Text("UI Root/GUI_WuZiCaiJi/DescLb"));
                Assert.Equal("采集草药后回战盟管理员处交任务", s.Text("UI Root/GUI_WuZiCaiJi/HelpLb"));

                // going alone: the screen closes and the role runs to the guild keeper (NPC 33) for the task
                s.Click("UI Root/GUI_WuZiCaiJi/DanRenBtnEnter");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_WuZiCaiJi));
                Assert.Equal(33, Global.Data.TargetNpcID);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NPCDialogUI)));
                Assert.Equal("战盟管理员", s.Text("UI Root/GUI_NPCDIALOG/Name_Lbl"));

                // he offers today's gathering (物资采集, 2001); its line takes it
                Assert.Equal("物资采集", s.Text("UI Root/GUI_NPCDIALOG/Grid/0/Title_Lbl"));
                s.Click("UI Root/GUI_NPCDIALOG/Grid/0");
                Assert.True(s.RunUntil(() => null != Super.GetTaskDataByTaskID(2001)));
                Assert.Contains(2001, s.Servers.World.FindRoleByName("Supplier").Data.TaskDataList.ConvertAll(t => t.DoingTaskID));
                // at once: the task box's row, and today's try taken
                const string Row = "MainGame/NewStage/GUI_MAINLEFTBOX/D|WuZiCaiJiTaskInfo";
                Assert.True(s.RunUntil(() => !Global.CanGetWuZiCaiJiTask && s.Find(Row).activeInHierarchy));
                Assert.Contains("草药", s.Text(Row));
                // the card's screen again: its title is the task's, in its quality's colour (0, white)
                openCard();
                s.Click(path + "/ActivityContentBg");
                Assert.Equal("[ffffff]物资采集[-]", s.Text("UI Root/GUI_WuZiCaiJi/TitleLb"));
                s.Click("UI Root/GUI_WuZiCaiJi/BtnClose");

                // the row runs to the herb and gathers it, as the main task's herb does
                s.Click(Row);
                Assert.True(s.RunUntil(() => null != GameUIFrameLogic.GetInstance().m_CaiJiLogic, 1200));
                Assert.True(s.RunUntil(() => 1 == Super.GetTaskDataByTaskID(2001).DoingTaskVal1, 1200));
                // the herb has no dialog; the row runs back to the keeper, whose line hands it in
                Assert.False(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NPCDialogUI), 30));
                long money = Global.Data.roleData.Money1;
                s.Click(Row);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NPCDialogUI), 1200));
                Assert.Equal("物资采集", s.Text("UI Root/GUI_NPCDIALOG/Grid/0/Title_Lbl"));
                s.Click("UI Root/GUI_NPCDIALOG/Grid/0");
                Assert.True(s.RunUntil(() => null == Super.GetTaskDataByTaskID(2001) && Global.Data.roleData.Money1 > money));
                // the card: today's one try used, not offered again once handed in
                Assert.False(s.RunUntil(() => Global.CanGetWuZiCaiJiTask, 60));
                Assert.Equal("次数:1/1", openCard().itemBase.ContentLb.text);
            }
        }
    }
}
