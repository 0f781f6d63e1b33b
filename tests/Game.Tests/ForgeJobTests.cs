/*
 * Drives the forge and jewellery screens end to end through a GameSession, clicking named UI
 * objects and polling with RunUntil until the client reflects each server reply. The path helpers
 * and OpenForgeTab turn a click path into a UI object path, and Listed and PutIn work the
 * inheritance screen's equipment list. Each assertion is made on both sides: the client's copy
 * through GoodsManager or Global.Data, and the role's own records through the RoleState returned
 * at setup. A step only works once the screen that the previous step opened is showing, so the
 * click order inside each test matters.
 */
using System;
using System.Collections.Generic;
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
    /// The forge's screens (炼炉 and its tabs), reached from the main screen's entrance as a player does,
    /// against the servers' stand-in.
    /// </summary>
    public class ForgeJobTests
    {
        /// <summary>
        /// Path prefixes that are joined with child names to reach UI objects; each of them ends
        /// where the appended name must start.
        /// </summary>
        private const string Entrance = "UI Root/GUI_UIENTRANCENEW/";
        /// <summary>
        /// The tab button's name ends in the window type's integer value, so OpenForgeTab appends
        /// (int)tab instead of a name.
        /// </summary>
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";
        private const string ChuanCheng = "UI Root/GUI_LIANLUCHUANCHEN/";
        /// <summary>
        /// The tip's contents sit under an instantiated "(Clone)" child, so the path goes through
        /// that object's generated name.
        /// </summary>
        private const string Tip = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)/";

        /// <summary>
        /// List.Find returns null when the role holds no goods with that ID; the refining test
        /// relies on this to show that the stones were used up.
        /// </summary>
        private static GoodsData Goods(RoleState role, int goodsID)
        {
            return role.Data.GoodsDataList.Find(g => g.GoodsID == goodsID);
        }

        /// <summary>The forge from the entrance, then one of its tabs.</summary>
        private static void OpenForgeTab(GameSession s, E_UIWindows_Type tab)
        {
            // Each tab is reached from the entrance and the forge button, so a test needs no
            // screen open beforehand.
            s.OpenEntrance();
            s.Click(Entrance + "CenterBtn_LianLu");
            s.Click(Tabs + (int)tab);
            // Opening the window is asynchronous, so the test polls for it; the tab's name is the
            // failure message.
            Assert.True(s.RunUntil(() => s.IsOpen(tab)), tab.ToString());
        }

        /// <summary>The equipment rows the inheritance screen lists.</summary>
        private static List<Transform> Listed(GameSession s)
        {
            List<Transform> items = new List<Transform>();
            foreach (Transform item in s.Find(ChuanCheng + "equipList").transform)
            {
                // Rows that are hidden but still children of the grid are skipped, so an empty
                // list means that no row is shown.
                if (item.gameObject.activeSelf)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        private static string Name(Transform item)
        {
            return item.Find("TxtEquipName").GetComponent<UILabel>().text;
        }

        /// <summary>The "put in" button of the listed equipment of that name.</summary>
        private static void PutIn(GameSession s, string name)
        {
            // Rows are matched by their full label, "+N" suffix included, so a sword's name
            // changes after its level moves.
            Transform item = Listed(s).Find(t => Name(t) == name);
            Assert.True(null != item, "not listed: " + name);
            // The click is sent straight to the row's button object, and one engine tick then lets
            // the screen act on it before the next step.
            UICamera.Notify(item.Find("FangRuBtn").gameObject, "OnClick", null);
            EngineLoop.Tick();
        }

        [Fact]
        public void InheritanceMovesTheEnhancementToTheOtherSwordForDiamonds()
        {
            using (GameSession s = new GameSession())
            {
                // Setup runs on the role's data before login: the worn sword 1101 is raised to +2,
                // and a second sword, 1105, is placed in bag slot 40.
                RoleState role = EntranceScreensBTests.Warrior(s, "Heir", r =>
                {
                    r.Data.Level = 20;
                    Goods(r, 1101).Forge_level = 2;
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 901, GoodsID = 1105, GCount = 1, BagIndex = 40 });
                });
                GoodsData worn = Goods(role, 1101);
                GoodsData bag = Goods(role, 1105);

                // 传承 of the forge: 强化 (the first of its kinds), the worn +2 sword as the giver, the
                // bag's sword as the taker
                OpenForgeTab(s, E_UIWindows_Type.E_UIWindow_ChuanChen);
                // The toggle picks the enhancement kind before any equipment goes in, because the
                // lists that follow depend on it.
                s.Click(ChuanCheng + "0_Toggle");
                PutIn(s, "新手之剑 +2");
                s.Click(ChuanCheng + "BeiBaoBtn");
                PutIn(s, "精钢剑");
                // ChuanChengXiaoHaoZhuanShi: 20 diamonds at +2, the new role's bound ones first
                Assert.Equal("20", s.Text(ChuanCheng + "xiaohaozuanshiNum"));
                // No material item is shown for this kind; diamonds are the whole cost.
                Assert.Null(GameObject.Find(ChuanCheng + "PropItem"));
                // asked twice: to pay with the diamonds, then to inherit
                s.Click(ChuanCheng + "BtnChuanCheng");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                // The client's goods update only after the server's reply arrives, so the first
                // check polls while the later ones read directly.
                Assert.True(s.RunUntil(() => GoodsManager.GetGoodsDataByDbID(bag.Id).Forge_level == 2));
                Assert.Equal(0, GoodsManager.GetGoodsDataByDbID(worn.Id).Forge_level);
                // The gold total arrives separately from the goods update and is polled on its
                // own.
                Assert.True(s.RunUntil(() => Global.Data.roleData.Gold == 480));
                // The same results are checked on the role's own records, not only on the client's
                // copy.
                Assert.Equal(2, bag.Forge_level);
                Assert.Equal(0, worn.Forge_level);
                Assert.Equal(480, role.Data.Gold);
                // its tip: 30-45 attack, at +2 (QiangHua.xml 0.2) 30 * 0.2 + 2 * 3 to 45 * 0.2 + 2 * 3 more
                UICamera.Notify(Listed(s).Find(t => Name(t) == "精钢剑 +2").Find("IconParent/GoodIcon(Clone)").gameObject, "OnClick", null);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_GoodIconTip)));
                // Worked bonus: 30 × 0.2 + 2 × 3 = 12 and 45 × 0.2 + 2 × 3 = 15, shown green after
                // the base range.
                Assert.Equal("[ffffff]30 ~ 45[-][83f198](+12 ~ 15)[-][-]", s.Text(Tip + "txtBaseValue/txtBaseValue"));
                s.Click(Tip + "OnClickClose");

                // and back: the bag's +2 sword gives to the worn one
                s.Click(ChuanCheng + "BtnQuChu_01");
                s.Click(ChuanCheng + "BtnQuChu");
                PutIn(s, "精钢剑 +2");
                s.Click(ChuanCheng + "ChuanDaiBtn");
                PutIn(s, "新手之剑");
                s.Click(ChuanCheng + "BtnChuanCheng");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.RunUntil(() => GoodsManager.GetGoodsDataByDbID(worn.Id).Forge_level == 2));
                // The second inheritance takes 20 more, so the total goes from 480 to 460.
                Assert.True(s.RunUntil(() => Global.Data.roleData.Gold == 460));
                Assert.Equal(2, worn.Forge_level);
                Assert.Equal(0, bag.Forge_level);

                // the +0 sword is offered no taker at or above its level
                s.Click(ChuanCheng + "BtnQuChu_01");
                s.Click(ChuanCheng + "BtnQuChu");
                s.Click(ChuanCheng + "BeiBaoBtn");
                PutIn(s, "精钢剑");
                s.Click(ChuanCheng + "ChuanDaiBtn");
                // No worn item qualifies, so the list is empty and nothing could be inherited; the
                // gold stays at 460.
                Assert.Empty(Listed(s));
                Assert.Equal(460, role.Data.Gold);
            }
        }

        [Fact]
        public void TheTitleBarShowsTheGoldLeftAfterAnEnhancement()
        {
            using (GameSession s = new GameSession())
            {
                // Three items 1401 are added in bag slot 50 as enhancement material; the forge
                // opens on its enhancement tab by default.
                EntranceScreensBTests.Warrior(s, "Smith", r => r.Data.GoodsDataList.Add(new GoodsData { Id = 900, GoodsID = 1401, GCount = 3, BagIndex = 50 }));
                s.OpenEntrance();
                s.Click(Entrance + "CenterBtn_LianLu");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_LianLuQiangHua)));
                // The title bar's currency item is named by the integer value of the CostType.
                string gold = "UI Root/GUI_PUBLICTOP/HuoBiTable/HuoBiItem" + (int)CostType.JinBi + "/HuoBiNum";
                Assert.Equal("10000", s.Text(gold));
                // +1 costs 1000 (CQQiangHua.xml)
                s.Click("UI Root/GUI_NEWQIANGHUA/QiangHuaBtn");
                // The label changes only after the reply, so the test polls for the new text.
                Assert.True(s.RunUntil(() => s.Text(gold) == "9000"));
            }
        }

        [Fact]
        public void TheJewelleryScreenGetsTheHolesOfARoleThatNeverHadAny()
        {
            using (GameSession s = new GameSession())
            {
                // A new login and role are used because the test needs a role with no stored hole
                // data.
                Assert.True(s.Login("jeweller"));
                Assert.True(s.CreateRole("Jeweller", 0));
                s.OpenEntrance();
                s.Click(Entrance + "CenterBtn_ShiPin");
                ShiPinZhuangPeiUILogic jewels = s.Screen<ShiPinZhuangPeiUILogic>(E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei);
                // EquipInfo stays null until the server's reply has been handled, so the test
                // polls for it.
                Assert.True(s.RunUntil(() => null != jewels.EquipInfo));
                // four holes, the first one open, none filled
                Assert.Equal(new int[] { 1, 0, 0, 0 }, jewels.EquipInfo.listHoleInfo.ConvertAll(h => h.nIsUnLocked).ToArray());
                Assert.True(jewels.EquipInfo.listHoleInfo.TrueForAll(h => null == h.ItemInfo));
                // The four holes are also kept in the client's global role data, not only on the
                // screen.
                Assert.Equal(4, Global.Data.roleData.OrnamentHoleInfoList.Count);
            }
        }

        /// <summary>The refined life (attribute 13) saved on the client's goods.</summary>
        private static double Saved(GoodsData goods)
        {
            double value;
            // TryGetValue leaves the value at 0 when attribute 13 is absent, so an unrefined item
            // reads as 0.
            GoodsManager.GetGoodsDataByDbID(goods.Id).Refining_Props.TryGetValue(13, out value);
            return value;
        }

        [Fact]
        public void RefiningAddsToTheWornSwordUntilTheStonesRunOut()
        {
            using (GameSession s = new GameSession())
            {
                const string refine = "UI Root/GUI_JingLian/";
                // Two items 1401 are given, enough for exactly two refines; the third attempt
                // meets an empty bag.
                RoleState role = EntranceScreensBTests.Warrior(s, "Refiner", r => r.Data.GoodsDataList.Add(new GoodsData { Id = 900, GoodsID = 1401, GCount = 2, BagIndex = 50 }));
                GoodsData sword = Goods(role, 1101);
                // An unsaved result appears in Refining_NoSave_Props first; SaveBtn moves it into
                // Refining_Props.
                Func<bool> refined = () => GoodsManager.GetGoodsDataByDbID(sword.Id).Refining_NoSave_Props.Count > 0;

                // 精炼 of the forge: the worn sword first, its one attribute from JingLianShuXing.xml (生命上限, 5 a
                // refine for 1000 gold and a stone)
                OpenForgeTab(s, E_UIWindows_Type.E_UIWindows_JingLian);
                // Row "0_11" is the worn sword's entry, and it is selected first.
                Assert.Equal("[fff1d4]新手之剑[-]", s.Text(refine + "ItemPrefabGrid/0_11/GoodsName"));
                Assert.Equal("生命上限:", s.Text(refine + "PropGrid/13/PropName"));
                Assert.Null(GameObject.Find(refine + "PropItem"));
                Assert.Equal("0", s.Text(refine + "PropGrid/13/PropValue"));
                Assert.Equal("1000", s.Text(refine + "ConsumeGold/CostNum"));

                // refined and saved, twice
                s.Click(refine + "JingLianBtn");
                Assert.True(s.RunUntil(refined));
                s.Click(refine + "SaveBtn");
                // Each save adds 5 to attribute 13: 0, then 5, then 10.
                Assert.True(s.RunUntil(() => 5 == Saved(sword)));
                Assert.Equal("5", s.Text(refine + "PropGrid/13/PropValue"));
                s.Click(refine + "JingLianBtn");
                Assert.True(s.RunUntil(refined));
                s.Click(refine + "SaveBtn");
                Assert.True(s.RunUntil(() => 10 == Saved(sword)));
                Assert.Equal("10", s.Text(refine + "PropGrid/13/PropValue"));
                Assert.Equal(10, sword.Refining_Props[13]);
                // The row's tag is shown once the item carries a saved refinement.
                Assert.True(s.Find(refine + "ItemPrefabGrid/0_11/JingLianTag").activeSelf);
                // Two refines at 1000 each leave 8000.
                Assert.Equal(8000, role.Data.Money1);
                Assert.Null(Goods(role, 1401));

                // no stone left: the guide to stones opens, nothing is sent
                s.Click(refine + "JingLianBtn");
                // The guide opens without a server round trip, so the check is made at once with
                // no polling.
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                // Runs a bounded wait with a condition that is never met, so any reply to a stray
                // request would have time to arrive before the checks below.
                s.RunUntil(() => false, 10);
                Assert.Empty(sword.Refining_NoSave_Props);
                Assert.Equal(8000, role.Data.Money1);
            }
        }
    }
}
