using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The potion pack (GoodsPack.xml 1301) opened from its tip's 使用 into the bag, kept while its goods do
    /// not fit; the role screen's 加点 tab shows the life cap and, after a level-up, the level's new free points.
    /// </summary>
    public class GiftPackJobTests
    {
        private const string Use = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/Menus/ShiyongIcon";

        [Fact]
        public void APackOpensFromItsTipIntoTheBagOnceItsGoodsFit()
        {
            using (GameSession s = new GameSession())
            {
                // a bag of four cells: 97 red and 97 blue potions (99 a stack), the town scrolls and the pack
                RoleState role = EntranceScreensBTests.Warrior(s, "Opener", r =>
                {
                    r.Data.GoodsDataList.FindAll(g => g.GoodsID == 1001 || g.GoodsID == 1002).ForEach(g => g.GCount = 97);
                    ComposeJobTests.Add(r, 870, 1301, 1);
                    r.Data.BagNum = 4;
                });

                // five of each need two new cells, the pack frees one: kept
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 1301, Use);
                Assert.False(s.RunUntil(() => 0 == GoodsManager.GetTotalGoodsCountByID(1301), 30));
                Assert.Equal(97, GoodsManager.GetTotalGoodsCountByID(1001));
                Assert.NotNull(role.Data.GoodsDataList.Find(g => g.GoodsID == 1301));

                // the scrolls sold, the pack opens
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 1003, "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/Menus/ChushouIcon");
                Assert.True(s.RunUntil(() => 0 == GoodsManager.GetTotalGoodsCountByID(1003)));
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 1301, Use);
                Assert.True(s.RunUntil(() => 102 == GoodsManager.GetTotalGoodsCountByID(1001) && 102 == GoodsManager.GetTotalGoodsCountByID(1002)));
                Assert.Equal(0, GoodsManager.GetTotalGoodsCountByID(1301));
                Assert.Null(role.Data.GoodsDataList.Find(g => g.GoodsID == 1301));
                Assert.Equal(4, role.Data.GoodsDataList.FindAll(g => g.Using <= 0).Count);
            }
        }

        [Fact]
        public void TheAddPointTabShowsTheLifeCapAndALevelUpsFreePoints()
        {
            using (GameSession s = new GameSession())
            {
                const string panel = "UI Root/GUI_NEWROLEUI/RightAnchor/AddPointPanel/";
                GrowthStatesJobTests.NewRole(s, "Leveller");
                CharacterJobTests.ClickEntrance(s, "CenterBtn_JueSe", E_UIWindows_Type.E_UIWindows_RoleUI);
                s.Click("UI Root/GUI_NEWROLEUI/RightAnchor/JiaDianBtn");
                Assert.Equal("1000", s.Text(panel + "PropertyGrid/13/ShuXingValue"));
                Assert.Equal("0", s.Text(panel + "lastPointValue"));

                // two levels at 5 points each, on the open tab
                GrowthStatesJobTests.SetLevel(s, "升级到等级", 3);
                Assert.True(s.RunUntil(() => "10" == s.Text(panel + "lastPointValue")));
            }
        }
    }
}
