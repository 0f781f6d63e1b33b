using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The character's growth screens (meditation, alchemy, the role's points and fruits …), reached from the main
    /// screen's entrance as a player does, against the servers' stand-in; outfits and awakening are in
    /// GrowthStatesJobTests.
    /// </summary>
    public class CharacterJobTests
    {
        private const string Entrance = "UI Root/GUI_UIENTRANCENEW/";
        private const string RoleTabs = "UI Root/GUI_NEWROLEUI/RightAnchor/";

        internal static void ClickEntrance(GameSession s, string button, E_UIWindows_Type screen)
        {
            s.OpenEntrance();
            s.Click(Entrance + button);
            Assert.True(s.RunUntil(() => s.IsOpen(screen)), button);
        }

        [Fact]
        public void MeditationGivesItsTimeAsExperienceOnce()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Monk", r => r.XiuXingSecs = 600);

                ClickEntrance(s, "CenterBtn_MingXiang", E_UIWindows_Type.E_UIWindows_MinXiangUI);
                Assert.Equal(Global.GetTimeStrBySecEx(600), s.Text("UI Root/GUI_XIUXING/XiuXingTime_Lbl"));
                // a second of meditation is a point of experience: 600 takes level 1 to 3 (120, 260 a level: Experience.xml)
                s.Click("UI Root/GUI_XIUXING/LingQuBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.Level == 3));
                Assert.Equal(3, role.Data.Level);
                Assert.Equal(0, role.XiuXingSecs);

                // nothing left to take: the button is gone
                Assert.True(s.RunUntil(() => s.Text("UI Root/GUI_XIUXING/XiuXingTime_Lbl") == Global.GetTimeStrBySecEx(0)));
                Assert.False(s.Find("UI Root/GUI_XIUXING").transform.Find("LingQuBtn").gameObject.activeSelf);
            }
        }

        [Fact]
        public void AlchemyCountsTheGuildMembersWorkAndRefusesOthers()
        {
            using (GameSession s = new GameSession())
            {
                const string count = "UI Root/GUI_ALCHEMY/LianZhiCount_Lbl";
                RoleState role = EntranceScreensBTests.Warrior(s, "Alchemist", r => r.Data.Faction = 7);

                // 炼金 twice: the day's count goes 1, 2
                ClickEntrance(s, "CenterBtn_LianJin", E_UIWindows_Type.E_UIWindows_Alchemy);
                s.Click("UI Root/GUI_ALCHEMY/LianZhiBtn");
                Assert.True(s.RunUntil(() => s.Text(count) == "1"));
                s.Click("UI Root/GUI_ALCHEMY/LianZhiBtn");
                Assert.True(s.RunUntil(() => s.Text(count) == "2"));
                Assert.Equal(2, role.LianZhiCount);

                // out of the guild: the screen shows the day's count, more is refused
                s.StopClient();
                role.Data.Faction = 0;
                s.StartClient();
                Assert.True(s.Login("Alchemist"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
                ClickEntrance(s, "CenterBtn_LianJin", E_UIWindows_Type.E_UIWindows_Alchemy);
                Assert.True(s.RunUntil(() => s.Text(count) == "2"));
                s.Click("UI Root/GUI_ALCHEMY/LianZhiBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_MEIYOUJIARUZHANMENG4640"))));
                Assert.Equal(2, role.LianZhiCount);
            }
        }

        [Fact]
        public void PointsAreAddedWithinTheFreeOnesAndWashedBackForDiamonds()
        {
            using (GameSession s = new GameSession())
            {
                const string panel = RoleTabs + "AddPointPanel/";
                // at level 101 a role has 580 points (80 and 5 a level): 4 are free
                RoleState role = EntranceScreensBTests.Warrior(s, "Pointer", r =>
                {
                    r.Data.Level = 101;
                    r.Strength = 516;
                    r.Data.UserMoney = 150;
                });
                ClickEntrance(s, "CenterBtn_JueSe", E_UIWindows_Type.E_UIWindows_RoleUI);
                s.Click(RoleTabs + "JiaDianBtn");
                Assert.Equal("4", s.Text(panel + "lastPointValue"));

                // 加点: two to strength, confirmed
                s.Click(panel + "PointPropertyGrid/0/_AddBtn");
                s.Click(panel + "PointPropertyGrid/0/_AddBtn");
                s.Click(panel + "tuijianAdd");
                Assert.True(s.RunUntil(() => s.Text(panel + "PointPropertyGrid/0/_BarJinDu") == "518"));
                Assert.Equal("2", s.Text(panel + "lastPointValue"));
                Assert.Equal(518, role.Strength);
                // three to agility: the third is more than is left, two are given
                for (int i = 0; i < 3; i++)
                {
                    s.Click(panel + "PointPropertyGrid/2/_AddBtn");
                }
                Assert.Contains(TMLocalization.Get("STR_JIADIAN_LESSPOINT"), s.Hints());
                s.Click(panel + "tuijianAdd");
                Assert.True(s.RunUntil(() => s.Text(panel + "PointPropertyGrid/2/_BarJinDu") == "22"));
                Assert.Equal("0", s.Text(panel + "lastPointValue"));
                Assert.Equal(22, role.Dexterity);
                // the buttons leave the confirm mode in the next frame
                s.RunUntil(() => false, 2);

                // 洗点 above level MianFeiXiDian (100) costs ClearPointCost (100 diamonds): all points back
                s.Click(panel + "ClearPoint");
                Assert.Equal("100", s.Text(panel + "ClearPointTipPanel/ReduceVal"));
                s.Click(panel + "ClearPointTipPanel/OkBtn");
                Assert.True(s.RunUntil(() => s.Text(panel + "lastPointValue") == "500"));
                Assert.Equal(20, role.Strength);
                Assert.Equal(20, role.Dexterity);
                Assert.Equal(50, role.Data.UserMoney);

                // with 50 diamonds the next wash is refused: the guide to diamonds opens
                s.Click(panel + "ClearPoint");
                s.Click(panel + "ClearPointTipPanel/OkBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                Assert.Equal(50, role.Data.UserMoney);
            }
        }

        [Fact]
        public void AllFreePointsOnOneAttributeAreAddedAfterAnotherAttributeGotNone()
        {
            using (GameSession s = new GameSession())
            {
                const string panel = RoleTabs + "AddPointPanel/";
                // at level 101 a role has 580 points (80 and 5 a level): 4 are free
                RoleState role = EntranceScreensBTests.Warrior(s, "Spender", r =>
                {
                    r.Data.Level = 101;
                    r.Strength = 516;
                });
                ClickEntrance(s, "CenterBtn_JueSe", E_UIWindows_Type.E_UIWindows_RoleUI);
                s.Click(RoleTabs + "JiaDianBtn");
                Assert.Equal("4", s.Text(panel + "lastPointValue"));

                // all four to strength, then one more to agility: none is left for it
                for (int i = 0; i < 4; i++)
                {
                    s.Click(panel + "PointPropertyGrid/0/_AddBtn");
                }
                s.Click(panel + "PointPropertyGrid/2/_AddBtn");
                Assert.Equal("0", s.Text(panel + "lastPointValue"));
                s.Click(panel + "tuijianAdd");
                Assert.True(s.RunUntil(() => 520 == role.Strength));
                Assert.Equal(20, role.Dexterity);
            }
        }

        [Fact]
        public void FruitsRaiseTheirAttributeUpToTheLevelsCap()
        {
            using (GameSession s = new GameSession())
            {
                const string part = RoleTabs + "GuoShiPartUI/";
                const string fruit = part + "GuoShiLiLiangItem/";
                RoleState role = EntranceScreensBTests.Warrior(s, "Fruity", r =>
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 950, GoodsID = (int)eCharacterInfo.ProductionMuscle, GCount = 3, BagIndex = 50 }));
                GoodsData fruits = role.Data.GoodsDataList.Find(g => g.Id == 950);

                // 国士: three strength fruits, none eaten of the 2 that ZhuanShengAddPoint.xml allows below level 400
                ClickEntrance(s, "CenterBtn_JueSe", E_UIWindows_Type.E_UIWindows_RoleUI);
                s.Click(RoleTabs + "GuoShiBtn");
                Assert.Equal("[ffffff]0/2[-]", s.Text(fruit + "_BarJinDu"));
                Assert.Equal("[fff1d4]3[-]", s.Text(part + "LiLiangItemCount"));

                s.Click(fruit + "_UserBtn");
                Assert.True(s.RunUntil(() => s.Text(fruit + "_BarJinDu") == "[ffffff]1/2[-]"));
                s.Click(fruit + "_UserBtn");
                Assert.True(s.RunUntil(() => s.Text(fruit + "_BarJinDu") == "[f9494f]2/2[-]"));
                Assert.True(s.RunUntil(() => s.Text(part + "UpGuoShi/120/ShuXingValue") == "22"));
                Assert.Equal("[fff1d4]1[-]", s.Text(part + "LiLiangItemCount"));
                Assert.Equal(22, role.Strength);
                Assert.Equal(1, fruits.GCount);

                // at the cap the third is refused
                s.Click(fruit + "_UserBtn");
                Assert.Contains(TMLocalization.Get("STR_GUOSHISHIYONGYIDA6670"), s.Hints());
                Assert.Equal(1, fruits.GCount);
                Assert.Equal(22, role.Strength);
            }
        }
    }
}
