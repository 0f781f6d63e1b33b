using System;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The climbing towers from their cards in the activity list (诸神试炼, 圣天塔, 万魔塔), against the servers' stand-in: the
    /// screen offers the floor after the record, its challenge enters that floor's dungeon, the stand-in's console
    /// command ends it with the settlement and the record goes up a floor; the floors passed are swept once a day.
    /// The warriors' trial (勇者试炼) from its card: level after level until lost, reset once a day.
    /// </summary>
    public class TowerJobTests
    {
        [Fact]
        public void EachTowerIsClimbedFloorByFloorAndSweptOnceADay()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("tower1"));
                Assert.True(s.CreateRole("Climber", 0));
                RoleState role = s.Servers.World.FindRoleByName("Climber");

                // the card, the screen, the label with the floor offered, its challenge button (and the god-head
                // warning's OK where it asks), the tower's map, its first floor's dungeon, its sweep button (and whether a box
                // asks first), the day's sweeps as the stand-in counts them
                object[,] towers =
                {
                    { 101, "UI Root/GUI_ZhuShenShengLian/", "ActivityPanel/BossUIItem1/LevelNumberLb", "ActivityPanel/BtnTiaoZhan", true,
                        2006, 2061, "ActivityPanel/BtnSaoDang", false, (Func<int>)(() => role.Towers[65].sweepTimes) },
                    { 3101, "UI Root/GUI_ShengTianTa/", "NumNow", "ActivityPanel/BtnTeamList", false,
                        2011, 2071, "ActivityPanel/BtnSaoDang", true, (Func<int>)(() => role.Towers[60].sweepTimes) },
                    { 8001, "UI Root/GUI_FuBenWANMOTA/", "NumNow", "ActivityPanel/BtnTeamList", false,
                        2013, 2091, "ActivityPanel/BtnSaoDang", true, (Func<int>)(() => role.WanMoTaSweeps) },
                };
                for (int i = 0; i < towers.GetLength(0); i++)
                {
                    string screen = (string)towers[i, 1];
                    int map = (int)towers[i, 5];
                    int first = (int)towers[i, 6];
                    for (int floor = 1; floor <= 2; floor++)
                    {
                        OpenCard(s, (int)towers[i, 0]);
                        Assert.True(s.RunUntil(() => floor.ToString() == s.Text(screen + towers[i, 2])));
                        Assert.Null(UnityEngine.GameObject.Find(screen + "ActivityPanel/DiffcultItem"));
                        s.Click(screen + towers[i, 3]);
                        if ((bool)towers[i, 4])
                        {
                            s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                        }
                        Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == map && role.InMap), screen + floor);
                        Assert.Equal(first + floor - 1, role.CopyFuBen.ID);

                        Assert.Equal("ended", s.Servers.World.Command("end Climber win"));
                        Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                        s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
                        Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                    }

                    // the two floors passed swept at once (FubenMap.xml: 100 experience a floor), then no sweep is left today
                    OpenCard(s, (int)towers[i, 0]);
                    Assert.True(s.RunUntil(() => "3" == s.Text(screen + towers[i, 2])));
                    s.Click(screen + towers[i, 7]);
                    if ((bool)towers[i, 8])
                    {
                        s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    }
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_SweepResult)));
                    // the floors' awards add up as the result counts through them
                    Assert.True(s.RunUntil(() => "200" == s.Text("UI Root/GUI_SWEEPRESULT/Exp_Lbl")));
                    s.Click("UI Root/GUI_SWEEPRESULT/CloseBtn");
                    TMButton sweep = s.Find(screen + towers[i, 7]).GetComponent<TMButton>();
                    if (sweep.isEnabled)
                    {
                        s.Click(screen + towers[i, 7]);
                        Assert.Contains(TMLocalization.Get("STR_SAODANGCISHUBUZU5279"), s.Hints());
                    }
                    s.RunUntil(() => false, 10);
                    Assert.Equal(1, ((Func<int>)towers[i, 9])());
                }

                // 诸神试炼 climbed to its top (ClimbingTower.xml 65: three floors): the screen opens on the last floor with its
                // sweep, and 回到当前 after a step back brings that floor and its sweep again
                const string Gods = "UI Root/GUI_ZhuShenShengLian/ActivityPanel/";
                OpenCard(s, 101);
                Assert.True(s.RunUntil(() => "3" == s.Text(Gods + "BossUIItem1/LevelNumberLb")));
                s.Click(Gods + "BtnTiaoZhan");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2006 && role.InMap));
                Assert.Equal("ended", s.Servers.World.Command("end Climber win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                OpenCard(s, 101);
                Assert.True(s.RunUntil(() => "3" == s.Text(Gods + "BossUIItem1/LevelNumberLb") && s.Find(Gods + "BtnSaoDang").activeInHierarchy));
                s.Click(Gods + "BtnPrev");
                Assert.True(s.RunUntil(() => "2" == s.Text(Gods + "BossUIItem1/LevelNumberLb")));
                s.Click(Gods + "BtnGoBackToCurrent");
                Assert.True(s.RunUntil(() => "3" == s.Text(Gods + "BossUIItem1/LevelNumberLb")));
                Assert.True(s.Find(Gods + "BtnSaoDang").activeInHierarchy);
            }
        }

        [Fact]
        public void TheTrialGoesOnUntilLostAndIsResetOnceADay()
        {
            const string Card = "UI Root/GUI_ACTIVITYBASEUI/LeftTopGrid/ActivityTab301/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("trial1"));
                Assert.True(s.CreateRole("Warrior", 0));
                RoleState role = s.Servers.World.FindRoleByName("Warrior");
                for (int life = 1; life <= 2; life++)
                {
                    s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                    if (life == 2)
                    {
                        // lost: the card's button resets the trial (once a day), then enters again
                        Assert.True(s.RunUntil(() => TMLocalization.Get("STR_ZHONGZHI5368") == s.Text(Card + "ActivityTabBtn301")));
                        s.Click(Card + "ActivityTabBtn301");
                        Assert.True(s.RunUntil(() => TMLocalization.Get("STR_QIANWANG78") == s.Text(Card + "ActivityTabBtn301")));
                        Assert.Equal(1, role.Brave.RefreshNum);
                    }
                    s.RunUntil(() => false, 10);
                    s.Click(Card + "ActivityTabBtn301");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2023 && role.InMap));
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_YongZheShiLianInfo)));
                    if (life == 1)
                    {
                        // a level won: the result, the next level fought on the same map
                        Assert.Equal("ended", s.Servers.World.Command("end Warrior win"));
                        Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Result) && 1 == YongZheShiLianManager.Inst.CurLevel));
                        s.Click("UI Root/GUI_RESULT/CloseBtn");
                    }
                    Assert.Equal("ended", s.Servers.World.Command("end Warrior lose"));
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Result) && 1 == YongZheShiLianManager.Inst.Data.IsDead));
                    s.Click("UI Root/GUI_RESULT/CloseBtn");
                    s.Click("UI Root/GUI_JINGJICHANGINFO/Btn_Leave");
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                }

                // lost again, today's reset used: the card offers nothing
                s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                s.RunUntil(() => false, 10);
                Assert.Equal("勇者试炼", s.Text(Card + "TitleLb"));
                Assert.Null(UnityEngine.GameObject.Find(Card + "ActivityTabBtn301"));
            }
        }

        /// <summary>From the main screen: the activity button, then the tower's card in the single activities' grid.</summary>
        private static void OpenCard(GameSession s, int id)
        {
            s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
            s.Click("UI Root/GUI_ACTIVITYBASEUI/LeftTopGrid/ActivityTab" + id + "/ActivityContentBg");
            s.RunUntil(() => false, 10);
        }
    }
}
