/*
 * Checks client rules that depend on enum numbers and table codes, each inside a RulesWorld that
 * sets up the client's globals. Where a dictionary is given, it supplies XML rows for the named
 * table (Good, SettingMap). Each test writes Global.Data or the world's role directly and calls
 * the static rule methods, so no screen or server reply is involved.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Rules that rest on the numbers of enums the first commit uses but does not hold: each goes
    /// through the first-commit code with values as the server or a table sends them.
    /// </summary>
    public class EnumNumbersTests
    {
        [Fact]
        public void TheAddPointTipShowsOnlyWhilePointsAreLeft()
        {
            using (RulesWorld world = new RulesWorld())
            {
                HintQueueUILogic hints = new HintQueueUILogic();
                // The tip is keyed by the number of the Charactor wizard type.
                int tip = (int)SystemWizardTypes.Charactor;

                // All ten level-up points are spent: no tip.
                Global.Data.CurrentPropData = new EquipPropsData() { PointsByLevelUp = 10, Strength = 4, Intelligence = 3, Dexterity = 2, Constitution = 1 };
                ActivityTipManager.SetActivityTipItemActive(tip, true);
                hints.OnAttributeChanged();
                Assert.False(ActivityTipManager.IsActive(tip));

                // Three of them are left.
                Global.Data.CurrentPropData.Strength = 1;
                hints.OnAttributeChanged();
                Assert.True(ActivityTipManager.IsActive(tip));
            }
        }

        [Fact]
        public void EquipmentAsksForTheAttributeItNames()
        {
            const string goods =
                "<Good ID=\"91001\" Title=\"robe\" Categoriy=\"1\" ToLevel=\"1\" ToOccupation=\"-1\" ToSex=\"-1\" Intelligence=\"40\" ToType=\"-1\" ToTypeProperty=\"-1\" />\n" +
                "<Good ID=\"91002\" Title=\"boots\" Categoriy=\"4\" ToLevel=\"1\" ToOccupation=\"-1\" ToSex=\"-1\" Dexterity=\"40\" ToType=\"-1\" ToTypeProperty=\"-1\" />";
            using (RulesWorld world = new RulesWorld(new Dictionary<string, string>() { { "Good", goods } }))
            {
                // Intelligence 50 meets the robe's 40; Dexterity 30 plus the time-limited 5 gives
                // 35, short of the boots' 40.
                Global.Data.CurrentPropData = new EquipPropsData() { Intelligence = 50, Dexterity = 30, DexterityLimitTime = 5 };
                Assert.True(GoodsManager.CanUseGoodsAttr(91001));
                // 30 + 5 from a time-limited boost is still short of 40.
                Assert.False(GoodsManager.CanUseGoodsAttr(91002));
                // 30 + 10 = 40 now meets the boots' requirement exactly.
                Global.Data.CurrentPropData.DexterityLimitTime = 10;
                Assert.True(GoodsManager.CanUseGoodsAttr(91002));
            }
        }

        [Fact]
        public void ARingWornOnTheRightHandTakesTheRightRingSlot()
        {
            const string goods = "<Good ID=\"91003\" Title=\"ring\" Categoriy=\"6\" ToLevel=\"1\" ToOccupation=\"-1\" ToSex=\"-1\" />";
            using (RulesWorld world = new RulesWorld(new Dictionary<string, string>() { { "Good", goods } }))
            {
                // For category 6, bag index 0 maps to the left-hand ring slot and 1 to the
                // right-hand one.
                Assert.Equal(EquipGridIndex.JieZhi_ZuoShou, GoodsManager.GetEquipPositionMySelf(new GoodsData() { GoodsID = 91003, BagIndex = 0 }));
                Assert.Equal(EquipGridIndex.JieZhi_YouShou, GoodsManager.GetEquipPositionMySelf(new GoodsData() { GoodsID = 91003, BagIndex = 1 }));
            }
        }

        [Fact]
        public void AStunStopsMovingAndASlowDoesNot()
        {
            using (RulesWorld world = new RulesWorld())
            {
                // Slow alone allows moving. With the stun bit ORed into the same status, moving is
                // refused even though the slow bit is still set.
                world.Role.BuffStatus = (int)BuffStatus.JianSu;
                Assert.True(NewBuffManager.CanMove());
                world.Role.BuffStatus = (int)BuffStatus.XuanYun | (int)BuffStatus.JianSu;
                Assert.False(NewBuffManager.CanMove());
            }
        }

        [Fact]
        public void ACrossServerArenaCountsAsACrossServerMap()
        {
            string maps =
                "<Map ID=\"91101\" Name=\"kf\" MapType=\"" + (int)SceneUIClasses.Challenge_KF + "\" />\n" +
                "<Map ID=\"91102\" Name=\"town\" MapType=\"0\" />";
            using (RulesWorld world = new RulesWorld(new Dictionary<string, string>() { { "SettingMap", maps } }))
            {
                // The role stands in the ordinary town, so a move to 91101 crosses into the
                // cross-server map.
                world.Role.MapCode = 91102;
                Assert.True(Global.isKuaFuMap(91101));
                Assert.False(Global.isKuaFuMap(91102));
                // Going from the town into the cross-server arena leaves the team.
                Assert.True(Global.NeedLeavelTeam(91101));
            }
        }

        [Fact]
        public void AWeddingPricedInCostType40IsPaidInYuanBao()
        {
            using (RulesWorld world = new RulesWorld())
            {
                // Each money field holds a different amount, so each result shows its source: 40
                // reads UserMoney, 50 reads Gold, and 1 and 8 both read Money1.
                world.Role.UserMoney = 1200;
                world.Role.Gold = 300;
                world.Role.Money1 = 77;
                // The wedding table's cost types: 40 YuanBao, 50 bound YuanBao, 1 and 8 gold.
                Assert.Equal(1200, Global.GetRoleOwnNumByMoneyType(40));
                Assert.Equal(300, Global.GetRoleOwnNumByMoneyType(50));
                Assert.Equal(77, Global.GetRoleOwnNumByMoneyType(1));
                Assert.Equal(77, Global.GetRoleOwnNumByMoneyType(8));
            }
        }
    }
}
