/*
 * Exercises the compose, advance, inlay, enchant and wing-infusion screens end to end. Each test
 * makes a warrior through EntranceScreensBTests.Warrior, whose callback seeds the server role with
 * Add before entering. It opens a screen from the entrance and a tab (OpenTab) or from a bag
 * item's tip (ClickTip), reads the labels and presses the action button. It then waits until the
 * client's labels, goods and gold, and the server role's data, all show the result. Count sums
 * only unworn stacks on the server. The last two tests fall short of material, gold, holes or
 * bound gold and check the refusal hint and that nothing on the server changed.
 */
using System;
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
    /// The compose and forge screens: the entrance's 合成 and its tabs (宝石合成, 精琢, 果实 from HeCheng.xml), the
    /// bag's goods tips (装备进阶, 大天使, 铭文进阶 by HeCheng.xml's rows; 镶嵌 of the worn sword's holes; 附魔 by CQ_FuMo.xml),
    /// the wings' 注灵 tab (NewZhuLing.xml), against the servers' stand-in.
    /// </summary>
    public class ComposeJobTests
    {
        /// <summary>
        /// Left-hand tab buttons are named BtnItem plus the window type's int, so OpenTab appends
        /// the tab's enum value.
        /// </summary>
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";
        internal const string BagGrid = "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid";
        private const string EquipGrid = "UI Root/GUI_NEWBACKPACK/EquipGrid";
        /// <summary>
        /// The equipment tip's part; it ends with a slash so button paths can be appended.
        /// </summary>
        internal const string Tip = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)/";

        /// <summary>Goods put in the role's bag on the server while he is offline.</summary>
        internal static void Add(RoleState role, long dbID, int goodsID, int count)
        {
            // BagIndex is derived from the DbID: 901 gives slot 41, 902 slot 42, so seeded IDs in
            // a row take adjacent slots. The goods are seeded identified, with empty Props and
            // Jewellist.
            role.Data.GoodsDataList.Add(new GoodsData { Id = dbID, GoodsID = goodsID, GCount = count, BagIndex = (int)dbID - 860, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
        }

        private static int Count(RoleState role, int goodsID)
        {
            int count = 0;
            foreach (GoodsData g in role.Data.GoodsDataList)
            {
                // A worn item has Using above 0 and is skipped; only stacks in the bag count.
                count += g.GoodsID == goodsID && g.Using <= 0 ? g.GCount : 0;
            }
            return count;
        }

        /// <summary>The entrance's button to its screen, then the screen's tab; shown, the window the tab opens.</summary>
        internal static void OpenTab(GameSession s, string button, E_UIWindows_Type screen, E_UIWindows_Type tab, E_UIWindows_Type shown)
        {
            // ClickEntrance opens the named entrance button's screen; the tab is then clicked
            // inside it.
            CharacterJobTests.ClickEntrance(s, button, screen);
            s.Click(Tabs + (int)tab);
            // The window's name is the failure message, so a timeout shows which window never
            // opened.
            Assert.True(s.RunUntil(() => s.IsOpen(shown)), shown.ToString());
        }

        /// <summary>The entrance's 合成, then its tab.</summary>
        private static void OpenHeChengTab(GameSession s, E_UIWindows_Type tab)
        {
            // For the compose tabs the tab's window is itself the window to wait for.
            OpenTab(s, "CenterBtn_HeCheng", E_UIWindows_Type.E_UIWindows_HeCheng_DaoJu, tab, tab);
        }

        /// <summary>The bag, the tip of the goods in a grid of it, the tip's button (its path).</summary>
        internal static void ClickTip(GameSession s, string grid, int goodsID, string button)
        {
            // The bag is opened first. The icon may be in the bag grid or the worn-equipment grid,
            // and EquipJobTests.Icon looks it up in either.
            s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
            UICamera.Notify(EquipJobTests.Icon(s, grid, goodsID).gameObject, "OnClick", null);
            // The tip shows its buttons after the click, so the test waits for the button's object
            // before clicking it.
            Assert.True(s.RunUntil(() => null != GameObject.Find(button)), button);
            s.Click(button);
        }

        /// <summary>A 合成 tab's row: the goods made, the material had and needed, the gold; made once.</summary>
        private static void Compose(GameSession s, RoleState role, E_UIWindows_Type tab, string screen, int id, string made, string need, string needAfter, string gold)
        {
            OpenHeChengTab(s, tab);
            // Rows of the compose grid are named by their id.
            string row = "UI Root/" + screen + "/HeChengGrid/" + id + "/";
            Assert.Equal(made, s.Text(row + "GoodsName_Lbl"));
            Assert.Equal(need, s.Text(row + "NeedGoods_Lbl"));
            Assert.Equal(gold, s.Text(row + "CostMoney_Lbl"));
            s.Click(row + "HeChengBtn");
            // The material label updates once the reply comes in, showing what's held over what's
            // needed.
            Assert.True(s.RunUntil(() => s.Text(row + "NeedGoods_Lbl") == needAfter));
            // The role is expected to start with 10000 gold, so a cost of 100 leaves 9900, checked
            // on the client and then on the server.
            Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == 10000 - int.Parse(gold)));
            Assert.Equal(10000 - int.Parse(gold), role.Data.Money1);
        }

        [Fact]
        public void GemsAreComposedInTheGemTab()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Jeweler", r => Add(r, 901, 9001, 4));
                // Four 9001 against three needed: one 9002 is made and 4 - 3 = 1 is left.
                Compose(s, role, E_UIWindows_Type.E_UIWindows_HeCheng_BaoShi, "GUI_HECHENGBAOSHI", 5, "2级红宝石", "1级红宝石 4/3", "1级红宝石 1/3", "100");
                Assert.Equal(1, GoodsManager.GetTotalGoodsCountByID(9002));
                Assert.Equal(1, Count(role, 9002));
                Assert.Equal(1, Count(role, 9001));
            }
        }

        [Fact]
        public void GemsAreRefinedInTheJingZhuoTab()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Cutter", r => Add(r, 901, 9002, 2));
                // Both 9002 are used (2 - 2 = 0) for one 9003 at 500 gold.
                Compose(s, role, E_UIWindows_Type.E_UIWindows_HeCheng_JingZhuoBaoShi, "GUI_HECHENGJINGZHUO", 6, "精琢红宝石", "2级红宝石 2/2", "2级红宝石 0/2", "500");
                Assert.Equal(1, GoodsManager.GetTotalGoodsCountByID(9003));
                Assert.Equal(1, Count(role, 9003));
            }
        }

        [Fact]
        public void FruitsAreComposedInTheFruitTab()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Grower", r => Add(r, 901, 9101, 7));
                // Seven 9101 against five needed: goods ID 1 is made, with 7 - 5 = 2 left and 200
                // gold paid.
                Compose(s, role, E_UIWindows_Type.E_UIWindows_HeCheng_GuoShi, "GUI_HECHENGGUOSHI", 7, "敏捷果实", "果实精华 7/5", "果实精华 2/5", "200");
                Assert.Equal(1, GoodsManager.GetTotalGoodsCountByID(1));
                Assert.Equal(1, Count(role, 1));
            }
        }

        [Fact]
        public void TheBronzeSwordIsAdvancedFromItsTip()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Smith", r => { Add(r, 901, 1106, 1); Add(r, 902, 1401, 3); });
                const string Screen = "UI Root/GUI_HECHENGEQUIP/";
                ClickTip(s, BagGrid, 1106, Tip + "Menus/JinJie");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_HeCheng_Equip)));
                Assert.Equal("青铜剑", s.Text(Screen + "EquipName_Lbl"));
                Assert.Equal("玄铁剑", s.Text(Screen + "NewEquipName_Lbl"));
                Assert.Equal("强化石 3/2", s.Text(Screen + "NeedGoods_Lbl"));
                Assert.Equal("1000", s.Text(Screen + "CostMoney_Lbl"));
                // The screen lists the sword as row 901, its DbID.
                Assert.Equal("青铜剑", s.Text(Screen + "EquipGrid/901/Name_Lbl"));

                s.Click(Screen + "JinJieBtn");
                Assert.True(s.RunUntil(() => s.Text(Screen + "EquipName_Lbl") == "玄铁剑"));
                // After the advance the next item's name label is empty.
                Assert.Equal(string.Empty, s.Text(Screen + "NewEquipName_Lbl"));
                Assert.Equal(1, GoodsManager.GetTotalGoodsCountByID(1107));
                Assert.Equal(0, GoodsManager.GetTotalGoodsCountByID(1106));
                Assert.Equal(1, Count(role, 1107));
                // Three stones less the two used leave one, and 10000 - 1000 gives 9000 gold.
                Assert.Equal(1, Count(role, 1401));
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == 9000));
            }
        }

        [Fact]
        public void TheAngelSwordBecomesTheArchangelsFromItsTip()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Angel", r => { Add(r, 901, 1108, 1); Add(r, 902, 1401, 3); });
                const string Screen = "UI Root/GUI_DATIANSHI/";
                ClickTip(s, BagGrid, 1108, Tip + "Menus/JinJie");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_DaTianShi)));
                Assert.Equal("天使之剑", s.Text(Screen + "EquipName_Lbl"));
                Assert.Equal("大天使之剑", s.Text(Screen + "NewEquipName_Lbl"));
                Assert.Equal("强化石 3/3", s.Text(Screen + "NeedGoods_Lbl"));
                Assert.Equal("2000", s.Text(Screen + "CostMoney_Lbl"));

                // the same sword (its DbID) made the archangel's
                s.Click(Screen + "JinJieBtn");
                Assert.True(s.RunUntil(() => s.Text(Screen + "EquipName_Lbl") == "大天使之剑"));
                Assert.Equal(1109, GoodsManager.GetGoodsDataByDbID(901).GoodsID);
                Assert.Equal(1109, role.Data.GoodsDataList.Find(g => g.Id == 901).GoodsID);
                // All three stones are used, and 10000 - 2000 leaves 8000 gold.
                Assert.Equal(0, Count(role, 1401));
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == 8000));
            }
        }

        [Fact]
        public void TheInscriptionIsAdvancedFromItsTip()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Scribe", r => { Add(r, 901, 8002, 1); Add(r, 902, 1401, 1); });
                const string Screen = "UI Root/GUI_HECHENGEPIGRAPH/";
                ClickTip(s, BagGrid, 8002, Tip + "Menus/JinJie");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_HeCheng_Epigraph)));
                Assert.Equal("高级力量铭文", s.Text(Screen + "EquipName_Lbl"));
                Assert.Equal("极品力量铭文", s.Text(Screen + "NewEquipName_Lbl"));
                Assert.Equal("强化石 1/1", s.Text(Screen + "NeedGoods_Lbl"));
                Assert.Equal("500", s.Text(Screen + "CostMoney_Lbl"));

                s.Click(Screen + "JinJieBtn");
                Assert.True(s.RunUntil(() => s.Text(Screen + "EquipName_Lbl") == "极品力量铭文"));
                // One 8002 becomes one 8003, using the one stone and 500 gold.
                Assert.Equal(1, Count(role, 8003));
                Assert.Equal(0, Count(role, 8002));
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == 9500));
            }
        }

        [Fact]
        public void AGemIsInlaidInTheWornSwordFromItsTipAndTakenOut()
        {
            using (GameSession s = new GameSession())
            {
                // two gems and a sword whose 卓越 is EquipeDrop.xml's row 1 (two holes) from the test panel; the sword put on
                RoleState role = EntranceScreensBTests.Warrior(s, "Setter", r => { });
                // Two 9001 gems are given through GiveGoods; the sword comes from the test panel's
                // goods row.
                GrowthStatesJobTests.GiveGoods(s, 9001, 2);
                TestPanelJobTests.OpenPageTwo(s);
                s.Type(TestPanelJobTests.GoodsRow + "刷物品/Input", "1101");
                s.Type(TestPanelJobTests.GoodsRow + "刷物品@/Input[5]", "1");
                s.Click(TestPanelJobTests.GoodsRow + "刷物品/btn");
                // Waits until the given sword is in the client's bag, not worn.
                Assert.True(s.RunUntil(() => Global.Data.roleData.GoodsDataList.Exists(g => g.GoodsID == 1101 && g.Using <= 0)));
                s.Click("UI Root/GUI_F1TESTCODE/closeBtn");
                ClickTip(s, BagGrid, 1101, Tip + "Menus/BtnPeiDai");
                // Worn, with Jewellist "0|0" for two empty holes. The server record found next is
                // read again later as the inlay changes it.
                Assert.True(s.RunUntil(() => null != role.Data.GoodsDataList.Find(g => g.Using > 0 && g.Jewellist == "0|0")));
                GoodsData sword = role.Data.GoodsDataList.Find(g => g.Using > 0 && g.GoodsID == 1101);
                // The gem stack's DbID names its row in the gem grid.
                long gems = role.Data.GoodsDataList.Find(g => g.GoodsID == 9001).Id;
                const string Screen = "UI Root/GUI_BAOSHIEQUIP/";
                // the worn sword's 镶嵌 opens the screen on it ("0,11": worn, a sword)
                ClickTip(s, EquipGrid, 1101, Tip + "Menus/xiangQianBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_EquipBaoShi)));
                Assert.Equal("新手之剑", s.Text(Screen + "EquipName_Lbl"));
                Assert.Equal("未镶嵌", s.Text(Screen + "HoleGrid/0/Name_Lbl"));
                Assert.Equal("未镶嵌", s.Text(Screen + "HoleGrid/1/Name_Lbl"));
                Assert.Equal("1级红宝石", s.Text(Screen + "GemGrid/" + gems + "/Name_Lbl"));
                Assert.Equal("2", s.Text(Screen + "GemGrid/" + gems + "/Count_Lbl"));

                s.Click(Screen + "GemGrid/" + gems + "/XiangQianBtn");
                // Hole 0 is filled first.
                Assert.True(s.RunUntil(() => s.Text(Screen + "HoleGrid/0/Name_Lbl") == "1级红宝石"));
                Assert.Equal("生命上限+50", s.Text(Screen + "HoleGrid/0/Attrib_Lbl"));
                // The stack drops from 2 to 1, and the inlaid gem appears as its own record in
                // UsingGemGoodsList.
                Assert.Equal("1", s.Text(Screen + "GemGrid/" + gems + "/Count_Lbl"));
                Assert.Equal(1, Count(role, 9001));
                Assert.Single(role.Data.UsingGemGoodsList);
                // Jewellist holds one entry per hole, split by "|": the inlaid gem's DbID in hole
                // 0, and 0 for the empty hole 1.
                Assert.Equal(role.Data.UsingGemGoodsList[0].Id + "|0", sword.Jewellist);

                // taken out: back in the bag, the hole its type again
                s.Click(Screen + "HoleGrid/0/ZhaiChuBtn");
                Assert.True(s.RunUntil(() => s.Text(Screen + "HoleGrid/0/Name_Lbl") == "未镶嵌"));
                // Taken out, the gem rejoins the bag: 2 on client and server, with
                // UsingGemGoodsList empty and the holes back at "0|0".
                Assert.Equal(2, GoodsManager.GetTotalGoodsCountByID(9001));
                Assert.Equal(2, Count(role, 9001));
                Assert.Equal("0|0", sword.Jewellist);
                Assert.Empty(role.Data.UsingGemGoodsList);
            }
        }

        [Fact]
        public void AGemsBagTipShowsItsInlayLevelAndItsPoints()
        {
            using (GameSession s = new GameSession())
            {
                // a 1级红宝石's tip in the bag: BaoShi.xml's InsertLv and GemStonePoint.xml's 10 points (the keys raw: not in the string table)
                EntranceScreensBTests.Warrior(s, "Appraiser", r => { Add(r, 901, 9001, 1); Add(r, 902, 1501, 1); });
                const string GemTip = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/";
                // The tip's title is the object waited for here; nothing on the gem's tip is
                // clicked.
                ClickTip(s, BagGrid, 9001, GemTip + "txtTitle");
                // The inlay level 1 comes before the first key.
                Assert.Equal("1STR_JIEYISHANGZHUANGBEI2705", s.Text(GemTip + "XiangQianXuQiu/txtInfo"));
                Assert.Equal("STR_BAOSHIDIANSHU15610", s.Text(GemTip + "BaoShiPoint/txtInfo"));

                // the tip is reused: the new role's 小瓶红药水 next shows no points line
                UICamera.Notify(EquipJobTests.Icon(s, BagGrid, 1001).gameObject, "OnClick", null);
                Assert.True(s.RunUntil(() => s.Text(GemTip + "txtTitle").Contains("小瓶红药水")));
                // GameObject.Find finds only active objects, so null means the points line is
                // hidden in the reused tip.
                Assert.Null(GameObject.Find(GemTip + "BaoShiPoint"));
                // nor a fashion's (锦绣时装) after the gem's
                UICamera.Notify(EquipJobTests.Icon(s, BagGrid, 9001).gameObject, "OnClick", null);
                Assert.True(s.RunUntil(() => s.Text(GemTip + "txtTitle").Contains("红宝石")));
                // Going from the gem to the fashion checks that the line is hidden again for a
                // second kind of goods.
                UICamera.Notify(EquipJobTests.Icon(s, BagGrid, 1501).gameObject, "OnClick", null);
                Assert.True(s.RunUntil(() => s.Text(GemTip + "txtTitle").Contains("锦绣时装")));
                Assert.Null(GameObject.Find(GemTip + "BaoShiPoint"));
            }
        }

        [Fact]
        public void TheWornSwordIsEnchantedFromItsTip()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Enchanter", r =>
                {
                    // 8000 bound gold (YinLiang) and two stones; the enchant's cost is taken from
                    // YinLiang, not Money1.
                    r.Data.YinLiang = 8000;
                    Add(r, 901, 1401, 2);
                });
                const string Screen = "UI Root/GUI_EQUIPFUMO/";
                // The enchant button sits at the tip's root, not under Menus.
                ClickTip(s, EquipGrid, 1101, Tip + "fuMoBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FuMO)));
                Assert.Equal("新手之剑", s.Text(Screen + "EquipName_Lbl"));
                // An unenchanted sword shows an empty enchant line.
                Assert.Equal(string.Empty, s.Text(Screen + "FuMo_Lbl"));
                Assert.Equal("强化石 2/1", s.Text(Screen + "NeedGoods_Lbl"));
                Assert.Equal("5000", s.Text(Screen + "NeedJinBi_Lbl"));
                Assert.Equal("20", s.Text(Screen + "NeedZuanShi_Lbl"));

                // CQ_FuMo.xml's gold ranges: one of the eight properties at 1% to 3%
                s.Click(Screen + "JinBiFuMoBtn");
                // The enchant line fills when the reply arrives.
                Assert.True(s.RunUntil(() => s.Text(Screen + "FuMo_Lbl") != string.Empty));
                GoodsData sword = role.Data.GoodsDataList.Find(g => g.Using > 0 && g.GoodsID == 1101);
                Assert.Equal(1, sword.FuMoType);
                // After the gold enchant FuMoType is 1, and the value is a fraction between 0.01
                // and 0.03.
                Assert.InRange(sword.FuMoTypeValue, 0.01, 0.03);
                // The label must match the text GetFuMoZhuoYuePropStr builds from the stored ID
                // and value.
                Assert.Equal(GoodsManager.GetFuMoZhuoYuePropStr(sword.FuMoTypeID, sword.FuMoTypeValue), s.Text(Screen + "FuMo_Lbl"));
                Assert.Equal("强化石 1/1", s.Text(Screen + "NeedGoods_Lbl"));
                // 8000 - 5000 leaves 3000 bound gold on both sides, and one of the two stones is
                // used.
                Assert.True(s.RunUntil(() => Global.Data.roleData.YinLiang == 3000));
                Assert.Equal(3000, role.Data.YinLiang);
            }
        }

        [Fact]
        public void TheWingIsInfusedOnceThenAutomaticallyUntilTheStonesRunOut()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Infuser", r =>
                {
                    // The wing is seeded at WingID 2, ForgeLevel 1, with seven stones.
                    r.Data.MyWingData = new WingData { WingID = 2, ForgeLevel = 1 };
                    Add(r, 901, 1401, 7);
                });
                const string Screen = "UI Root/GUI_ZHULING/";
                // The wing screen's infusion tab is itself the window to wait for.
                OpenTab(s, "CenterBtn_TuJian", E_UIWindows_Type.E_UIWindows_ChiBangUI, E_UIWindows_Type.E_UIWindow_ZhuLing, E_UIWindows_Type.E_UIWindow_ZhuLing);
                // NewZhuLing.xml's second wing level: up to 20, 2 stones and 1000 gold a time
                Assert.Equal("0/20", s.Text(Screen + "ZhuLingValue_Lbl"));
                Assert.Equal("强化石 7/2", s.Text(Screen + "NeedGoods_Lbl"));
                Assert.Equal("1000", s.Text(Screen + "CostMoney_Lbl"));
                Assert.Equal("生命上限", s.Text(Screen + "AttrGrid/13/Name_Lbl"));
                // Row 13 of the attribute grid shows the life bonus at this level.
                Assert.Equal("+120", s.Text(Screen + "AttrGrid/13/Value_Lbl"));

                s.Click(Screen + "ZhuLingBtn");
                Assert.True(s.RunUntil(() => s.Text(Screen + "ZhuLingValue_Lbl") == "1/20"));
                // One infusion: the value goes from 0 to 1 and the stones from 7 to 7 - 2 = 5.
                Assert.Equal("强化石 5/2", s.Text(Screen + "NeedGoods_Lbl"));

                // automatic: twice more, then short of stones (one left) it stops with the refusal
                s.Click(Screen + "AutoBtn");
                // Auto repeats twice: stones go 5 to 3 to 1 and the value 1 to 3. At one stone,
                // under the two needed, the refusal hint appears and IsAuto is cleared.
                Assert.True(s.RunUntil(() => s.Hints().Contains("物品不足")));
                Assert.Equal("3/20", s.Text(Screen + "ZhuLingValue_Lbl"));
                Assert.False(s.Screen<ZhuLingUILogic>(E_UIWindows_Type.E_UIWindow_ZhuLing).IsAuto);
                Assert.Equal(3, role.Data.WingZhuLingValue);
                Assert.Equal(1, Count(role, 1401));
                // Three infusions at 1000 each leave 10000 - 3000 = 7000.
                Assert.Equal(7000, role.Data.Money1);
            }
        }

        /// <summary>A 合成 tab, the goods put in from its list, its button; the refusal's hint.</summary>
        private static void Refused(GameSession s, E_UIWindows_Type tab, string screen, long dbID, string hint)
        {
            OpenHeChengTab(s, tab);
            // The row named by the seeded DbID is put into the screen before the advance button is
            // pressed.
            s.Click("UI Root/" + screen + "/EquipGrid/" + dbID + "/FangRuBtn");
            s.Click("UI Root/" + screen + "/JinJieBtn");
            // The hint doubles as the failure message.
            Assert.True(s.RunUntil(() => s.Hints().Contains(hint)), hint);
        }

        [Fact]
        public void ComposingAndAdvancingAreRefusedShortOfMaterialOrGold()
        {
            using (GameSession s = new GameSession())
            {
                // one stone and 300 gold
                RoleState role = EntranceScreensBTests.Warrior(s, "Pauper", r =>
                {
                    // 300 gold and one stone (1401); every request below falls short of one or the
                    // other.
                    r.Data.Money1 = 300;
                    Add(r, 901, 1106, 1);
                    Add(r, 902, 1108, 1);
                    Add(r, 903, 8002, 1);
                    Add(r, 904, 1401, 1);
                    Add(r, 905, 9001, 2);
                });
                // 宝石合成: three gems wanted
                OpenHeChengTab(s, E_UIWindows_Type.E_UIWindows_HeCheng_BaoShi);
                // Row 5 gets two 9001 against the three it needs.
                s.Click("UI Root/GUI_HECHENGBAOSHI/HeChengGrid/5/HeChengBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败-2")));
                // 装备进阶 and 大天使: two and three stones wanted; 铭文进阶: its stone is there, 500 gold wanted
                Refused(s, E_UIWindows_Type.E_UIWindows_HeCheng_Equip, "GUI_HECHENGEQUIP", 901, "材料不足");
                Refused(s, E_UIWindows_Type.E_UIWindows_DaTianShi, "GUI_DATIANSHI", 902, "操作失败-3");
                Refused(s, E_UIWindows_Type.E_UIWindows_HeCheng_Epigraph, "GUI_HECHENGEPIGRAPH", 903, "货币不足");
                // Nothing changed on the server: every item, stone and gem count and the 300 gold
                // are as seeded.
                Assert.Equal(1, Count(role, 1106));
                Assert.Equal(1108, role.Data.GoodsDataList.Find(g => g.Id == 902).GoodsID);
                Assert.Equal(1, Count(role, 8002));
                Assert.Equal(1, Count(role, 1401));
                Assert.Equal(2, Count(role, 9001));
                Assert.Equal(300, role.Data.Money1);
            }
        }

        [Fact]
        public void TheForgeRefusesAGemWithoutAnEmptyHoleAndAnEnchantWithoutBoundGold()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Tinker", r =>
                {
                    // Jewellist "1" gives the worn sword one hole, and YinLiang 0 leaves no bound
                    // gold.
                    r.Data.GoodsDataList.Find(g => g.Using > 0 && g.GoodsID == 1101).Jewellist = "1";
                    r.Data.YinLiang = 0;
                    Add(r, 901, 9001, 2);
                    Add(r, 902, 1401, 1);
                });
                // the forge's 镶嵌 tab on the sword with its one hole: the second gem has none left
                const string Screen = "UI Root/GUI_BAOSHIEQUIP/";
                // Opened from the forge entrance, the inlay screen shows the worn sword.
                OpenTab(s, "CenterBtn_LianLu", E_UIWindows_Type.E_UIWindows_LianLuQiangHua, E_UIWindows_Type.E_UIWindows_EquipBaoShi, E_UIWindows_Type.E_UIWindows_EquipBaoShi);
                Assert.Equal("新手之剑", s.Text(Screen + "EquipName_Lbl"));
                s.Click(Screen + "GemGrid/901/XiangQianBtn");
                Assert.True(s.RunUntil(() => s.Text(Screen + "HoleGrid/0/Name_Lbl") == "1级红宝石"));
                s.Click(Screen + "GemGrid/901/XiangQianBtn");
                // With the one hole filled, the second inlay is refused on the client at once: the
                // hint is there without any wait.
                Assert.Contains("无法重复镶嵌", s.Hints());
                // RunUntil returning false after its bound of 30 shows the server never used the
                // second gem.
                Assert.False(s.RunUntil(() => Count(role, 9001) == 0, 30));

                // 附魔 of the sword with its stone but no bound gold: the guide to gold, nothing sent
                ClickTip(s, EquipGrid, 1101, Tip + "fuMoBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FuMO)));
                s.Click("UI Root/GUI_EQUIPFUMO/JinBiFuMoBtn");
                // The guide window opens straight after the click.
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                Assert.False(s.RunUntil(() => Count(role, 1401) == 0, 30));
                // The stone stays and FuMoType stays 0 on the server.
                Assert.Equal(0, role.Data.GoodsDataList.Find(g => g.Using > 0 && g.GoodsID == 1101).FuMoType);
            }
        }
    }
}
