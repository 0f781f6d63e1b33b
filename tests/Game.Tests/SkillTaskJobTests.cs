/*
 * Drives skill upgrades and the first main tasks through the client's screens and through direct
 * GameInstance.Game requests. After each action it checks both the client's Global.Data.roleData
 * and the server's RoleState, so every change or refusal is confirmed on both sides. Warrior
 * prepares a role by creating it, changing its server record between StopClient and StartClient,
 * and entering again, so the client loads the changed values at login. Refusals are read from
 * s.Hints() and shown by unchanged server data; Tasks reduces task lists to ids so that list order
 * and count are compared too.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using GameServer;
using Server.Data;
using Server.Tools;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The jobs skills (level a skill up on the skill screen) and tasks (the first main task accepted,
    /// completed at its NPC, awarded and followed by the next), clicked through the client's screens
    /// against the servers' stand-in.
    /// </summary>
    public class SkillTaskJobTests
    {
        private const string Skill = "UI Root/GUI_SKILL/";

        /// <summary>
        /// Reads the server's record; List.Find returns null for a skill the role lacks, and
        /// reading SkillLevel on that would throw.
        /// </summary>
        private static SkillData ServerSkill(RoleState role, int skillID)
        {
            return role.Data.SkillDataList.Find(d => d.SkillID == skillID);
        }

        /// <summary>
        /// A new warrior whose server record is then changed while he is offline (as reaching a level or
        /// spending money would), entering the game again from the role screen.
        /// </summary>
        private static RoleState Warrior(GameSession s, string name, Action<RoleState> change)
        {
            Assert.True(s.Login(name));
            Assert.True(s.CreateRole(name, 0));
            RoleState role = s.Servers.World.FindRoleByName(name);
            s.StopClient();
            change(role);
            s.StartClient();
            Assert.True(s.Login(name));
            s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
            // Both conditions are awaited, so the play zone exists before the caller's first
            // click.
            Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
            return role;
        }

        /// <summary>
        /// ConvertAll keeps list order, so comparing arrays checks order and count as well as the
        /// ids.
        /// </summary>
        private static List<int> Tasks(List<TaskData> list)
        {
            return list.ConvertAll(t => t.DoingTaskID);
        }

        private static string SubmitRefused(string title)
        {
            // The hand-in refusal hint is built from the localized template with the task title
            // substituted, matching the text the client shows.
            return StringUtil.substitute(TMLocalization.Get("STR_TIJIAORENWUSHISHI4773"), new object[] { title });
        }

        private static void OpenSkillScreen(GameSession s)
        {
            s.OpenEntrance();
            s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JiNeng");
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_SkillUI)));
        }

        [Fact]
        public void SkillScreenLevelsTheChosenSkillUpAndRefusesAtTheRoleLevelOrShortOfGold()
        {
            using (GameSession s = new GameSession())
            {
                // Level 3 and 250 gold pay for 1 → 2 (100) and 2 → 3 (110), leaving 40 for the
                // refusal checks.
                RoleState role = Warrior(s, "Skiller", r => { r.Data.Level = 3; r.Data.Money1 = 250; });
                OpenSkillScreen(s);

                // the warrior's skill 110 (旋风斩) at level 1 on the upgrade tab; its cost from SkillLevelUp.xml: NeedJinBi 100
                s.Click(Skill + "UpgradeTab/ButtonWidget2");
                s.Click(Skill + "Pos0/110/110");
                Assert.Equal("旋风斩", s.Text(Skill + "SkillName"));
                Assert.Equal("1", s.Text(Skill + "LevelAdd/0"));
                Assert.Equal("100", s.Text(Skill + "UpgradePanel/CostBox/CostMoney"));

                s.Click(Skill + "UpgradePanel/Upgrade");
                Assert.True(s.RunUntil(() => SkillManager.GetSkillDataByID(110).SkillLevel == 2));
                Assert.Equal("2", s.Text(Skill + "LevelAdd/0"));
                Assert.Equal("110", s.Text(Skill + "UpgradePanel/CostBox/CostMoney"));      // 100 + 10 * 1^2
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == 150));
                // the screen's currency bar shows the gold left
                Assert.Equal("150", s.Text(Skill + "HuoBiTongYong/BangDingJinBi/Label"));
                s.Click(Skill + "UpgradePanel/Upgrade");
                // 150 − 110 = 40 gold left with the skill at level 3.
                Assert.True(s.RunUntil(() => SkillManager.GetSkillDataByID(110).SkillLevel == 3 && Global.Data.roleData.Money1 == 40));

                // at the role's level 3 the screen refuses; the basic attack's 100 is more than the 40 left
                s.Click(Skill + "UpgradePanel/Upgrade");
                Assert.Contains(TMLocalization.Get("STR_YIDADAOZUIGAODENG6722"), s.Hints());
                s.Click(Skill + "UpgradePanel/100");
                Assert.Equal("普通攻击", s.Text(Skill + "SkillName"));
                s.Click(Skill + "UpgradePanel/Upgrade");
                Assert.Contains(TMLocalization.Get("STR_JINBIBUZUWUFA6723"), s.Hints());
                // Being short of gold also opens the guide window.
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                // An always-false condition just lets the session run for 20, so that any late
                // server reply can arrive before the server-side checks; the false result is
                // ignored.
                s.RunUntil(() => false, 20);
                Assert.Equal(3, ServerSkill(role, 110).SkillLevel);
                Assert.Equal(1, ServerSkill(role, 100).SkillLevel);
                Assert.Equal(40, role.Data.Money1);
            }
        }

        [Fact]
        public void TheServerLevelsNoSkillToTheRoleLevelNorWithoutTheGold()
        {
            using (GameSession s = new GameSession())
            {
                // 400 gold: 100 + 110 brings 110 to level 3 with 190 left, then 100 brings the
                // basic attack to level 2 with 90 left.
                RoleState role = Warrior(s, "Thrifty", r => { r.Data.Level = 3; r.Data.Money1 = 400; });
                string atTop = TMLocalization.Get(PandoraKey.STR_YIJINGDADAOZUIGAO4504);
                string noGold = TMLocalization.Get(PandoraKey.STR_MEIYOUZUGOUJINBI4505);

                // one key: 1 -> 2 (100), 2 -> 3 (110), then the role's level 3 stops it, not the gold
                GameInstance.Game.SpriteUpSkillLevel(110, 1);
                Assert.True(s.RunUntil(() => SkillManager.GetSkillDataByID(110).SkillLevel == 3 && Global.Data.roleData.Money1 == 190));
                GameInstance.Game.SpriteUpSkillLevel(110, 0);
                Assert.True(s.RunUntil(() => s.Hints().Contains(atTop)));
                Assert.Equal(3, ServerSkill(role, 110).SkillLevel);

                // the basic attack: 1 -> 2 (100), then 110 is more than the 90 left
                GameInstance.Game.SpriteUpSkillLevel(100, 1);
                Assert.True(s.RunUntil(() => SkillManager.GetSkillDataByID(100).SkillLevel == 2 && Global.Data.roleData.Money1 == 90));
                GameInstance.Game.SpriteUpSkillLevel(100, 0);
                // The basic attack's next step costs 110, more than the 90 left, so the refusal is
                // for gold and the server record stays unchanged.
                Assert.True(s.RunUntil(() => s.Hints().Contains(noGold)));
                Assert.Equal(2, ServerSkill(role, 100).SkillLevel);
                Assert.Equal(90, role.Data.Money1);
            }
        }

        [Fact]
        public void NewRoleHandsItsFirstMainTaskInAtTheVillageHeadAndGetsTheAwardAndTheNextTask()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("tasker"));
                Assert.True(s.CreateRole("Tasker", 0));
                RoleState role = s.Servers.World.FindRoleByName("Tasker");
                // A new role holds only main task 1000.
                Assert.Equal(new[] { 1000 }, Tasks(Global.Data.roleData.TaskDataList).ToArray());

                // the task box's main task (初入大陆, talk to 村长): the role runs to him and his dialog opens
                s.Click("MainGame/NewStage/GUI_MAINLEFTBOX/A|MainTaskInfo");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NPCDialogUI)));
                Assert.Equal("村长", s.Text("UI Root/GUI_NPCDIALOG/Name_Lbl"));
                Assert.Equal("初入大陆", s.Text("UI Root/GUI_NPCDIALOG/Grid/0/Title_Lbl"));
                s.Click("UI Root/GUI_NPCDIALOG/Grid/0");     // the task
                s.Click("UI Root/GUI_NPCDIALOG/Grid/0");     // hand it in

                // The wait ends when 1001 appears; the equality check then shows 1000 was removed
                // rather than kept beside it.
                Assert.True(s.RunUntil(() => Tasks(Global.Data.roleData.TaskDataList).Contains(1001)));
                Assert.Equal(new[] { 1001 }, Tasks(Global.Data.roleData.TaskDataList).ToArray());
                Assert.Contains("小野猪", s.Text("MainGame/NewStage/GUI_MAINLEFTBOX/A|MainTaskInfo"));
                Assert.Contains("(0/5)", s.Text("MainGame/NewStage/GUI_MAINLEFTBOX/A|MainTaskInfo"));
                // the award: 200 experience (level 1 asks 120: level 2 with 80 over) and 500 gold
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == 10500 && Global.Data.roleData.Level == 2));
                Assert.Equal(1000, Global.Data.roleData.CompletedMainTaskID);
                Assert.Equal(new[] { 1001 }, Tasks(role.Data.TaskDataList).ToArray());
                Assert.Equal(1000, role.Data.CompletedMainTaskID);
                Assert.Equal(10500, role.Data.Money1);
                Assert.Equal(2, role.Data.Level);
                Assert.Equal(80, role.Data.Experience);
            }
        }

        [Fact]
        public void TasksAreRefusedTwiceAboveTheRoleLevelOrBeforeTheirTargetIsMet()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("eager"));
                Assert.True(s.CreateRole("Eager", 0));
                RoleState role = s.Servers.World.FindRoleByName("Eager");
                // NPC role ids are offsets from World.NPCRoleIDBase: +1 is the village head who
                // hands out and takes the tasks, +2 the other NPC used for the wrong hand-in.
                int village = World.NPCRoleIDBase + 1;
                int shop = World.NPCRoleIDBase + 2;
                // A hand-in names the held task's DbID, so the first task's DbID is kept for the
                // completions below.
                int first = Global.Data.roleData.TaskDataList[0].DbID;

                GameInstance.Game.SpriteNewTask(village, 1000);              // held already
                GameInstance.Game.SpriteNewTask(village, 1002);              // a level 3 task at level 1
                GameInstance.Game.SpriteCompleteTask(shop, 1000, first);     // talked to nobody, handed in elsewhere
                // Only the hand-in refusal has its own hint to wait for; the unchanged lists on
                // both sides then show all three requests were refused.
                Assert.True(s.RunUntil(() => s.Hints().Contains(SubmitRefused("初入大陆"))));
                Assert.Equal(new[] { 1000 }, Tasks(Global.Data.roleData.TaskDataList).ToArray());
                Assert.Equal(new[] { 1000 }, Tasks(role.Data.TaskDataList).ToArray());

                GameInstance.Game.SpriteCompleteTask(village, 1000, first);
                Assert.True(s.RunUntil(() => Tasks(Global.Data.roleData.TaskDataList).Contains(1001)));
                GameInstance.Game.SpriteNewTask(village, 1000);              // done already
                // The held task's DbID is read again because task 1001 replaced the first one in
                // the list.
                GameInstance.Game.SpriteCompleteTask(village, 1001, Global.Data.roleData.TaskDataList[0].DbID);   // 0 of 5 killed
                Assert.True(s.RunUntil(() => s.Hints().Contains(SubmitRefused("清理野猪"))));
                Assert.Equal(new[] { 1001 }, Tasks(Global.Data.roleData.TaskDataList).ToArray());
                Assert.Equal(new[] { 1001 }, Tasks(role.Data.TaskDataList).ToArray());
                // The money still equals one award, so the refused requests paid nothing.
                Assert.Equal(10500, role.Data.Money1);
            }
        }
    }
}
