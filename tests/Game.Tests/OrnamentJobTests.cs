/*
 * Each test builds a level-10 warrior holding one ornament and opens the ornaments' screen with it
 * in hole 1. It then clicks one action twice: the resources given pay for the first click exactly,
 * and the second finds them spent and is refused. Costs are read from the hole's labels and
 * checked against the client's money and goods after each step. The server's role is checked last,
 * to show the refused click changed nothing. Jeweller takes a callback that sets each test's
 * resources.
 */
using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The ornaments' screen (the entrance's 饰品): a locked hole unlocked, the ornament in a hole levelled up and
    /// starred (ShiPinLevel.xml, ShiPinJinJie.xml), each once refused, against the servers' stand-in.
    /// </summary>
    public class OrnamentJobTests
    {
        private const string Holes = "UI Root/GUI_SHIPINZHUANGPEI/HoleGrid/";

        /// <summary>A warrior at level 10 with a 守护项链 in the bag, on the ornaments' screen with it in hole 1.</summary>
        private static RoleState Jeweller(GameSession s, string name, Action<RoleState> change)
        {
            // The callback runs after the level and the ornament are set, so a test may add to
            // them or override them.
            RoleState role = EntranceScreensBTests.Warrior(s, name, r =>
            {
                r.Data.Level = 10;
                r.Data.GoodsDataList.Add(new GoodsData { Id = 600, GoodsID = 7001, GCount = 1, BagIndex = 50 });
                change(r);
            });
            CharacterJobTests.ClickEntrance(s, "CenterBtn_ShiPin", E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei);
            // Hole4 appearing means the grid of holes is built before hole 1 is clicked.
            Assert.True(s.RunUntil(() => null != UnityEngine.GameObject.Find(Holes + "Hole4")));
            s.Click(Holes + "Hole1");
            Assert.True(s.RunUntil(() => s.Text(Holes + "Hole1/Name_Lbl") == "守护项链"));
            return role;
        }

        [Fact]
        public void ALockedHoleIsUnlockedForGoldAndRefusedShortOfIt()
        {
            using (GameSession s = new GameSession())
            {
                // hole 2 costs 10000 gold, hole 3 20000 (the stand-in's placeholder)
                RoleState role = Jeweller(s, "HoleOpener", r => r.Data.Money1 = 10000);
                // The 10000 given pays for hole 2 exactly, so money drops to 0 and hole 3 at 20000
                // has to be refused.
                s.Click(Holes + "Hole2");
                Assert.True(s.RunUntil(() => !s.Find(Holes + "Hole2").transform.Find("Lock").gameObject.activeSelf));
                Assert.True(s.RunUntil(() => 0 == Global.Data.roleData.Money1));
                s.Click(Holes + "Hole3");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_JINBIBUZUJIESUO473"))));
                Assert.True(s.Find(Holes + "Hole3/Lock").activeSelf);
                // The refusal must leave the server's record of hole 3 closed, not only the lock
                // shown on the client.
                Assert.Equal(0, role.Data.OrnamentHoleInfoList.Find(h => h.nHoleIndex == 3).nOpenState);
            }
        }

        [Fact]
        public void TheOrnamentIsLevelledUpForGoldAndPowderAndRefusedShortOfPowder()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Jeweller(s, "Leveller", r => { r.Data.Money1 = 10000; r.Data.LingWenOfOrnament = 10; });
                // Level 0 costs 1000 gold and 10 powder. The 10 powder given is spent exactly,
                // leaving 9000 gold and 0 powder.
                Assert.Equal("0", s.Text(Holes + "Hole1/Level_Lbl"));
                Assert.Equal("1000", s.Text(Holes + "Hole1/ShengJiJinBi_Lbl"));
                Assert.Equal("10", s.Text(Holes + "Hole1/ShengJiLingWen_Lbl"));
                s.Click(Holes + "Hole1/ShengJiBtn");
                Assert.True(s.RunUntil(() => s.Text(Holes + "Hole1/Level_Lbl") == "1"));
                // The next level's powder cost reads 20, twice the first.
                Assert.Equal("20", s.Text(Holes + "Hole1/ShengJiLingWen_Lbl"));
                Assert.True(s.RunUntil(() => 9000 == Global.Data.roleData.Money1 && 0 == Global.Data.roleData.LingWenOfOrnament));
                // With 0 powder against 20 the second click is refused although there is gold
                // enough, and the server keeps Forge_level 1.
                s.Click(Holes + "Hole1/ShengJiBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_LINGWENBUZUSHENGJI487"))));
                Assert.Equal(1, role.Data.OrnamentGoodsList[0].Forge_level);
            }
        }

        [Fact]
        public void TheOrnamentIsStarredForGoldAndStonesAndRefusedShortOfStones()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Jeweller(s, "Starrer", r =>
                {
                    r.Data.Money1 = 10000;
                    // Item 1404 is the stone the first star costs one of, and this is the only one
                    // in the bag.
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 601, GoodsID = 1404, GCount = 1, BagIndex = 51 });
                });
                Assert.Equal("2000", s.Text(Holes + "Hole1/ShengXingJinBi_Lbl"));
                Assert.Equal("灵石x1", s.Text(Holes + "Hole1/ShengXingGoods_Lbl"));
                s.Click(Holes + "Hole1/ShengXingBtn");
                Assert.True(s.RunUntil(() => s.Text(Holes + "Hole1/Grade_Lbl") == "1"));
                // The next star costs two stones. Gold drops to 10000 − 2000 = 8000, and no stone
                // is left.
                Assert.Equal("灵石x2", s.Text(Holes + "Hole1/ShengXingGoods_Lbl"));
                Assert.True(s.RunUntil(() => 8000 == Global.Data.roleData.Money1 && 0 == GoodsManager.GetTotalGoodsCountByID(1404)));
                // With no stone left the second click is refused, and AppendPropLev stays 1 on the
                // server.
                s.Click(Holes + "Hole1/ShengXingBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_LINGWENBUZUCAOZUO488"))));
                Assert.Equal(1, role.Data.OrnamentGoodsList[0].AppendPropLev);
            }
        }
    }
}
