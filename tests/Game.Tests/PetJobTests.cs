using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The pets' screens from the entrance's pet button: the pet system's 羁绊 tab (PetGroupProperty.xml's
    /// combinations) against the pets the role has sent to fight, which the client asks of the server on entry;
    /// pets got as goods in the bag, put into the pet bag from their tip and sent out or taken back on 出战.
    /// </summary>
    public class PetJobTests
    {
        private const string Fight = "UI Root/GUI_PETFIGHT/";
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";

        /// <summary>
        /// The goods icon showing goods under the object at path, null while there is none (not the blank one a
        /// placeholder makes up when asked for a component it lacks).
        /// </summary>
        internal static GoodsIcon IconUnder(GameSession s, string path)
        {
            foreach (GoodsIcon icon in s.Find(path).GetComponentsInChildren<GoodsIcon>())
            {
                if (null != icon.goodsData)
                {
                    return icon;
                }
            }
            return null;
        }

        /// <summary>A click on the goods icon under the object at path.</summary>
        private static void ClickIcon(GameSession s, string path)
        {
            UICamera.Notify(IconUnder(s, path).gameObject, "OnClick", null);
            EngineLoop.Tick();
        }

        /// <summary>The combinations the bond tab shows, with whether each is active.</summary>
        private static Dictionary<int, bool> Bonds(GameSession s)
        {
            s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindow_JingLin_ZuHe);
            Transform grid = s.Find("UI Root/GUI_JINGLINGPETZUHE/Grid").transform;
            Assert.True(s.RunUntil(() => 2 == grid.childCount));
            Dictionary<int, bool> shown = new Dictionary<int, bool>();
            for (int i = 0; i < grid.childCount; i++)
            {
                PetShowItem item = grid.GetChild(i).GetComponent<PetShowItem>();
                shown[item.groupProperty.ID] = item.zhuZhanEffect.activeSelf && !item.inactiveMask.activeSelf;
            }
            return shown;
        }

        [Fact]
        public void PetsFromTheBagAreSentOutOneOfAKindAndTakenBackAndTheBondFollows()
        {
            using (GameSession s = new GameSession())
            {
                // three pets in the bag: two 火焰精灵 (3001), a 寒冰精灵 (3002)
                RoleState role = EntranceScreensBTests.Warrior(s, "Tamer", r =>
                {
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 9101, GoodsID = 3001, GCount = 1, BagIndex = 20, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 9102, GoodsID = 3001, GCount = 1, BagIndex = 21, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 9103, GoodsID = 3002, GCount = 1, BagIndex = 22, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
                });

                // each into the pet bag from its tip (装备)
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                string bag = "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid";
                string use = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)/Menus/ShiYongIcon";
                foreach (int goodsID in new int[] { 3001, 3001, 3002 })
                {
                    UICamera.Notify(EquipJobTests.Icon(s, bag, goodsID).gameObject, "OnClick", null);
                    Assert.True(s.RunUntil(() => null != GameObject.Find(use)));
                    int pets = Global.Data.JingLingGoodsDataList.Count;
                    s.Click(use);
                    Assert.True(s.RunUntil(() => pets + 1 == Global.Data.JingLingGoodsDataList.Count));
                }
                Assert.Null(EquipJobTests.Icon(s, bag, 3001));
                Assert.Equal(3, role.PetGoods.Count);
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");

                // 出战: the three listed; a 火焰精灵 sent out on the fighting place
                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JingLing");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JingLin_Main)));
                Assert.True(s.RunUntil(() => null != GameObject.Find(Fight + "PetGrid/9103")));
                ClickIcon(s, Fight + "PetGrid/9101");
                s.Click(Fight + "Slot0");
                Assert.True(s.RunUntil(() => null != PetDataController.IsEquipPet(9101)));
                Assert.Contains(TMLocalization.Get("STR_ZHUANGBEIJINGLINGCHENGGONG4183"), s.Hints());
                Assert.True(s.RunUntil(() => null == GameObject.Find(Fight + "PetGrid/9101")));
                Assert.Equal(3001, IconUnder(s, Fight + "Slot0").goodsData.GoodsID);

                // the other 火焰精灵 refused beside it, the 寒冰精灵 sent out: both combinations active
                ClickIcon(s, Fight + "PetGrid/9102");
                s.Click(Fight + "Slot1");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_BUNENGTONGSHISHANGZHEN4191"))));
                Assert.Null(PetDataController.IsEquipPet(9102));
                ClickIcon(s, Fight + "PetGrid/9103");
                s.Click(Fight + "Slot1");
                Assert.True(s.RunUntil(() => null != PetDataController.IsEquipPet(9103)));
                Assert.Equal(2, role.EquipPets.Count);
                Dictionary<int, bool> bonds = Bonds(s);
                Assert.True(bonds[1]);
                Assert.True(bonds[2]);

                // the 寒冰精灵 taken back: the pair's combination no longer active
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_JingLin_Main);
                Assert.True(s.RunUntil(() => null != IconUnder(s, Fight + "Slot1")));
                ClickIcon(s, Fight + "Slot1");
                Assert.True(s.RunUntil(() => null == PetDataController.IsEquipPet(9103)));
                Assert.Contains(TMLocalization.Get("STR_XIEXIAJINGLINGCHENGGONG4184"), s.Hints());
                Assert.True(s.RunUntil(() => null != GameObject.Find(Fight + "PetGrid/9103")));
                Assert.Single(role.EquipPets);
                bonds = Bonds(s);
                Assert.False(bonds[1]);
                Assert.True(bonds[2]);
            }
        }

        [Fact]
        public void TheCatalogueMarksThePetsGotAndTheRecoveryTurnsAPetIntoLingJing()
        {
            using (GameSession s = new GameSession())
            {
                // two pets in the bag; the 火焰精灵 put into the pet bag from its tip
                RoleState role = EntranceScreensBTests.Warrior(s, "Keeper", r =>
                {
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 9201, GoodsID = 3001, GCount = 1, BagIndex = 20, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 9202, GoodsID = 3002, GCount = 1, BagIndex = 21, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
                });
                // the client's catalogue as on a new start (an earlier test's pets are not this role's)
                PetDataController.ClearTuJian();
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                UICamera.Notify(EquipJobTests.Icon(s, "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid", 3001).gameObject, "OnClick", null);
                string use = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)/Menus/ShiYongIcon";
                Assert.True(s.RunUntil(() => null != GameObject.Find(use)));
                s.Click(use);
                Assert.True(s.RunUntil(() => null != PetDataController.GetPetDataByListAndDBID(Global.Data.JingLingGoodsDataList, 9201)));
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");

                // 图鉴: the 火焰精灵 got, the 寒冰精灵 not yet
                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JingLing");
                s.Click(Tabs + (int)E_UIWindows_Type.E_UiWindows_TuJianBody);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UiWindows_TuJianBody)));
                string catalogue = "UI Root/GUI_PETTUJIAN/";
                Assert.True(s.RunUntil(() => null != GameObject.Find(catalogue + "PetGrid/3002")));
                Assert.Equal("火焰精灵", s.Text(catalogue + "PetGrid/3001/Name"));
                Assert.True(s.Find(catalogue + "PetGrid/3001/GotMark").activeSelf);
                Assert.Null(GameObject.Find(catalogue + "PetGrid/3002/GotMark"));
                Assert.Equal("1/2", s.Text(catalogue + "TuJianNum"));
                Assert.Equal("3001", role.Data.FairyQualityTuJian);

                // 回收: nothing chosen refused; the 寒冰精灵 from the bag turned into 10 LingJing
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_PetRecover);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_PetRecover)));
                string recover = "UI Root/GUI_PETRECOVER/";
                Assert.True(s.RunUntil(() => null != GameObject.Find(recover + "PetGrid/9201") && null != GameObject.Find(recover + "PetGrid/9202")));
                s.Click(recover + "RecoverBtn");
                Assert.Contains(TMLocalization.Get("STR_WEIXUANZHONGJINGLINGWU6230"), s.Hints());
                ClickIcon(s, recover + "PetGrid/9202");
                Assert.True(s.Find(recover + "PetGrid/9202/SelectMark").activeSelf);
                s.Click(recover + "RecoverBtn");
                Assert.True(s.RunUntil(() => "10" == s.Text(recover + "LingJing")));
                Assert.Null(GameObject.Find(recover + "PetGrid/9202"));
                Assert.NotNull(GameObject.Find(recover + "PetGrid/9201"));
                Assert.Null(GoodsManager.GetGoodsDataByDbID(9202));
                Assert.Equal(10, role.Data.FairyLingJingMoney);
                Assert.Null(role.Data.GoodsDataList.Find(g => g.Id == 9202));
            }
        }

        [Fact]
        public void BondTabShowsTheCombinationsActiveWhoseEveryPetIsOut()
        {
            using (GameSession s = new GameSession())
            {
                // one pet out (3001): combination 2 needs it alone, combination 1 also 3002
                EntranceScreensBTests.Warrior(s, "Petter", role => role.EquipPets.Add(new GoodsData { Id = 900001, GoodsID = 3001, GCount = 1, Site = 5000 }));
                Assert.True(s.RunUntil(() => null != Global.Data.equipPet && 1 == Global.Data.equipPet.Count));

                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JingLing");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JingLin_Main)));
                Assert.Equal("羁绊", s.Text("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindow_JingLin_ZuHe + "/BtnLabel"));
                s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindow_JingLin_ZuHe);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_JingLin_ZuHe));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_JingLin_Main));

                Transform grid = s.Find("UI Root/GUI_JINGLINGPETZUHE/Grid").transform;
                Assert.True(s.RunUntil(() => 2 == grid.childCount));
                Dictionary<int, bool> shown = new Dictionary<int, bool>();
                for (int i = 0; i < grid.childCount; i++)
                {
                    PetShowItem item = grid.GetChild(i).GetComponent<PetShowItem>();
                    shown[item.groupProperty.ID] = item.zhuZhanEffect.activeSelf && !item.inactiveMask.activeSelf;
                }
                Assert.True(shown[2]);
                Assert.False(shown[1]);
            }
        }
    }
}
