/*
 * Drives the bag and warehouse screens through a GameSession and checks each change on both sides:
 * the icons in the client's grids and the server's GoodsData in role.Data.GoodsDataList or
 * role.Warehouse. Icons collects the GoodsIcon of every visible grid child. Icon and OpenTip then
 * pick one by GoodsID, because a grid's icons share one name and cannot be told apart by path.
 * EnterWithBagOpen and OpenWarehouse bring a fresh role to the screens. Tests poll with RunUntil
 * wherever an answer must come back from the server.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using GameServer;
using RoleState = GameServer.RoleState;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The bag jobs clicked through the client's screens against the servers' stand-in: the goods a new role
    /// holds (10 red potions 1001, 10 blue potions 1002, 2 town scrolls 1003) listed in the bag, used, sold
    /// and moved into the warehouse (opened from the warehouse keeper's dialog on the map) and back from the goods tip.
    /// </summary>
    public class BagJobTests
    {
        private const string BagGrid = "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid";
        private const string HouseGrid = "UI Root/GUI_BEIBAO/GoodsGrid";
        /// <summary>
        /// The tip is an instanced panel, so its path ends in "(Clone)"; its action buttons sit
        /// under Menus.
        /// </summary>
        private const string Tip = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)";

        /// <summary>The icons shown in a goods grid (its active children).</summary>
        private static List<GoodsIcon> Icons(GameSession s, string grid)
        {
            List<GoodsIcon> icons = new List<GoodsIcon>();
            Transform t = s.Find(grid).transform;
            for (int i = 0; i < t.childCount; i++)
            {
                // Only children whose own flag is active count, so slots the grid has hidden are
                // skipped.
                if (t.GetChild(i).gameObject.activeSelf)
                {
                    icons.Add(t.GetChild(i).GetComponent<GoodsIcon>());
                }
            }
            return icons;
        }

        /// <summary>
        /// Returns the first visible icon holding goodsID, or null. Tests use the null to assert
        /// that a stack has left a grid.
        /// </summary>
        private static GoodsIcon Icon(GameSession s, string grid, int goodsID)
        {
            foreach (GoodsIcon icon in Icons(s, grid))
            {
                if (icon.goodsData.GoodsID == goodsID)
                {
                    return icon;
                }
            }
            return null;
        }

        /// <summary>Clicks the goods' icon (the icons of a grid share one name); its tip opens.</summary>
        private static void OpenTip(GameSession s, string grid, int goodsID)
        {
            // Sends OnClick straight to the icon's object, since a path cannot single out one
            // icon. One EngineLoop.Tick then lets the tip open before the assert.
            UICamera.Notify(Icon(s, grid, goodsID).gameObject, "OnClick", null);
            EngineLoop.Tick();
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_GoodIconTip));
        }

        private static RoleState EnterWithBagOpen(GameSession s, string user)
        {
            Assert.True(s.Login(user));
            Assert.True(s.CreateRole(user, 0));
            s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_NewBackPack));
            // The server's RoleState is looked up by the client's own RoleID, so both sides name
            // the same role.
            return s.Servers.World.GetRole(Global.Data.roleData.RoleID);
        }

        /// <summary>
        /// A tap on the warehouse keeper (NPC 4) walks there and opens his dialog, whose one item, the warehouse,
        /// opens the warehouse's grid with the bag beside it.
        /// </summary>
        private static void OpenWarehouse(GameSession s)
        {
            GSprite keeper = null;
            // keeper is assigned inside the lambda. The loop polls until ObjectsManager holds the
            // sprite of NPC id World.NPCRoleIDBase + 4, and its RoleID then names the scene object
            // to click.
            Assert.True(s.RunUntil(() => null != (keeper = ObjectsManager.FindSprite(World.NPCRoleIDBase + 4))));
            s.Click("SceneObjects/NPC" + keeper.RoleID);
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NPCDialogUI)));
            Assert.Equal("仓库", s.Text("UI Root/GUI_NPCDIALOG/Grid/0/Title_Lbl"));
            s.Click("UI Root/GUI_NPCDIALOG/Grid/0");
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_CangKu));
            // The warehouse opens the old bag window and the new backpack beside it, so both grids
            // can be checked.
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BeiBao) && s.IsOpen(E_UIWindows_Type.E_UIWindows_NewBackPack));
        }

        /// <summary>
        /// Returns the server's first stack of goodsID, or null once the stack is gone, for example
        /// after selling it or putting it away.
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

        [Fact]
        public void UsingAPotionFromTheBagTakesOneOffItsStackOnTheServerAndInTheBag()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EnterWithBagOpen(s, "bag1");
                List<GoodsIcon> icons = Icons(s, BagGrid);
                // A new role holds three stacks, so the grid shows exactly three visible icons.
                Assert.Equal(3, icons.Count);
                Assert.Equal("10", Icon(s, BagGrid, 1001).GoodsNum.text);
                Assert.Equal("10", Icon(s, BagGrid, 1002).GoodsNum.text);
                Assert.Equal("2", Icon(s, BagGrid, 1003).GoodsNum.text);
                // The hidden CanNotUseSprite marks the potion as usable before it is used.
                Assert.False(Icon(s, BagGrid, 1001).CanNotUseSprite.gameObject.activeSelf);

                OpenTip(s, BagGrid, 1001);
                Assert.Contains("小瓶红药水", s.Find(Tip + "/txtTitle").GetComponent<UILabel>().text);
                s.Click(Tip + "/Menus/ShiyongIcon");

                Assert.True(s.RunUntil(() => Icon(s, BagGrid, 1001).GoodsNum.text == "9"));
                Assert.Equal(9, ServerGoods(role, 1001).GCount);
                // The client's GoodsManager is looked up by the server stack's database Id, so
                // both sides are checked on the same stack: 10 - 1 = 9.
                Assert.Equal(9, GoodsManager.GetGoodsDataByDbID(ServerGoods(role, 1001).Id).GCount);
            }
        }

        [Fact]
        public void ShortTouchesOnAnIconAddUpToNoLongPressButAHeldOneOpensItsTip()
        {
            using (GameSession s = new GameSession())
            {
                EnterWithBagOpen(s, "bag5");
                GameObject icon = Icon(s, BagGrid, 1001).gameObject;
                // four touches of a third of a second each (30 frames a second), a long press is a second
                for (int i = 0; i < 4; i++)
                {
                    UICamera.Notify(icon, "OnPress", true);
                    s.RunUntil(() => false, 10);
                    UICamera.Notify(icon, "OnPress", false);
                    EngineLoop.Tick();
                }
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_GoodIconTip));

                UICamera.Notify(icon, "OnPress", true);
                // The 40-frame limit leaves room for the 30-frame long press of a single held
                // touch.
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_GoodIconTip), 40));
            }
        }

        [Fact]
        public void SellingAStackFromTheBagRemovesItAndPaysItsPriceEach()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EnterWithBagOpen(s, "bag2");
                long money = Global.Data.roleData.Money1;

                OpenTip(s, BagGrid, 1002);
                s.Click(Tip + "/Menus/ChushouIcon");

                // 10 blue potions at PriceTwo 5 each
                Assert.True(s.RunUntil(() => null == Icon(s, BagGrid, 1002)));
                // The whole stack sells at once: 10 × 5 = 50 added to Money1, checked on the
                // client and then on the server.
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == money + 50));
                Assert.Equal(money + 50, role.Data.Money1);
                Assert.Null(ServerGoods(role, 1002));
                // The two other stacks remain.
                Assert.Equal(2, Icons(s, BagGrid).Count);
            }
        }

        [Fact]
        public void AnItemPutInTheWarehouseLeavesTheBagAndComesBackWhenTakenOut()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("bag3"));
                Assert.True(s.CreateRole("bag3", 0));
                RoleState role = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                // the warehouse opens its grid and the bag beside it, and asks for what it holds (nothing yet)
                OpenWarehouse(s);
                Assert.Empty(Icons(s, HouseGrid));

                OpenTip(s, BagGrid, 1003);
                s.Click(Tip + "/Menus/FangruIcon");
                // Putting away moves the whole stack of 2: it leaves the bag grid and the server's
                // goods list, and the warehouse then holds one entry.
                Assert.True(s.RunUntil(() => null != Icon(s, HouseGrid, 1003)));
                Assert.Null(Icon(s, BagGrid, 1003));
                Assert.Equal("2", Icon(s, HouseGrid, 1003).GoodsNum.text);
                Assert.Null(ServerGoods(role, 1003));
                Assert.Single(role.Warehouse);

                OpenTip(s, HouseGrid, 1003);
                s.Click(Tip + "/Menus/QuhuiIcon");
                Assert.True(s.RunUntil(() => null != Icon(s, BagGrid, 1003)));
                Assert.Empty(Icons(s, HouseGrid));
                // Taking back restores the same count of 2 on the server and empties the warehouse
                // on both sides.
                Assert.Equal(2, ServerGoods(role, 1003).GCount);
                Assert.Empty(role.Warehouse);
            }
        }

        private static bool Shown(GameSession s, string button)
        {
            // Reads a menu button's own activeSelf through Transform.Find, so a hidden button is
            // still found and reported false.
            return s.Find(Tip + "/Menus").transform.Find(button).gameObject.activeSelf;
        }

        [Fact]
        public void PuttingAwayIsOfferedOnlyBesideTheWarehouseAndTakingBackIntoAFullBagIsRefused()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EnterWithBagOpen(s, "bag4");
                OpenTip(s, BagGrid, 1003);
                Assert.True(Shown(s, "ShiyongIcon"));
                Assert.True(Shown(s, "ChushouIcon"));
                // Away from the warehouse the tip offers using and selling, but not putting away.
                Assert.False(Shown(s, "FangruIcon"));
                s.Click(Tip + "/OnClickClose");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_GoodIconTip));
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_NewBackPack));

                OpenWarehouse(s);
                OpenTip(s, BagGrid, 1003);
                Assert.True(Shown(s, "FangruIcon"));
                s.Click(Tip + "/Menus/FangruIcon");
                Assert.True(s.RunUntil(() => null != Icon(s, HouseGrid, 1003)));

                // the two potion stacks fill a bag of two
                Global.Data.roleData.BagNum = 2;
                role.Data.BagNum = 2;
                OpenTip(s, HouseGrid, 1003);
                Assert.True(Shown(s, "QuhuiIcon"));
                Assert.False(Shown(s, "FangruIcon"));
                s.Click(Tip + "/Menus/QuhuiIcon");
                // Runs 10 frames with a condition that never holds, so any answer has time to
                // arrive before the checks that nothing moved.
                s.RunUntil(() => false, 10);
                Assert.NotNull(Icon(s, HouseGrid, 1003));
                Assert.Null(Icon(s, BagGrid, 1003));
                Assert.Single(role.Warehouse);
                // the bag-full hint
                Assert.Equal("STR_BEIBAONEIWUKEYONG2672", s.Find("UI Root/GUI_MAINHINT/HintGrid/HintItem0/HintText").GetComponent<UILabel>().text);
            }
        }
    }
}
