using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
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

        /// <summary>A new role entered, as the server has it.</summary>
        internal static RoleState NewRole(GameSession s, string name)
        {
            Assert.True(s.Login(name));
            Assert.True(s.CreateRole(name, 0));
            return s.Servers.World.FindRoleByName(name);
        }

        /// <summary>The test panel's 设置等级 or 升级到等级 (row: with the experience up to it): the role at level.</summary>
        internal static void SetLevel(GameSession s, string row, int level)
        {
            TestPanelJobTests.OpenPageTwo(s);
            s.Type(LevelRow + row + "/Input", level.ToString());
            s.Click(LevelRow + row + "/btn");
            Assert.True(s.RunUntil(() => level == Global.Data.roleData.Level));
        }

        /// <summary>The test panel's 刷物品: count goods of goodsID into the bag; the panel, left open by the row, closed.</summary>
        internal static void GiveGoods(GameSession s, int goodsID, int count)
        {
            int have = GoodsManager.GetTotalGoodsCountByID(goodsID);
            TestPanelJobTests.OpenPageTwo(s);
            s.Type(TestPanelJobTests.GoodsRow + "刷物品/Input", goodsID.ToString());
            s.Type(TestPanelJobTests.GoodsRow + "刷物品/Input[2]", count.ToString());
            s.Click(TestPanelJobTests.GoodsRow + "刷物品/btn");
            Assert.True(s.RunUntil(() => have + count == GoodsManager.GetTotalGoodsCountByID(goodsID)));
            s.Click("UI Root/GUI_F1TESTCODE/closeBtn");
            Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_F1_TestCode));
        }

        [Fact]
        public void TheWingGotAtItsLevelIsPutOnStarredAndAdvancedWithItsFeathers()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = NewRole(s, "Winged");
                Assert.Null(role.Data.MyWingData);

                // the outfits' wing tab opens at level 40 (SystemOpen.xml's 19): the role set there is given its first wing
                SetLevel(s, "设置等级", 40);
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

        /// <summary>
        /// Spirit stones (灵石 1404, 50 spirit each: GoodsSpirit.xml) from the test panel, each refined into spirit
        /// by its tip's 炼灵 in the bag (offered once the god head is open).
        /// </summary>
        internal static void SpiritFromStones(GameSession s, int stones)
        {
            GiveGoods(s, 1404, stones);
            s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
            string lianLing = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/Menus/m_LianLing";
            for (int i = 0; i < stones; i++)
            {
                int lingLi = Global.Data.roleData.LingLi;
                UICamera.Notify(EquipJobTests.Icon(s, "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid", 1404).gameObject, "OnClick", null);
                Assert.True(s.RunUntil(() => null != GameObject.Find(lianLing)));
                s.Click(lianLing);
                Assert.True(s.RunUntil(() => lingLi + 50 == Global.Data.roleData.LingLi));
            }
            s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");
        }

        [Fact]
        public void SpiritFromStonesRefinesTheGodHeadOfANewRoleAndAdvancesItsStage()
        {
            using (GameSession s = new GameSession())
            {
                const string godHead = "UI Root/GUI_GodHead/";
                RoleState role = NewRole(s, "Refiner");
                Assert.Equal(0, role.Data.GodHeadLevel);

                // the god head opens at level 50 (SystemOpen.xml's 30) at the first stage of GodHeadRefining.xml;
                // no spirit: a refine shows where it is got
                SetLevel(s, "设置等级", 50);
                Assert.True(s.RunUntil(() => 1 == Global.Data.roleData.GodHeadLevel));
                CharacterJobTests.ClickEntrance(s, "CenterBtn_GodHead", E_UIWindows_Type.E_UIWindows_GodHeadUI);
                Assert.True(s.RunUntil(() => s.Text(godHead + "GodHeadCount_Lbl") == "神格总数：0"));
                s.Click(godHead + "ManuallyUpgrade_Btn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                s.Click("UI Root/GUI_BAODIANGUIDE/closeBtn");
                s.Click("UI Root/GUI_PUBLICTOP/CloseBtn");
                Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_GodHeadUI)));

                // two stones refined into 100 spirit
                SpiritFromStones(s, 2);
                Assert.Equal(100, role.Data.LingLi);
                Assert.Equal(0, GoodsManager.GetTotalGoodsCountByID(1404));

                // refined (10 spirit, 1000 gold) and saved until the six god heads hold more than GodHeadAdvanced.xml's 6
                CharacterJobTests.ClickEntrance(s, "CenterBtn_GodHead", E_UIWindows_Type.E_UIWindows_GodHeadUI);
                int refines = 0;
                while (GodHeadManager.Instance.GodHeadData.PersonalityCount <= 6)
                {
                    s.Click(godHead + "ManuallyUpgrade_Btn");
                    Assert.True(s.RunUntil(() => 6 == GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Count));
                    s.Click(godHead + "SaveResult_Btn");
                    Assert.True(s.RunUntil(() => 0 == GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Count));
                    refines++;
                }
                int saved = 0;
                foreach (int points in role.GodHeadProps.Values)
                {
                    saved += points;
                }
                Assert.Equal("神格总数：" + saved, s.Text(godHead + "GodHeadCount_Lbl"));
                Assert.Null(GameObject.Find(godHead + "AttributeItem"));
                Assert.Equal(100 - 10 * refines, role.Data.LingLi);
                Assert.Equal(10000 - 1000 * refines, role.Data.Money1);

                // 进阶: the stage up for 20 spirit
                s.Click(godHead + "JinJie_Toggle");
                Assert.True(s.Find(godHead + "UpStageObj").activeSelf);
                s.Click(godHead + "UpStage_Btn");
                Assert.True(s.RunUntil(() => 2 == Global.Data.roleData.GodHeadLevel));
                Assert.Equal(2, role.Data.GodHeadLevel);
                Assert.Equal(80 - 10 * refines, role.Data.LingLi);
                Assert.True(s.RunUntil(() => role.Data.LingLi == Global.Data.roleData.LingLi));
            }
        }

        [Fact]
        public void AwakeningLevelsUpWithSpiritFromStonesUntilItRunsShort()
        {
            using (GameSession s = new GameSession())
            {
                const string awake = "UI Root/GUI_SHENGEJUEXING/";
                RoleState role = NewRole(s, "Awake");
                SetLevel(s, "设置等级", 50);
                SpiritFromStones(s, 1);

                // 神格, its 觉醒 tab: level 1 costs 1000 gold and 10 spirit, level 2 2000 and 20 (JueXingLevelCost.xml)
                ComposeJobTests.OpenTab(s, "CenterBtn_GodHead", E_UIWindows_Type.E_UIWindows_GodHeadUI, E_UIWindows_Type.E_UiWindow_EquipForm, E_UIWindows_Type.E_UiWindow_EquipForm);
                Assert.Equal("[ffffff]10[-]", s.Text(awake + "zuanShiValue"));
                s.Click(awake + "LevelUpBtn");
                Assert.True(s.RunUntil(() => s.Text(awake + "goldValue") == "[ffffff]2000[-]"));
                s.Click(awake + "LevelUpBtn");
                Assert.True(s.RunUntil(() => s.Text(awake + "goldValue") == "[ffffff]3000[-]"));
                Assert.Equal(2, role.JueXingLevel);
                Assert.True(s.RunUntil(() => 20 == Global.Data.roleData.LingLi));

                // level 3 wants 30 spirit of the 20 left
                Assert.Equal("[f94f4f]30[-]", s.Text(awake + "zuanShiValue"));
                s.Click(awake + "LevelUpBtn");
                Assert.Contains(TMLocalization.Get("STR_LINGLIBUZU463"), s.Hints());
                Assert.Equal(2, role.JueXingLevel);
                Assert.Equal(20, role.Data.LingLi);
            }
        }

        private const string Fashion = "UI Root/GUI_FASHION/";

        /// <summary>The icon of the goods in a grid (the icons share one name).</summary>
        private static GoodsIcon Icon(GameSession s, string grid, long dbID)
        {
            foreach (Transform t in s.Find(grid).transform)
            {
                GoodsIcon icon = t.GetComponent<GoodsIcon>();
                if (t.gameObject.activeSelf && null != icon && null != icon.goodsData && icon.goodsData.Id == dbID)
                {
                    return icon;
                }
            }
            return null;
        }

        private static bool Worn(GameSession s, long dbID)
        {
            return Icon(s, Fashion + "FashionGrid", dbID).SelectSprite.gameObject.activeSelf;
        }

        private static void ClickOutfit(GameSession s, long dbID)
        {
            UICamera.Notify(Icon(s, Fashion + "FashionGrid", dbID).gameObject, "OnClick", null);
            EngineLoop.Tick();
        }

        [Fact]
        public void OutfitsFromTheTestPanelArePutOnOneOfAKindAndTheExpiredRefused()
        {
            using (GameSession s = new GameSession())
            {
                // an outfit that ran out in 2000 (a time-limited one, which no row gives new)
                RoleState role = EntranceScreensBTests.Warrior(s, "Dandy", r =>
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 803, GoodsID = 1501, GCount = 1, BagIndex = 42, Endtime = "2000-01-01 00:00:00" }));
                GiveGoods(s, 1502, 1);
                GiveGoods(s, 1501, 1);
                long jinXiu = role.Data.GoodsDataList.Find(g => g.GoodsID == 1501 && g.Id != 803).Id;
                long xiaKe = role.Data.GoodsDataList.Find(g => g.GoodsID == 1502).Id;
                const int cloth = (int)ItemCategories.Fashion_Head;

                // 外观: the role's three clothes, none worn
                CharacterJobTests.ClickEntrance(s, "CenterBtn_WaiGuan", E_UIWindows_Type.E_UIWindows_Fashion_Cloth);
                Assert.False(Worn(s, jinXiu) || Worn(s, xiaKe) || Worn(s, 803));

                // one put on, with its attribute (Good.xml EquipProps: 100 life)
                ClickOutfit(s, jinXiu);
                Assert.True(s.RunUntil(() => Worn(s, jinXiu)));
                Assert.Equal("生命上限 +100\n", s.Text(Fashion + "AttrLabel"));
                Assert.Equal(jinXiu, role.Surfaces[cloth]);

                // the other of the kind takes its place; clicked again, taken off
                ClickOutfit(s, xiaKe);
                Assert.True(s.RunUntil(() => Worn(s, xiaKe) && !Worn(s, jinXiu)));
                Assert.Equal(xiaKe, role.Surfaces[cloth]);
                ClickOutfit(s, xiaKe);
                Assert.True(s.RunUntil(() => !Worn(s, xiaKe)));
                Assert.False(role.Surfaces.ContainsKey(cloth));

                // the expired one is refused
                ClickOutfit(s, 803);
                Assert.True(s.RunUntil(() => s.Hints().Contains(DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_GOODERROR"))));
                Assert.False(Worn(s, 803));
                Assert.False(role.Surfaces.ContainsKey(cloth));
            }
        }

        [Fact]
        public void AnInscriptionFromTheTestPanelIsWashedAndItsNewAttributesKept()
        {
            using (GameSession s = new GameSession())
            {
                const string mingWen = "UI Root/GUI_MINGWEN/";
                // a 力量铭文 with Epigraph.xml's random attributes: minimum attack 10, life 100
                RoleState role = NewRole(s, "Scribe");
                GiveGoods(s, 8001, 1);
                GoodsData inscription = role.Data.GoodsDataList.Find(g => g.GoodsID == 8001);
                CharacterJobTests.ClickEntrance(s, "CenterBtn_MingWen", E_UIWindows_Type.E_UIWindows_MingWenUI);
                s.Click(mingWen + "XiLian");
                Assert.Equal("最小物理攻击 10\n生命上限 100", s.Text(mingWen + "InfoLabel"));

                // washed: each attribute beside its new value, within half and one and a half of the old
                s.Click(mingWen + "XiLianDoBtn");
                Assert.True(s.RunUntil(() => s.Text(mingWen + "InfoLabel").Contains("->")));
                System.Collections.Generic.Dictionary<long, double> washed = role.EpigraphWashes[inscription.Id];
                Assert.Equal("最小物理攻击 10 -> " + washed[7] + "\n生命上限 100 -> " + washed[13], s.Text(mingWen + "InfoLabel"));
                Assert.InRange(washed[13], 50, 150);
                Assert.Equal(100, inscription.Epigraph_RandomProps[13]);

                // saved: the inscription carries them
                s.Click(mingWen + "BaoCunBtn");
                Assert.True(s.RunUntil(() => s.Text(mingWen + "InfoLabel") == "最小物理攻击 " + washed[7] + "\n生命上限 " + washed[13]));
                Assert.Equal(washed[13], inscription.Epigraph_RandomProps[13]);
                Assert.Equal(washed[13], GoodsManager.GetGoodsDataByDbID(inscription.Id).Epigraph_RandomProps[13]);

                // nothing left to save: the server refuses a second save
                GameInstance.Game.SendData(string.Format("{0}:{1}", role.RoleID, inscription.Id), 15061);
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_WEIZHAODAOKEBAOCUN4710"))));
            }
        }

        [Fact]
        public void TheHolyShieldOfANewRoleGainsExperienceForGoldUpToItsNextLevel()
        {
            using (GameSession s = new GameSession())
            {
                const string shield = "UI Root/GUI_HOLYSHIELD/";
                // the first of HolyShield.xml, its life full: an upgrade costs 1000 gold for 500 experience; level 2 at 1000
                RoleState role = NewRole(s, "Shielded");
                CharacterJobTests.ClickEntrance(s, "CenterBtn_HolyShield", E_UIWindows_Type.E_UIWindows_HolyShield);
                Assert.Equal("1", s.Text(shield + "ShieldLevel_Lbl"));
                Assert.Equal("500/500", s.Text(shield + "ShieldHP_Lbl"));
                Assert.Equal("0", s.Text(shield + "ShieldExp_Lbl"));

                s.Click(shield + "UpgradeBtn");
                Assert.True(s.RunUntil(() => s.Text(shield + "ShieldExp_Lbl") == "500"));
                s.Click(shield + "UpgradeBtn");
                Assert.True(s.RunUntil(() => s.Text(shield + "ShieldLevel_Lbl") == "2"));
                Assert.Equal("500/1000", s.Text(shield + "ShieldHP_Lbl"));
                s.Click(shield + "UpgradeBtn");
                Assert.True(s.RunUntil(() => s.Text(shield + "ShieldExp_Lbl") == "1500"));
                Assert.Equal(2, role.Data.HolyShieldID);
                Assert.Equal(3000, role.Data.Money1);

                // level 2's upgrade wants 5000 gold of the 3000 left: the server refuses, the guide to gold opens
                s.Click(shield + "UpgradeBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide)));
                Assert.Equal(1500, role.Data.HolyShieldExp);
                Assert.Equal(3000, role.Data.Money1);
            }
        }

        [Fact]
        public void ThePetsCatalogueKeepsItsMarksWhenTheRoleEntersAgain()
        {
            using (GameSession s = new GameSession())
            {
                const string catalogue = "UI Root/GUI_PETTUJIAN/";
                const string tuJianTab = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";
                RoleState role = NewRole(s, "Collector");

                // a 火焰精灵 from the test panel, put into the pet bag from its tip: the catalogue marks it
                GiveGoods(s, 3001, 1);
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 3001, ComposeJobTests.Tip + "Menus/ShiYongIcon");
                Assert.True(s.RunUntil(() => "3001" == role.Data.FairyQualityTuJian));
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");

                // out to the role list (settings' 角色) and in again: the catalogue still marks it, 1 of 2
                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_SheZhi");
                s.Click("UI Root/GUI_SYSTEMSETTING/BtnJueSe");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_SelectRoleUI)));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != GameUIFrameLogic.GetInstance().m_MainUILogic && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen() && Global.Data.PlayGame));
                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JingLing");
                s.Click(tuJianTab + (int)E_UIWindows_Type.E_UiWindows_TuJianBody);
                Assert.True(s.RunUntil(() => null != GameObject.Find(catalogue + "PetGrid/3002")));
                Assert.True(s.Find(catalogue + "PetGrid/3001/GotMark").activeSelf);
                Assert.Null(GameObject.Find(catalogue + "PetGrid/3002/GotMark"));
                Assert.Equal("1/2", s.Text(catalogue + "TuJianNum"));
            }
        }

        [Fact]
        public void AnUnidentifiedSwordFromTheTestPanelIsIdentifiedFromItsTipForGold()
        {
            using (GameSession s = new GameSession())
            {
                // 精钢剑 (1105) has an identifying price (Good.xml LieShaPrice 20000): it comes unidentified
                RoleState role = NewRole(s, "Appraiser");
                GiveGoods(s, 1105, 1);
                GoodsData sword = role.Data.GoodsDataList.Find(g => g.GoodsID == 1105);
                Assert.Equal(0, sword.nIdentified);
                Assert.Equal(0, GoodsManager.GetGoodsDataByDbID(sword.Id).nIdentified);

                // with 30000 gold (the test panel's 金币), 鉴定 in its tip: identified, 20000 spent
                TestPanelJobTests.OpenPageTwo(s);
                s.Type(TestPanelJobTests.GoodsRow + "金币[2]/Input", "20000");
                s.Click(TestPanelJobTests.GoodsRow + "金币[2]/btn");
                Assert.True(s.RunUntil(() => 30000 == Global.Data.roleData.Money1));
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 1105, ComposeJobTests.Tip + "Menus/JianDingIcon");
                Assert.True(s.RunUntil(() => 1 == GoodsManager.GetGoodsDataByDbID(sword.Id).nIdentified));
                Assert.Contains(TMLocalization.Get("STR_JIANDINGCHENGGONGKOUCHU4395") + 20000, s.Hints());
                Assert.Equal(1, sword.nIdentified);
                Assert.Equal(10000, role.Data.Money1);
                Assert.True(s.RunUntil(() => 10000 == Global.Data.roleData.Money1));
            }
        }
    }
}
