/*
 * Drives the client through wearing and removing weapons against the session's servers. After each
 * step it checks three places: the bag and equipment grids, the server role's goods entries, and
 * the attack figures the server sends back. The helpers find a shown goods icon in a grid by
 * GoodsID, open its tip and press a menu button, look up the server's copy of a goods entry, and
 * read the attack and model from the character screen. The tests chain these helpers in the order
 * a player would act. They wait on RunUntil after every request, because the server's reply
 * arrives in later frames.
 */
using System.Reflection;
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
    /// Wearing and taking off equipment against the servers' stand-in: a new warrior wears his novice sword
    /// (新手之剑 1101, attack 12-18); taken off from the bag's equipment grid through its tip it goes back
    /// into the bag and the attack the server sends drops by the sword's, worn again from the bag it rises;
    /// the character screen shows the attack and the sword on the role's model.
    /// </summary>
    public class EquipJobTests
    {
        private const string BagGrid = "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid";
        private const string EquipGrid = "UI Root/GUI_NEWBACKPACK/EquipGrid";
        private const string Tip = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)";
        private const string Attack = "UI Root/GUI_NEWROLEUI/RightAnchor/ShuXingPanel/Down/50/ShuXingValue";

        /// <summary>
        /// Scans only the direct children of the grid and returns the first shown icon whose goods
        /// data carries the GoodsID, or null when none does. Inactive children are skipped, so only
        /// icons on screen count, and a slot without goods data is passed over.
        /// </summary>
        internal static GoodsIcon Icon(GameSession s, string grid, int goodsID)
        {
            Transform t = s.Find(grid).transform;
            for (int i = 0; i < t.childCount; i++)
            {
                GoodsIcon icon = t.GetChild(i).GetComponent<GoodsIcon>();
                if (t.GetChild(i).gameObject.activeSelf && null != icon.goodsData && icon.goodsData.GoodsID == goodsID)
                {
                    return icon;
                }
            }
            return null;
        }

        /// <summary>
        /// Clicks the icon through UICamera, then waits until the tip's menu button can be found.
        /// GameObject.Find only returns active objects, so this also waits for the button to be
        /// shown. The assertion message names the button that never appeared.
        /// </summary>
        private static void ClickTip(GameSession s, string grid, int goodsID, string button)
        {
            UICamera.Notify(Icon(s, grid, goodsID).gameObject, "OnClick", null);
            Assert.True(s.RunUntil(() => null != GameObject.Find(Tip + "/Menus/" + button)), button);
            s.Click(Tip + "/Menus/" + button);
        }

        /// <summary>
        /// Returns the first entry in the server role's goods list with that GoodsID, or null. When
        /// two entries share a GoodsID, only the first is ever returned.
        /// </summary>
        private static GoodsData ServerGoods(RoleState role, int goodsID)
        {
            foreach (GoodsData g in role.Data.GoodsDataList)
            {
                if (g.GoodsID == goodsID)
                {
                    return g;
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first search below t, not testing t itself, for any object whose name ends with
        /// the given text, so a name with a prefix in front still matches.
        /// </summary>
        private static bool Holds(Transform t, string name)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                if (t.GetChild(i).name.EndsWith(name) || Holds(t.GetChild(i), name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Opens the character screen from the entrance: the attack it shows, and whether the model holds the sword.</summary>
        private static string CharacterScreen(GameSession s, out bool sword)
        {
            s.OpenEntrance();
            s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JueSe");
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));
            // the model loads in the next frame
            s.RunUntil(() => false, 3);
            sword = Holds(s.Find("UI Root/GUI_NEWROLEUI").transform, "Weapon_1101");
            string attack = s.Find(Attack).GetComponent<UILabel>().text;
            // Closing the screen here lets the next call open it from the entrance again.
            s.Screen<RoleUILogic>(E_UIWindows_Type.E_UIWindows_RoleUI).Close();
            return attack;
        }

        [Fact]
        public void TheSwordTakenOffGoesToTheBagAndLowersTheAttackAndWornAgainRaisesIt()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("equip1"));
                Assert.True(s.CreateRole("Equipper", 0));
                RoleState role = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                Assert.True(s.RunUntil(() => null != Global.Data.CurrentPropData));
                bool sword;
                // 20 strength gives 20-30, the sword adds 12-18
                Assert.Equal("32-48", CharacterScreen(s, out sword));
                Assert.True(sword);

                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                // The body armour 1201 is checked first, so the null checks that follow cannot
                // pass merely because the grids are still empty.
                Assert.NotNull(Icon(s, EquipGrid, 1201));
                Assert.Null(Icon(s, BagGrid, 1101));
                ClickTip(s, EquipGrid, 1101, "XiexiaIcon");
                Assert.True(s.RunUntil(() => null != Icon(s, BagGrid, 1101)));
                Assert.Null(Icon(s, EquipGrid, 1101));
                // Read without waiting: the bag icon only appears after the server's reply, so the
                // Using flag is already 0 here.
                Assert.Equal(0, ServerGoods(role, 1101).Using);
                // The attack arrives in a separate update and so is waited for; 20 is the minimum
                // without the sword.
                Assert.True(s.RunUntil(() => Global.Data.CurrentPropData.DicProperty[(int)ExtProp.PhysicAttackMin] == 20));
                // The bag is closed before the character screen is opened from the entrance.
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");
                Assert.Equal("20-30", CharacterScreen(s, out sword));
                Assert.False(sword);

                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                ClickTip(s, BagGrid, 1101, "BtnPeiDai");
                Assert.True(s.RunUntil(() => null != Icon(s, EquipGrid, 1101)));
                Assert.Null(Icon(s, BagGrid, 1101));
                Assert.Equal(1, ServerGoods(role, 1101).Using);
                Assert.True(s.RunUntil(() => Global.Data.CurrentPropData.DicProperty[(int)ExtProp.PhysicAttackMin] == 32));
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");
                Assert.Equal("32-48", CharacterScreen(s, out sword));
                Assert.True(sword);
            }
        }

        [Fact]
        public void WearingIsRefusedForAnotherOccupationAndBelowTheLevel()
        {
            using (GameSession s = new GameSession())
            {
                // a warrior whose bag holds the archer's bow (1102) and a sword for level 10 (精钢剑 1105)
                Assert.True(s.Login("equip2"));
                Assert.True(s.CreateRole("Equipper2", 0));
                RoleState role = s.Servers.World.FindRoleByName("Equipper2");
                // The goods are added to the server's copy of the role while the client is
                // stopped. The client then logs in again and enters through role selection, so the
                // bag it receives already holds them.
                s.StopClient();
                role.Data.GoodsDataList.Add(new GoodsData() { Id = 9001, GoodsID = 1102, GCount = 1, BagIndex = 10, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
                role.Data.GoodsDataList.Add(new GoodsData() { Id = 9002, GoodsID = 1105, GCount = 1, BagIndex = 11, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
                s.StartClient();
                Assert.True(s.Login("equip2"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame && null != Global.Data.CurrentPropData));
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");

                // the bow's tip offers no wearing
                UICamera.Notify(Icon(s, BagGrid, 1102).gameObject, "OnClick", null);
                // One frame builds the tip. The button is looked up with transform.Find, which
                // also finds an inactive child, so its activeSelf can be tested.
                EngineLoop.Tick();
                Assert.False(s.Find(Tip + "/Menus").transform.Find("BtnPeiDai").gameObject.activeSelf);
                // the sword's does, but below level 10 the client only hints
                ClickTip(s, BagGrid, 1105, "BtnPeiDai");
                // The refusal shows only as the first hint, whose text is that localization key.
                Assert.Equal("STR_DENGJIDADAOJICAI77", s.Find("UI Root/GUI_MAINHINT/HintGrid/HintItem0/HintText").GetComponent<UILabel>().text);
                // asked anyway, the server refuses both
                GameInstance.Game.SpriteModGoods(1, 9001, 1102, 1, 0, 1, 0);
                GameInstance.Game.SpriteModGoods(1, 9002, 1105, 1, 0, 1, 0);
                // There is no change to wait for, so frames are simply let pass before the
                // server's state is read.
                s.RunUntil(() => false, 20);
                Assert.Equal(0, ServerGoods(role, 1102).Using);
                Assert.Equal(0, ServerGoods(role, 1105).Using);
                Assert.Equal(1, ServerGoods(role, 1101).Using);
                // The minimum attack stays at 32 from the novice sword.
                Assert.Equal(32, Global.Data.CurrentPropData.DicProperty[(int)ExtProp.PhysicAttackMin]);

                // at level 10 it is worn in place of the novice sword
                role.Data.Level = 10;
                Global.Data.roleData.Level = 10;
                ClickTip(s, BagGrid, 1105, "BtnPeiDai");
                Assert.True(s.RunUntil(() => 1 == ServerGoods(role, 1105).Using));
                Assert.Equal(0, ServerGoods(role, 1101).Using);
                // 50 is the base 20 plus 30 from 1105, which replaces the novice sword's 12.
                Assert.True(s.RunUntil(() => Global.Data.CurrentPropData.DicProperty[(int)ExtProp.PhysicAttackMin] == 50));
                // The replaced novice sword returns to the bag.
                Assert.NotNull(Icon(s, BagGrid, 1101));
            }
        }
    }
}
