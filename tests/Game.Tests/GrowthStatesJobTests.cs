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
    /// The growth states a player reaches, from a new role raised by the test panel's game-master rows (level,
    /// gold, 刷物品) as a player does: outfits, inscriptions, the wing, the holy shield, the god head and its
    /// spirit, awakening, the pets' catalogue after entering again, identification; each also once refused.
    /// </summary>
    public class GrowthStatesJobTests
    {
        private const string LevelRow = "UI Root/GUI_F1TESTCODE/Panel2/list2_1/";
        private const string Wing = "UI Root/GUI_CHIBANG/";

        private static RoleState NewRole(GameSession s, string name)
        {
            Assert.True(s.Login(name));
            Assert.True(s.CreateRole(name, 0));
            return s.Servers.World.FindRoleByName(name);
        }

        /// <summary>The test panel's 刷物品: count goods of goodsID into the bag.</summary>
        internal static void GiveGoods(GameSession s, int goodsID, int count)
        {
            int have = GoodsManager.GetTotalGoodsCountByID(goodsID);
            TestPanelJobTests.OpenPageTwo(s);
            s.Type(TestPanelJobTests.GoodsRow + "刷物品/Input", goodsID.ToString());
            s.Type(TestPanelJobTests.GoodsRow + "刷物品/Input[2]", count.ToString());
            s.Click(TestPanelJobTests.GoodsRow + "刷物品/btn");
            Assert.True(s.RunUntil(() => have + count == GoodsManager.GetTotalGoodsCountByID(goodsID)));
        }

        [Fact]
        public void TheWingGotAtItsLevelIsPutOnStarredAndAdvancedWithItsFeathers()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = NewRole(s, "Winged");
                Assert.Null(role.Data.MyWingData);

                // the outfits' wing tab opens at level 40 (SystemOpen.xml's 19): the role set there is given its first wing
                TestPanelJobTests.OpenPageTwo(s);
                s.Type(LevelRow + "设置等级/Input", "40");
                s.Click(LevelRow + "设置等级/btn");
                Assert.True(s.RunUntil(() => null != Global.Data.roleData.MyWingData && 1 == Global.Data.roleData.MyWingData.WingID));
                CharacterJobTests.ClickEntrance(s, "CenterBtn_TuJian", E_UIWindows_Type.E_UIWindows_ChiBangUI);
                Assert.Equal("初阶之翼", s.Text(Wing + "NameLabel"));
                Assert.Equal("1", s.Text(Wing + "LevelLabel"));
                Assert.Equal("0", s.Text(Wing + "StarLabel"));
                Assert.Equal("1000", s.Text(Wing + "StarCostLabel"));
                Assert.Equal("翅膀羽毛 0/1", s.Text(Wing + "JinJieCostLabel"));

                // put on, then a star for 1000 gold (wing_0.xml)
                s.Click(Wing + "PeiDaiBtn");
                Assert.True(s.RunUntil(() => 1 == Global.Data.roleData.MyWingData.Using));
                Assert.False(s.Find(Wing + "PeiDaiBtn").GetComponent<TMButton>().isEnabled);
                s.Click(Wing + "ShengXingBtn");
                Assert.True(s.RunUntil(() => s.Text(Wing + "StarLabel") == "1"));
                Assert.Equal(9000, role.Data.Money1);

                // no feather: the advance refused
                s.Click(Wing + "JinJieBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_SUOXUWUPINSHULIANG4635"))));
                Assert.Equal(1, role.Data.MyWingData.WingID);

                // a feather from the test panel: the second stage, its stars from none, the feather spent
                GiveGoods(s, 1403, 1);
                s.Click(Wing + "JinJieBtn");
                Assert.True(s.RunUntil(() => s.Text(Wing + "LevelLabel") == "2"));
                Assert.Equal("二阶之翼", s.Text(Wing + "NameLabel"));
                Assert.Equal("0", s.Text(Wing + "StarLabel"));
                Assert.Equal("翅膀羽毛 0/2", s.Text(Wing + "JinJieCostLabel"));
                Assert.Equal(2, role.Data.MyWingData.WingID);
                Assert.Equal(0, GoodsManager.GetTotalGoodsCountByID(1403));
            }
        }
    }
}
