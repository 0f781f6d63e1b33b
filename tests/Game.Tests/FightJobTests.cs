using System;
using System.Diagnostics;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;
using World = GameServer.World;

namespace Game.Tests
{
    /// <summary>
    /// Fighting on the map: the main task's boars (清理野猪, 1001, on 仙踪林) killed by auto-fight and by taps, the
    /// task handed in and the chain on to the herb; the blows, deaths and rebirths as the servers' stand-in
    /// sends them to the players on the map.
    /// </summary>
    public class FightJobTests
    {
        private const string MainTask = "MainGame/NewStage/GUI_MAINLEFTBOX/A|MainTaskInfo";
        private const string Guaji = "UI Root/GUI_MainUI/TightBotBtnGuajiIcon";
        private const string AttackIcon = "UI Root/GUI_MainUI/SkillIcons/SkillIcon0";
        private const int Boar = 101;

        /// <summary>The main task, from the task box to its NPC's dialog, where its line is clicked twice (the task, hand in).</summary>
        private static void HandIn(GameSession s, string npc)
        {
            s.Click(MainTask);
            Assert.True(s.RunUntil(() => npc == s.Text("UI Root/GUI_NPCDIALOG/Name_Lbl"), 3000));
            s.Click("UI Root/GUI_NPCDIALOG/Grid/0");
            s.Click("UI Root/GUI_NPCDIALOG/Grid/0");
        }

        private static TaskData Task(int taskID)
        {
            return Super.GetTaskDataByTaskID(taskID);
        }

        /// <summary>A boar alive on the map, as the client has it.</summary>
        private static MonsterData LiveBoar()
        {
            foreach (MonsterData md in Global.Data.SystemMonsters.Values)
            {
                if (md.ExtensionID == Boar && md.LifeV > 0)
                {
                    return md;
                }
            }
            return null;
        }

        /// <summary>A blow of the client's role takes a second from its last (the attack's interval).</summary>
        private static void NextBlow(GameSession s)
        {
            Stopwatch watch = Stopwatch.StartNew();
            s.RunUntil(() => watch.ElapsedMilliseconds > 1100, 100000);
        }

        /// <summary>A blow the table's boar takes from the role: its warrior's mean attack less the boar's defence (Monster.xml 5).</summary>
        private static int Blow()
        {
            double min = Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.PhysicAttackMin);
            double max = Global.GetCurrentRoleProp((int)ePropType.EErCiPro, (int)ExtProp.PhysicAttackMax);
            return (int)((min + max) / 2) - 5;
        }

        [Fact]
        public void NewRoleKillsTheBoarsByAutoFightAndByTapsHandsTheTaskInAndGoesOnToTheHerb()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("fighter"));
                Assert.True(s.CreateRole("Fighter", 0));
                RoleState role = s.Servers.World.FindRoleByName("Fighter");
                HandIn(s, "村长");
                Assert.True(s.RunUntil(() => null != Task(1001)));
                double experience = Global.Data.roleData.Experience;

                // the boars' task from the task box: over the teleport to 仙踪林, where the role fights on its own
                s.Click(MainTask);
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2 && Global.IsAutoFighting(), 3000));
                Assert.True(PlayZone.GetInstance().autoFightSprite.gameObject.activeSelf);
                Assert.True(s.RunUntil(() => 2 == Task(1001).DoingTaskVal1, 3000));
                Assert.Contains("(2/5)", s.Text(MainTask));
                Assert.Equal(experience + 2 * 30, Global.Data.roleData.Experience);

                // the guaji icon stops it (the stand-in does not start it again)
                s.Click(Guaji);
                Assert.False(PlayZone.GetInstance().autoFightSprite.gameObject.activeSelf);
                NextBlow(s);
                Assert.False(Global.IsAutoFighting());

                // a tap locks a boar, the attack icon hits it: its life falls, the second blow kills it
                MonsterData boar = LiveBoar();
                s.Click("SceneObjects/Monster" + boar.RoleID);
                Assert.Equal(boar.RoleID, Global.LockedSpriteID);
                s.Click(AttackIcon);
                Assert.True(s.RunUntil(() => boar.LifeV < boar.MaxLifeV));
                Assert.Equal(boar.MaxLifeV - Blow(), boar.LifeV);
                NextBlow(s);
                s.Click(AttackIcon);
                Assert.True(s.RunUntil(() => !Global.Data.SystemMonsters.ContainsKey(boar.RoleID) && 3 == Task(1001).DoingTaskVal1));

                // the icon again: auto-fight kills the other two; the level the next task asks is reached
                s.Click(Guaji);
                Assert.True(PlayZone.GetInstance().autoFightSprite.gameObject.activeSelf);
                Assert.True(s.RunUntil(() => 5 == Task(1001).DoingTaskVal1, 3000));
                Assert.Equal(5, role.Data.TaskDataList[0].DoingTaskVal1);

                // handed in at the village head (the run back stops the fight); the drugstore's task, then the herb
                HandIn(s, "村长");
                Assert.True(s.RunUntil(() => null != Task(1002)));
                Assert.False(Global.IsAutoFighting());
                HandIn(s, "药店老板");
                Assert.True(s.RunUntil(() => null != Task(1003)));
                s.Click(MainTask);
                Assert.True(s.RunUntil(() => null != GameUIFrameLogic.GetInstance().m_CaiJiLogic, 3000));
                Assert.True(s.RunUntil(() => 1 == role.Data.TaskDataList[0].DoingTaskVal1 && 1 == Task(1003).DoingTaskVal1));
            }
        }

        [Fact]
        public void OthersOnTheMapSeeTheBlowsAndTheDeathTheDeadTakeNoBlowAndComeBackInTheirTime()
        {
            using (GameSession s = new GameSession())
            {
                // Alice (this client) and Bob on 仙踪林
                Assert.True(s.Login("alice"));
                Assert.True(s.CreateRole("Alice", 0));
                using (Peer bob = Peer.Enter(s, "bob", "Bobo"))
                {
                    bob.Game.SendData(bob.RoleID + ":0:2:0:0:0", 108);
                    bob.WaitFor(s, 108);
                    bob.Game.StartPlayGame();
                    RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                    MarryRedBagJobTests.Reenter(s, alice, a => a.Data.MapCode = 2);
                    Assert.True(s.RunUntil(() => null != LiveBoar()));
                    MonsterData boar = LiveBoar();
                    Action hit = () => GameInstance.Game.SendData(DataHelper.ObjectToBytes(new SpriteMagicCodeData()
                    {
                        roleID = alice.RoleID, mapCode = 2, magicCode = 100, attackRoleID = boar.RoleID,
                    }), 122);

                    // Bob sees her cast and the boar's life fall, then its death and its leaving
                    hit();
                    Assert.Equal(100, ((SpriteMagicCodeData)bob.WaitFor(s, 122).objectData).magicCode);
                    SpriteInjuredData blow = (SpriteInjuredData)bob.WaitFor(s, 103).objectData;
                    Assert.Equal(alice.RoleID, blow.attackerRoleID);
                    Assert.Equal(boar.RoleID, blow.injuredRoleID);
                    Assert.Equal(boar.MaxLifeV - Blow(), blow.injuredRoleLife);
                    hit();
                    bob.WaitFor(s, 103, e => ((SpriteInjuredData)e.objectData).injuredRoleLife == 0);
                    Assert.Equal(boar.RoleID.ToString(), bob.WaitFor(s, 112).fields[0]);
                    Assert.True(s.RunUntil(() => !Global.Data.SystemMonsters.ContainsKey(boar.RoleID)));
                    double experience = alice.Data.Experience;

                    // dead, it takes no blow and gives nothing
                    hit();
                    s.RunUntil(() => false, 30);
                    Assert.Equal(experience, alice.Data.Experience);
                    Assert.False(Global.Data.SystemMonsters.ContainsKey(boar.RoleID));

                    // its time over, the next blow on the map brings it back for both, at full life
                    Stopwatch watch = Stopwatch.StartNew();
                    s.RunUntil(() => watch.Elapsed.TotalSeconds > World.MonsterRebornSeconds, 100000);
                    hit();
                    Assert.Equal(boar.MaxLifeV, Peer.Proto<MonsterData>(bob.WaitFor(s, 107, e => Peer.Proto<MonsterData>(e).RoleID == boar.RoleID)).LifeV);
                    Assert.True(s.RunUntil(() => Global.Data.SystemMonsters.ContainsKey(boar.RoleID)));
                }
            }
        }
    }
}
