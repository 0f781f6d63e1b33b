using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The map screens from the minimap: the area map lists the map's NPCs (MapSettings' npcs.xml) and walks to the
    /// one chosen, the world map lists the normal maps (SettingMap.xml) and goes to the one chosen, the deep map
    /// lists the cross-server maps and enters the one chosen while the abyss is open.
    /// </summary>
    public class MapScreensJobTests
    {
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";

        private static void OpenMapTab(GameSession s, E_UIWindows_Type tab)
        {
            s.Click("UI Root/GUI_MainUI/RTopMapNetImage");
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_AreaNavigation));
            if (tab != E_UIWindows_Type.E_UIWindows_AreaNavigation)
            {
                s.Click(Tabs + (int)tab);
                Assert.True(s.IsOpen(tab));
            }
        }

        [Fact]
        public void TheAreaMapWalksToTheNpcChosenAndTheWorldMapGoesToTheMapChosen()
        {
            using (GameSession s = new GameSession())
            {
                EntranceScreensBTests.Warrior(s, "Rover", r => r.Data.Level = 10);

                // the area map: 勇者大陆's NPCs; the warehouse keeper's row walks there and opens his dialog
                OpenMapTab(s, E_UIWindows_Type.E_UIWindows_AreaNavigation);
                Assert.Equal("勇者大陆", s.Text("UI Root/GUI_AREANAVIGATION/MapName"));
                Assert.Equal("村长", s.Text("UI Root/GUI_AREANAVIGATION/NpcGrid/1/Name"));
                Assert.Equal("仓库管理员", s.Text("UI Root/GUI_AREANAVIGATION/NpcGrid/4/Name"));
                s.Click("UI Root/GUI_AREANAVIGATION/NpcGrid/4");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_AreaNavigation));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NPCDialogUI), 1200));
                Assert.Equal("仓库管理员", s.Text("UI Root/GUI_NPCDIALOG/Name_Lbl"));
                s.Click("UI Root/GUI_NPCDIALOG/CloseBtn");

                // the world map: the map the role is on refused, 仙踪林 reached through the teleport
                OpenMapTab(s, E_UIWindows_Type.E_UIWindows_MAP);
                Assert.Equal("仙踪林", s.Text("UI Root/GUI_WORLDNAVIGATION/MapGrid/2/Name"));
                s.Click("UI Root/GUI_WORLDNAVIGATION/MapGrid/1");
                Assert.Contains(TMLocalization.Get("STR_MA_SAME_MAP"), s.Hints());
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_MAP));
                s.Click("UI Root/GUI_WORLDNAVIGATION/MapGrid/2");
                Assert.True(s.RunUntil(() => 2 == Global.Data.roleData.MapCode && Global.Data.PlayGame, 1500));
                Assert.Equal(2, s.Servers.World.FindRoleByName("Rover").Data.MapCode);
            }
        }

        /// <summary>
        /// The deep map's row of the abyss's map (深渊魔域): clicked, and once more when the click only asked for the
        /// abyss's conditions (none known yet).
        /// </summary>
        private static void ClickAbyss(GameSession s)
        {
            const string abyss = "UI Root/GUI_KUAFUNAVIGATION/MapGrid/2018";
            Assert.Equal("深渊魔域", s.Text(abyss + "/Name"));
            bool known = null != KuaFuMainUILogic.kuaFuCondition;
            s.Click(abyss);
            if (!known)
            {
                Assert.True(s.RunUntil(() => null != KuaFuMainUILogic.kuaFuCondition));
                s.Click(abyss);
            }
        }

        /// <summary>A warrior in the game with the abyss open or closed; the client knows no abyss conditions yet (a new start).</summary>
        private static RoleState Diver(GameSession s, bool open)
        {
            RoleState role = EntranceScreensBTests.Warrior(s, "Diver", r => { });
            s.Servers.World.KuaFuOpen = open;
            KuaFuMainUILogic.kuaFuCondition = null;
            OpenMapTab(s, E_UIWindows_Type.E_UIWindow_DeepMineMap);
            return role;
        }

        [Fact]
        public void TheDeepMapTakesTheRoleOntoTheAbyssMapAndTheWorldMapBack()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Diver(s, true);
                ClickAbyss(s);
                Assert.True(s.RunUntil(() => 2018 == Global.Data.roleData.MapCode && Global.Data.PlayGame));
                Assert.Equal(2018, role.Data.MapCode);

                // the way back: the world map's 勇者大陆, through the abyss's teleport
                OpenMapTab(s, E_UIWindows_Type.E_UIWindows_MAP);
                s.Click("UI Root/GUI_WORLDNAVIGATION/MapGrid/1");
                Assert.True(s.RunUntil(() => 1 == Global.Data.roleData.MapCode && Global.Data.PlayGame, 1500));
                Assert.Equal(1, role.Data.MapCode);
            }
        }

        [Fact]
        public void TheDeepMapRefusesTheAbyssWhileItIsClosed()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Diver(s, false);
                ClickAbyss(s);
                Assert.Contains(TMLocalization.Get("STR_WEIMIANPENGZHUANGTIAOJIAN2015"), s.Hints());
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_DeepMineMap));
                s.RunUntil(() => false, 10);
                Assert.Equal(1, role.Data.MapCode);
            }
        }
    }
}
