using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using RoleState = GameServer.RoleState;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The bounty tasks (悬赏) from the main screen's task box: the screen lists XuanShangTask.xml's tasks with today's
    /// free takes; a task taken shows in the task box, is done by defeating its personal boss, handed in for its award;
    /// refused once the free takes are used.
    /// </summary>
    public class XuanShangJobTests
    {
        private const string Panel = "UI Root/GUI_XUANSHANGTASK/";
        private const string TaskBoxRow = "MainGame/NewStage/GUI_MAINLEFTBOX/TaskTable/C|1";

        [Fact]
        public void ABountyIsTakenDoneAndHandedIn()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("bounty1"));
                Assert.True(s.CreateRole("Hunter", 0));
                RoleState role = s.Servers.World.FindRoleByName("Hunter");

                // taken: one free take less, the task in the task box
                s.ClickBranchTask(7);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_XuanShangTask));
                Assert.True(s.RunUntil(() => "3" == s.Text(Panel + "FreeCount") && null != GameObject.Find(Panel + "TaskGrid/1/JieQuBtn")));
                Assert.Equal("击败骷髅王(0/1)", s.Text(Panel + "TaskGrid/1/DesLabel"));
                s.Click(Panel + "TaskGrid/1/JieQuBtn");
                Assert.True(s.RunUntil(() => "2" == s.Text(Panel + "FreeCount") && null == GameObject.Find(Panel + "TaskGrid/1/JieQuBtn")));
                Assert.True(s.RunUntil(() => null != GameObject.Find(TaskBoxRow)));
                s.Click(Panel + "CloseBtn");

                // done: its boss defeated in the personal boss's dungeon; the task box no longer lists it
                s.ClickBranchTask(6);
                GeRenBossJobTests.DefeatBoss(s, role);
                Assert.True(s.RunUntil(() => null == GameObject.Find(TaskBoxRow)));

                // handed in for its award (two potions)
                s.ClickBranchTask(7);
                Assert.True(s.RunUntil(() => null != GameObject.Find(Panel + "TaskGrid/1/LingQuBtn")));
                Assert.Equal("击败骷髅王(1/1)", s.Text(Panel + "TaskGrid/1/DesLabel"));
                int potions = GoodsManager.GetTotalGoodsCountByID(1001);
                s.Click(Panel + "TaskGrid/1/LingQuBtn");
                Assert.True(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1001) == potions + 2 && null == GameObject.Find(Panel + "TaskGrid/1/LingQuBtn")));

                // no free take left: refused
                role.XuanShangFreeCount = 0;
                s.Click(Panel + "TaskGrid/2/JieQuBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_KEJIEQUCISHUBU4485"))));
                Assert.NotNull(GameObject.Find(Panel + "TaskGrid/2/JieQuBtn"));
            }
        }
    }
}
