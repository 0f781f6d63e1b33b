/*
 * Opens the entrance screens by clicking them as a player would, and checks each screen's labels
 * against the role's data. Warrior logs in, creates a role, edits its server record while the
 * client is stopped, then enters the game again, so every screen reads the edited record. After
 * each action the tests compare both the client's view (Global.Data, GoodsManager) and the
 * server's RoleState, which must agree. The second test calls the game's request methods directly
 * and checks that the server refuses to forge at the top level, with too few stones or with too
 * little gold, leaving both records unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using GameServer;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The screens the main screen's entrance opens (forge/enhance, compose, alchemy, holy shield, god head,
    /// fate), clicked as the player does, against the servers' stand-in.
    /// </summary>
    public class EntranceScreensBTests
    {
        /// <summary>
        /// Path prefixes of the entrance and of the windows whose labels the tests read.
        /// </summary>
        private const string Entrance = "UI Root/GUI_UIENTRANCENEW/";
        private const string QiangHua = "UI Root/GUI_NEWQIANGHUA/";
        private const string HeCheng = "UI Root/GUI_HECHENG/";
        private const string GodHead = "UI Root/GUI_GodHead/";

        /// <summary>
        /// A new warrior whose server record is changed while he is offline, entering the game again.
        /// </summary>
        internal static RoleState Warrior(GameSession s, string name, Action<RoleState> change)
        {
            Assert.True(s.Login(name));
            Assert.True(s.CreateRole(name, 0));
            RoleState role = s.Servers.World.FindRoleByName(name);
            // The client is stopped before change runs, and the login that follows loads the
            // edited record instead of the state the client held from the first login.
            s.StopClient();
            change(role);
            s.StartClient();
            Assert.True(s.Login(name));
            s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
            // Entering is complete once the play zone exists and the global play flag is set.
            Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
            return role;
        }

        /// <summary>Enhancement stones (强化石) in the bag.</summary>
        private static void Stones(RoleState role, int count)
        {
            // One stack of goods 1401 with a fixed database Id and bag slot; only the count varies
            // between tests.
            GoodsData stones = new GoodsData();
            stones.Id = 900;
            stones.GoodsID = 1401;
            stones.GCount = count;
            stones.BagIndex = 50;
            role.Data.GoodsDataList.Add(stones);
        }

        private static GoodsData Worn(RoleState role, int goodsID)
        {
            // Returns the first item with this goods ID that is in use, or null; callers
            // dereference it, relying on the new warrior wearing that item.
            return role.Data.GoodsDataList.Find(g => g.Using > 0 && g.GoodsID == goodsID);
        }

        private static void ClickEntrance(GameSession s, string button, E_UIWindows_Type screen)
        {
            // The entrance is reopened on every call, so screens can be chained; the button name
            // is the assertion message, so a failure names the screen that did not open.
            s.OpenEntrance();
            s.Click(Entrance + button);
            Assert.True(s.RunUntil(() => s.IsOpen(screen)), button);
        }

        [Fact]
        public void EntranceButtonsOpenTheirScreensWithTheRolesData()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Warrior(s, "Forger", r =>
                {
                    // Level 60 opens the fate screen, and god head points 5 and 3 give the 8
                    // refined points checked below.
                    Stones(r, 3);
                    r.Data.Level = 60;
                    r.GodHeadProps[1] = 5;
                    r.GodHeadProps[2] = 3;
                });

                // 炼炉: the worn weapon at +0, the cost to +1 from CQQiangHua.xml (1000 gold, 1 stone)
                ClickEntrance(s, "CenterBtn_LianLu", E_UIWindows_Type.E_UIWindows_LianLuQiangHua);
                Assert.Equal("新手之剑", s.Text(QiangHua + "EquipName_Lbl"));
                Assert.Equal("+0", s.Text(QiangHua + "QiangHuaLevel_Lbl"));
                Assert.Equal("1000", s.Text(QiangHua + "CostMoney_Lbl"));
                Assert.Equal("强化石 3/1", s.Text(QiangHua + "CostStone_Lbl"));
                // The click raises the weapon from +0 to +1. The next cost is 2000 gold and 2
                // stones, and 2 of the 3 stones remain.
                s.Click(QiangHua + "QiangHuaBtn");
                Assert.True(s.RunUntil(() => s.Text(QiangHua + "QiangHuaLevel_Lbl") == "+1"));
                Assert.Equal("2000", s.Text(QiangHua + "CostMoney_Lbl"));
                Assert.Equal("强化石 2/2", s.Text(QiangHua + "CostStone_Lbl"));
                // The client's balance is awaited, and then the server's record is read directly;
                // both must show 9000 after the 1000 cost.
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == 9000));
                Assert.Equal(1, Worn(role, 1101).Forge_level);
                Assert.Equal(9000, role.Data.Money1);

                // 合成: 强化石 from 5 小瓶红药水 (of the new role's 10) and 100 gold, from HeCheng.xml
                ClickEntrance(s, "CenterBtn_HeCheng", E_UIWindows_Type.E_UIWindows_HeCheng_DaoJu);
                Assert.Equal("强化石", s.Text(HeCheng + "GoodsName_Lbl"));
                // Labels read owned/needed: 10 potions held, 5 needed. After composing, 5/5
                // remains and the balance is 9000 - 100 = 8900.
                Assert.Equal("小瓶红药水 10/5", s.Text(HeCheng + "NeedGoods_Lbl"));
                Assert.Equal("100", s.Text(HeCheng + "CostMoney_Lbl"));
                Assert.True(HeChengLogic.CheckCanHeCheng(HeChengLogic.RongHeLogic.RongHe_DAOJU));
                s.Click(HeCheng + "HeChengBtn");
                Assert.True(s.RunUntil(() => s.Text(HeCheng + "NeedGoods_Lbl") == "小瓶红药水 5/5"));
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == 8900));
                // Stones: 3 - 1 used for the forge + 1 composed = 3. The server count is summed
                // over every stack of 1401, so it does not depend on where the new stone is
                // stored.
                Assert.Equal(3, GoodsManager.GetTotalGoodsCountByID(1401));
                Assert.Equal(3, role.Data.GoodsDataList.FindAll(g => g.GoodsID == 1401).Sum(g => g.GCount));
                Assert.Equal(8900, role.Data.Money1);

                // 圣盾: the role's shield 1, opened on entering, its life full at the table's 500
                ClickEntrance(s, "CenterBtn_HolyShield", E_UIWindows_Type.E_UIWindows_HolyShield);
                Assert.Equal("1", s.Text("UI Root/GUI_HOLYSHIELD/ShieldLevel_Lbl"));
                Assert.Equal("500/500", s.Text("UI Root/GUI_HOLYSHIELD/ShieldHP_Lbl"));
                Assert.Equal("0", s.Text("UI Root/GUI_HOLYSHIELD/ShieldExp_Lbl"));

                // 神格: stage 1 of GodHeadRefining.xml (opened on entering), the role's 5 + 3 refined points from the server, each
                // point worth 4 in Divinity.xml
                ClickEntrance(s, "CenterBtn_GodHead", E_UIWindows_Type.E_UIWindows_GodHeadUI);
                // 5 + 3 = 8 points, each worth 4, give 32; the value arrives from the server after
                // the screen opens, so the test polls for it.
                Assert.True(s.RunUntil(() => s.Text(GodHead + "FightingValue_Lbl") == "32"));
                Assert.Equal("1阶", s.Text(GodHead + "FullLevel_Lbl"));
                Assert.Equal(8, GodHeadManager.Instance.GodHeadData.PersonalityCount);
                Assert.Equal("神格总数：8", s.Text(GodHead + "GodHeadCount_Lbl"));

                // 炼金 opens; 缘分 (open from level 60) shows the single role's side
                ClickEntrance(s, "CenterBtn_LianJin", E_UIWindows_Type.E_UIWindows_Alchemy);
                ClickEntrance(s, "CenterBtn_YuanFen", E_UIWindows_Type.E_UIWindows_YuanFenUI);
                YuanFenUILogic yuanFen = s.Screen<YuanFenUILogic>(E_UIWindows_Type.E_UIWindows_YuanFenUI);
                // The role is not married, so only the single side of the fate screen is shown.
                Assert.True(yuanFen.GetGameObject("SingleObj").activeSelf);
                Assert.False(yuanFen.GetGameObject("MarryObj").activeSelf);
            }
        }

        [Fact]
        public void TheServerForgesNoEquipmentAtTheTopNorShortOfStonesOrGold()
        {
            using (GameSession s = new GameSession())
            {
                // Starts with 2 stones and 1600 gold, with the cloth (1201) already at +3, the
                // last level of the table.
                RoleState role = Warrior(s, "Anvil", r => { Stones(r, 2); r.Data.Money1 = 1600; Worn(r, 1201).Forge_level = 3; });
                // The weapon's database Id is kept so the client's copy can be looked up after
                // each reply.
                long weapon = Worn(role, 1101).Id;

                // the cloth at +3, the table's last level
                GameInstance.Game.SpriteQiangHua(Worn(role, 1201).Id);
                // Forging the cloth at its last level brings only the top-level hint.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_YIDADAOQIANGHUASHANG4248"))));
                // the weapon +0 -> +1 (1000 gold, 1 stone), then +2 wants 2 stones of the 1 left
                GameInstance.Game.SpriteQiangHua(weapon);
                // +0 to +1 costs 1000 gold and 1 stone, leaving 600 gold and 1 stone.
                Assert.True(s.RunUntil(() => GoodsManager.GetGoodsDataByDbID(weapon).Forge_level == 1));
                GameInstance.Game.SpriteQiangHua(weapon);
                // +2 wants 2 stones, and only 1 is left, so the server reports missing material.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_CAILIAOBUZU241"))));
                // a stone composed (100 gold): 2 stones, but 500 gold for the 2000 wanted
                GameInstance.Game.SpriteMergeNewGoods(1);
                // Composing costs 100 gold, leaving 500 gold and 2 stones.
                Assert.True(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1401) == 2));
                GameInstance.Game.SpriteQiangHua(weapon);
                // The stones now suffice, but 500 gold is short of the 2000 wanted.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"))));

                // Only the first forge took effect: the weapon stays at +1 and the cloth at +3 on
                // both sides.
                Assert.Equal(1, GoodsManager.GetGoodsDataByDbID(weapon).Forge_level);
                Assert.Equal(1, Worn(role, 1101).Forge_level);
                Assert.Equal(3, Worn(role, 1201).Forge_level);
                Assert.Equal(500, role.Data.Money1);
                Assert.Equal(2, role.Data.GoodsDataList.FindAll(g => g.GoodsID == 1401).Sum(g => g.GCount));
            }
        }
    }
}
