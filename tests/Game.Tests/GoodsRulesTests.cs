/*
 * Checks the client's goods rules against a five-item goods table held in the Goods string. Each
 * test builds a RulesWorld from that table and sets fields on world.Role. It then calls
 * GoodsManager, GoodIconManager or EquipAwakenData and asserts on what comes back or on the
 * GoodsData it changed. Every world is disposed through using, so role changes made in one test
 * are discarded with it. The cooldown and end-time tests read the running clock, so they assert
 * ranges or times a minute or a day away rather than exact values.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GoodsRulesTests
    {
        // A potion (category 701) that shares cooldown group 7 with a second one, a ring (category 6)
        // that needs level 50 and the other sex, and a book (category 301) that skips the level gate.
        private const string Goods =
            "<Good ID=\"90001\" Title=\"potion\" Categoriy=\"701\" GoodsColor=\"ffffff\" IconCode=\"90001\" ToLevel=\"1\" ToOccupation=\"-1\" ToSex=\"-1\" UsingNum=\"1\" GridNum=\"99\" GoodsQuality=\"0\" SuitGroup=\"-1\" CDTime=\"30\" PubCDTime=\"20\" ShareGroupID=\"7\" ExecMagic=\"ADD_LIFE,100\" ToType=\"-1\" ToTypeProperty=\"-1\" UsingMode=\"1\" />\n" +
            "<Good ID=\"90002\" Title=\"potion2\" Categoriy=\"701\" GoodsColor=\"ffffff\" IconCode=\"90002\" ToLevel=\"1\" ToOccupation=\"-1\" ToSex=\"-1\" UsingNum=\"1\" GridNum=\"99\" GoodsQuality=\"0\" SuitGroup=\"-1\" CDTime=\"30\" PubCDTime=\"20\" ShareGroupID=\"7\" ExecMagic=\"ADD_LIFE,200\" ToType=\"-1\" ToTypeProperty=\"-1\" UsingMode=\"1\" />\n" +
            "<Good ID=\"90003\" Title=\"scroll\" Categoriy=\"702\" GoodsColor=\"ffffff\" IconCode=\"90003\" ToLevel=\"1\" ToOccupation=\"-1\" ToSex=\"-1\" UsingNum=\"1\" GridNum=\"20\" GoodsQuality=\"0\" SuitGroup=\"-1\" CDTime=\"30\" PubCDTime=\"20\" ShareGroupID=\"8\" ExecMagic=\"GOTO_MAP,1\" ToType=\"-1\" ToTypeProperty=\"-1\" UsingMode=\"1\" />\n" +
            "<Good ID=\"90004\" Title=\"ring\" Categoriy=\"6\" GoodsColor=\"ffffff\" IconCode=\"90004\" ToLevel=\"50\" ToOccupation=\"-1\" ToSex=\"1\" UsingNum=\"1\" GridNum=\"1\" GoodsQuality=\"2\" SuitGroup=\"-1\" ExecMagic=\"\" ToType=\"-1\" ToTypeProperty=\"-1\" UsingMode=\"0\" />\n" +
            "<Good ID=\"90005\" Title=\"book\" Categoriy=\"301\" GoodsColor=\"ffffff\" IconCode=\"90005\" ToLevel=\"50\" ToOccupation=\"-1\" ToSex=\"-1\" UsingNum=\"1\" GridNum=\"1\" GoodsQuality=\"0\" SuitGroup=\"-1\" ExecMagic=\"\" ToType=\"-1\" ToTypeProperty=\"-1\" UsingMode=\"1\" />";

        /// <summary>
        /// The table is handed over under the key "Good". Each caller disposes the world through
        /// using.
        /// </summary>
        private static RulesWorld World()
        {
            return new RulesWorld(new Dictionary<string, string>() { { "Good", Goods } });
        }

        [Fact]
        public void AnIconShowsAPlainStackByItsCountAndANeedAsOwnedOverNeeded()
        {
            using (RulesWorld world = World())
            {
                // This stack of 3 is what the NeedCount checks below read as the owned count. The
                // GoodsData given to the icon there carries no GCount, so the 3 can only come from
                // the bag.
                world.Role.GoodsDataList.Add(new GoodsData() { Id = 11, GoodsID = 90001, GCount = 3, Site = 0 });

                // The root object is kept before the try so the finally block can destroy it even
                // when an assertion throws.
                GoodsIcon icon = GoodIconManager.GetGoodsIcon();
                GameObject root = icon.gameObject;
                try
                {
                    // A bag stack shows its count; a single item shows none.
                    icon.goodsData = new GoodsData() { GoodsID = 90001, GCount = 7 };
                    Assert.Equal("7", icon.GoodsNum.text);
                    Assert.True(icon.GoodsNum.gameObject.activeSelf);
                    icon.goodsData = new GoodsData() { GoodsID = 90001, GCount = 1 };
                    Assert.False(icon.GoodsNum.gameObject.activeSelf);

                    // A cost (as the sweep screens pass it) shows what the bag holds over what is needed,
                    // red and masked while short.
                    icon.goodsData = new GoodsData() { GoodsID = 90001, NeedCount = 5 };
                    Assert.Equal("3/5", icon.GoodsNum.text);
                    Assert.True(icon.GoodsNum.gameObject.activeSelf);
                    Assert.False(icon.IsNeedEnough);
                    Assert.True(icon.ZheZhao.gameObject.activeSelf);

                    icon.goodsData = new GoodsData() { GoodsID = 90001, NeedCount = 2 };
                    Assert.Equal("3/2", icon.GoodsNum.text);
                    Assert.True(icon.IsNeedEnough);
                    Assert.False(icon.ZheZhao.gameObject.activeSelf);
                }
                finally
                {
                    // DestroyImmediate removes the icon at once rather than at the end of a frame,
                    // before the world is disposed.
                    UnityEngine.Object.DestroyImmediate(root);
                }
            }
        }

        [Fact]
        public void AnAwakeningReplyRaisesTheItemsAwakenLevelAndKeepsItsForgeLevel()
        {
            using (RulesWorld world = World())
            {
                // The ring's Id 77 is the database id named in the reply. The other item shares
                // goods id 90004, so only a match by database id reaches the right item.
                GoodsData ring = new GoodsData() { Id = 77, GoodsID = 90004, Forge_level = 9, Using = 1 };
                GoodsData other = new GoodsData() { Id = 78, GoodsID = 90004, Forge_level = 4 };
                // The other item is added first, so a lookup that took the first entry with goods
                // id 90004 would change the wrong item.
                world.Role.GoodsDataList.Add(other);
                world.Role.GoodsDataList.Add(ring);

                // 觉醒结果: result:dbID:awaken level
                EquipAwakenData.CMD_EQUIPAWAKE_Respond(new MUSocketConnectEventArgs() { fields = new string[] { "0", "77", "3" } });

                // The third reply field, 3, becomes EquipAwakeLevel. Forge_level 9 is left as it
                // was, and the unnamed item stays at awaken level 0 and forge level 4.
                Assert.Equal(3, ring.EquipAwakeLevel);
                Assert.Equal(9, ring.Forge_level);
                Assert.Equal(0, other.EquipAwakeLevel);
                Assert.Equal(4, other.Forge_level);
            }
        }

        [Fact]
        public void UseRequirementsPairTypesWithValuesAndTheFirstUnmetOneRefuses()
        {
            using (RulesWorld world = World())
            {
                // These values sit exactly on the limits tested below: task 1000 and money 50.
                world.Role.CompletedMainTaskID = 1000;
                world.Role.UserMoney = 50;

                Assert.True(GoodsManager.CanUseGoodsByExtraTypeProperty("-1", "-1", false));
                // Types and values pair by position: TaskLevel with 1000, UseYuanBao with 50.
                // Equal values pass, while a need of 51 against 50 held refuses. So each
                // requirement is met at "at least".
                Assert.True(GoodsManager.CanUseGoodsByExtraTypeProperty("TaskLevel,UseYuanBao", "1000,50", false));
                Assert.False(GoodsManager.CanUseGoodsByExtraTypeProperty("TaskLevel,UseYuanBao", "1000,51", false));
                // The completed task 1000 is below the 1001 asked for.
                Assert.False(GoodsManager.CanUseGoodsByExtraTypeProperty("TaskLevel", "1001", false));
                // Lists that do not pair up set no requirement; a type the client does not know passes.
                Assert.True(GoodsManager.CanUseGoodsByExtraTypeProperty("TaskLevel,UseYuanBao", "1001", false));
                Assert.True(GoodsManager.CanUseGoodsByExtraTypeProperty("NoSuchType", "99999", false));
            }
        }

        [Fact]
        public void EachWeaponCategoryHasItsOwnName()
        {
            // The expected names come from TMLocalization.Get, so the test holds whatever language
            // is loaded.
            Assert.Equal(TMLocalization.Get("STR_GUN2085"), GoodsManager.GetGoodsNameByCategory((int)ItemCategory.GUN));
            Assert.Equal(TMLocalization.Get("STR_DUN2083"), GoodsManager.GetGoodsNameByCategory((int)ItemCategory.DUN));
        }

        [Fact]
        public void UseChecksSexAndLevelExceptForBooks()
        {
            using (RulesWorld world = World())
            {
                world.Role.RoleSex = 0;
                world.Role.Level = 30;

                // The potion has ToSex -1 and ToLevel 1, so it passes for any sex at level 30.
                Assert.True(GoodsManager.CanUseGoodsAttr(90001));
                Assert.False(GoodsManager.CanUseGoodsAttr(90004));   // other sex
                world.Role.RoleSex = 1;
                Assert.False(GoodsManager.CanUseGoodsAttr(90004));   // level 30 < 50
                world.Role.Level = 50;
                Assert.True(GoodsManager.CanUseGoodsAttr(90004));
                world.Role.Level = 30;
                Assert.True(GoodsManager.CanUseGoodsAttr(90005));    // books skip the level gate
                Assert.False(GoodsManager.CanUseGoodsAttr(424242));  // no such goods
            }
        }

        [Fact]
        public void UsingAnItemCoolsItAndTheBagItemsOfItsShareGroup()
        {
            using (RulesWorld world = World())
            {
                // Two of these goods share group 7 and the third is in group 8. Every one is in
                // the bag, since the group cooldown is said to reach only the bag items of the
                // group.
                world.Role.GoodsDataList.Add(new GoodsData() { Id = 1, GoodsID = 90001, GCount = 2 });
                world.Role.GoodsDataList.Add(new GoodsData() { Id = 2, GoodsID = 90002, GCount = 2 });
                world.Role.GoodsDataList.Add(new GoodsData() { Id = 3, GoodsID = 90003, GCount = 2 });

                // Nothing is cooling before the first AddGoodsCoolDown.
                Assert.False(GoodsManager.GoodsCoolDown(90001));
                GoodsManager.AddGoodsCoolDown(90001);

                Assert.True(GoodsManager.GoodsCoolDown(90001));
                // The remaining ticks of 90001 lie above 20000 and at most 30000. That matches its
                // own CDTime of 30 in milliseconds and rules out the group's 20.
                long left = GoodsManager.GetGoodsCoolDownTicks(90001);
                Assert.InRange(left, 20001, 30000);                   // its own 30 s
                Assert.True(GoodsManager.GoodsCoolDown(90002));       // same group: the group's 20 s
                Assert.InRange(GoodsManager.GetGoodsCoolDownTicks(90002), 1, 20000);
                Assert.False(GoodsManager.GoodsCoolDown(90003));      // other group
            }
        }

        [Fact]
        public void GoodsStringsParseByPositionAndNeedsCountWhatTheBagHolds()
        {
            using (RulesWorld world = World())
            {
                // Two stacks of 90001, 4 and 6, make a bag total of 10.
                world.Role.GoodsDataList.Add(new GoodsData() { Id = 1, GoodsID = 90001, GCount = 4 });
                world.Role.GoodsDataList.Add(new GoodsData() { Id = 2, GoodsID = 90001, GCount = 6 });

                // goods id, count, binding, forge, append level, lucky, excellence
                GoodsData full = GoodsManager.Parse("90004,2,1,5,3,1,0");
                Assert.Equal(90004, full.GoodsID);
                Assert.Equal(2, full.GCount);
                Assert.Equal(1, full.Binding);
                Assert.Equal(5, full.Forge_level);
                Assert.Equal(3, full.AppendPropLev);
                // The seventh field, excellence, is given as 0 and not asserted.
                Assert.Equal(1, full.Lucky);

                // With true the string's count, 12, goes to NeedCount and GCount becomes the bag
                // total, 4 + 6 = 10.
                GoodsData need = GoodsManager.Parse("90001,12", true);
                Assert.Equal(12, need.NeedCount);
                Assert.Equal(10, need.GCount);

                // A list keeps the first entry of each goods id and skips empty parts.
                DictionaryView<int, GoodsData> list = GoodsManager.ParseArray("90001,1||90002,2|90001,9");
                Assert.Equal(2, list.Count);
                Assert.Equal(1, list[90001].GCount);
                Assert.Equal(2, list[90002].GCount);
                // An empty string gives null, not an empty dictionary.
                Assert.Null(GoodsManager.ParseArray(string.Empty));

                // count, goods id, rate (in ten-thousandths); negatives clamp to 0
                ListView<GoodsData> random = GoodsManager.ParseRandomGoodsData("-3,90001,0.25,1,-2");
                Assert.Equal(0, random[0].GCount);
                Assert.Equal(90001, random[0].GoodsID);
                Assert.Equal(2500, random[0].NeedCount);
                Assert.Equal(0, random[0].Forge_level);
            }
        }

        [Fact]
        public void TimedGoodsRunOutAtTheirEndTimeAndUntimedOnesNever()
        {
            // The world is needed only for the goods table and its disposal, so no variable is
            // kept.
            using (World())
            {
                DateTime now = Global.GetCorrectDateTime();
                // Both end times are built from Global.GetCorrectDateTime in the format yyyy-MM-dd
                // HH:mm:ss, one a minute before it and one a day after.
                GoodsData past = new GoodsData() { GoodsID = 90001, Endtime = now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss") };
                GoodsData future = new GoodsData() { GoodsID = 90001, Endtime = now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") };
                // The dummy goods carries no end time. It counts as neither time-limited nor run
                // out.
                GoodsData dummy = GoodsManager.GetDummyGoodsData(90001);

                Assert.True(GoodsManager.IsGoodsTimeOver(past));
                Assert.False(GoodsManager.IsGoodsTimeOver(future));
                Assert.False(GoodsManager.IsTimeLimitGoods(dummy));
                Assert.False(GoodsManager.IsGoodsTimeOver(dummy));
            }
        }
    }
}
