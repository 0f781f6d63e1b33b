using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The dragon's treasure from the task box: a draw's points exchanged for goods on 积分 (BaoZangDuiHuan.xml),
    /// and the draws' goods kept in the treasure's warehouse (delong3) until taken back to the bag, clicked through the
    /// client against the servers' stand-in.
    /// </summary>
    public class DragonPointsJobTests
    {
        private const string Dragon = "UI Root/GUI_DRAGONBAONEW/";
        private const string JiFen = "UI Root/GUI_BAOZANGJIFEN/";

        [Fact]
        public void ADrawsPointsBuyGoodsUpToTheirLimitTooFewPointsGuided()
        {
            using (GameSession s = new GameSession())
            {
                const string Stone = JiFen + "ItemGrid/1401|0/";
                RoleState role = GrowthStatesJobTests.NewRole(s, "PointsBuyer");
                s.ClickBranchTask(10);
                // SystemParams' GetJiFen: 10 points a draw
                Assert.Equal("10", s.Text(Dragon + "GetJiFenOne/0"));
                s.Click(Dragon + "NormalOneBtnBang");
                Assert.True(s.RunUntil(() => 10 == Global.Data.roleData.DigScore));

                s.Click(Dragon + "jifenBtn");
                // only the rows and tabs show, their templates Item and TmpBtn stand hidden
                Assert.Null(GameObject.Find(JiFen + "Item"));
                Assert.Null(GameObject.Find(JiFen + "TmpBtn"));
                Assert.Equal(TMLocalization.Get("STR_BAOZANGDUIHUAN1"), s.Text(JiFen + "BtnGrid/1/Label"));
                Assert.Equal("10", s.Text(JiFen + "CoinCount"));
                Assert.Equal("10", s.Text(Stone + "CoinCount"));
                s.Click(Stone + "DuiHuanBtn");
                Assert.True(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1401) == 1 && "0" == s.Text(JiFen + "CoinCount")));
                Assert.Equal(0, role.Data.DigScore);
                Assert.True(s.Find(Stone + "ShouQing").activeSelf);

                // 20 points, none left: the guide, nothing exchanged
                s.Click(JiFen + "ItemGrid/1003|1/DuiHuanBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide)));
                Assert.Single(role.DigDuiHuanTimes[2]);

                // opened again: its one exchange used, as the stand-in counts it
                s.Click(JiFen + "CloseBtn");
                s.Click(Dragon + "jifenBtn");
                Assert.True(s.RunUntil(() => TMLocalization.Get("STR_DUIHUAN121") == s.Text(Stone + "DuiHuanBtn")));
            }
        }

        [Fact]
        public void TheDrawsGoodsWaitInTheWarehouseUntilTakenBackToTheBag()
        {
            using (GameSession s = new GameSession())
            {
                const string Icon = "UI Root/GUI_CANGKUNEW/GoodsGrid/GoodIcon(Clone)";
                RoleState role = GrowthStatesJobTests.NewRole(s, "Hoarder");
                s.ClickBranchTask(10);
                s.Click(Dragon + "NormalOneBtnBang");
                Assert.True(s.RunUntil(() => "强化石x1" == s.Text(Dragon + "Right/GUI_DRAGONRIGHT/AwardGrid/0/GoodsLabel")));
                Assert.Equal(0, GoodsManager.GetTotalGoodsCountByID(1401));

                s.Click(Dragon + "delong3");
                Assert.True(s.RunUntil(() => null != GameObject.Find(Icon)));
                s.Click(Icon);
                s.Click("UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/Menus/QuhuiIcon");
                Assert.True(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1401) == 1 && null == GameObject.Find(Icon)));
                Assert.Empty(role.DigGoods);
            }
        }
    }
}
