/*
 * Each test opens its own GameSession, drives the client by clicking, typing and reading text at
 * "UI Root" paths, and waits with RunUntil for the server's replies before it asserts on open
 * windows, labels and role data. Roles are set up through helpers on other test classes
 * (EntranceScreensBTests.Warrior, GrowthStatesJobTests.NewRole and SetLevel,
 * CharacterJobTests.ClickEntrance). The session is disposed at the end of each using block, so no
 * test depends on another's roles or screens.
 */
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
    /// Loose ends seen in play: the gem points' tip from the role screen (GemStoneAttribute.xml), the role list
    /// after the selected role is deleted, the guide from the god head with only its goods tip, and the dragon's treasure's
    /// warehouse closed back to the draws, clicked through the client against the servers' stand-in.
    /// </summary>
    public class SeenInPlayJobTests
    {
        /// <summary>
        /// Path prefixes for the role list screen and the dragon treasure screen; child names are
        /// appended to them, so a moved screen node only needs its prefix changed.
        /// </summary>
        private const string Select = "UI Root/GUI_SELECTROLE/";
        private const string Dragon = "UI Root/GUI_DRAGONBAONEW/";

        [Fact]
        public void TheGemTipShowsTheTierTheInlaidGemsReachAndTheNext()
        {
            using (GameSession s = new GameSession())
            {
                const string Tip = "UI Root/GUI_GEMSTONEEffectTips/";
                // a 1级红宝石 (GemStonePoint.xml: 10 points) inlaid in the worn sword
                EntranceScreensBTests.Warrior(s, "Gemmed", r =>
                {
                    // The inlay is linked by the gem's Id (901) in the sword's Jewellist "901|0",
                    // not by its GoodsID 9001, so those two values must stay in step.
                    GoodsData gem = new GoodsData();
                    gem.Id = 901;
                    gem.GoodsID = 9001;
                    gem.GCount = 1;
                    r.Data.UsingGemGoodsList = new List<GoodsData> { gem };
                    // List.Find returns null when no worn goods has GoodsID 1101, and this
                    // assignment would then throw inside the setup callback.
                    r.Data.GoodsDataList.Find(g => g.Using > 0 && g.GoodsID == 1101).Jewellist = "901|0";
                });
                CharacterJobTests.ClickEntrance(s, "CenterBtn_JueSe", E_UIWindows_Type.E_UIWindows_RoleUI);
                // Item2 on the attribute panel is the gem points entry that opens the tip window
                // checked next.
                s.Click("UI Root/GUI_NEWROLEUI/RightAnchor/ShuXingPanel/Item2");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_GemStoneEffectTipsUI));

                // GemStoneAttribute.xml's first tier (10 points) reached, the second next
                string current = s.Text(Tip + "LblCurrentContent");
                // One gem gives exactly the first tier's 10 points, so the current block carries
                // the localized reached marker with that tier's bonus, and the next block the
                // not-yet-reached marker with the second tier's bonus.
                Assert.Contains(TMLocalization.Get("STR_YIJIHUO350"), current);
                Assert.Contains("生命上限 +100", current);
                string next = s.Text(Tip + "LblNextContent");
                Assert.Contains(TMLocalization.Get("STR_WEIJIHUO351"), next);
                Assert.Contains("最大物攻 +20", next);
            }
        }

        [Fact]
        public void TheSelectedRoleDeletedTheOtherIsSelectedAndEntersTheGame()
        {
            using (GameSession s = new GameSession())
            {
                // The two roles are made in separate client runs; on the second login the role
                // list opens, so CreateBtn is needed to reach role creation again.
                Assert.True(s.Login("twoRoles"));
                Assert.True(s.CreateRole("First", 0));
                s.StopClient();
                s.StartClient();
                Assert.True(s.Login("twoRoles"));
                s.Click(Select + "CreateBtn");
                Assert.True(s.CreateRole("Second", 0));
                // The second role's id is recorded right after creation, while it is still the
                // client's current role.
                int second = Global.Data.roleData.RoleID;
                s.StopClient();
                s.StartClient();
                Assert.True(s.Login("twoRoles"));

                // the first role, selected on open, deleted
                s.Click(Select + "DeleteBtn");
                // The confirmation code is copied from the YanZhengMa label into the input, so the
                // test never needs to know what code is shown.
                s.Type("UI Root/GUI_DELETEROLEUIPART/Input", s.Text("UI Root/GUI_DELETEROLEUIPART/YanZhengMa"));
                s.Click("UI Root/GUI_DELETEROLEUIPART/OkBtn");
                SelectRoleUILogic select = s.Screen<SelectRoleUILogic>(E_UIWindows_Type.E_UIWindows_SelectRoleUI);
                // The wait covers the server's reply; the grid check then confirms that the screen
                // dropped the deleted role's node as well as the logic's count.
                Assert.True(s.RunUntil(() => 1 == select.GetRolesCount()));
                Transform grid = s.Find(Select + "RoleGrid").transform;
                Assert.Equal(1, grid.childCount);
                // Role item names embed the role id, so finding RoleSelect under this node shows
                // the remaining row is the second role and that it is selected.
                Assert.NotNull(HostSettings.Find(Select + "RoleGrid/RoleItem" + second + "/RoleSelect"));

                s.Click(Select + "EnterBtn");
                // Both conditions are needed: PlayGame alone would not show which role entered.
                Assert.True(s.RunUntil(() => Global.Data.PlayGame && second == Global.Data.roleData.RoleID));
            }
        }

        [Fact]
        public void TheGodHeadsGuideShowsOnlyTheGoodsTipAndCloses()
        {
            using (GameSession s = new GameSession())
            {
                const string Guide = "UI Root/GUI_BAODIANGUIDE/";
                GrowthStatesJobTests.NewRole(s, "Guided");
                // Level 50 is set through the named command; the wait then ensures GodHeadLevel 1
                // has reached the client before the god head screen opens.
                GrowthStatesJobTests.SetLevel(s, "设置等级", 50);
                Assert.True(s.RunUntil(() => 1 == Global.Data.roleData.GodHeadLevel));
                CharacterJobTests.ClickEntrance(s, "CenterBtn_GodHead", E_UIWindows_Type.E_UIWindows_GodHeadUI);
                s.Click("UI Root/GUI_GodHead/ManuallyUpgrade_Btn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));

                // 灵力's goods tip, no equipment tip beside it
                Assert.Contains("灵力", s.Text(Guide + "GGoodTipsPart/txtTitle"));
                // HostSettings.Find returning null means no equipment tip node exists under the
                // guide.
                Assert.Null(HostSettings.Find(Guide + "GEquipTipsPart"));
                s.Click(Guide + "closeBtn");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
            }
        }

        [Fact]
        public void TheWarehouseClosedByItsButtonBringsBackTheDraws()
        {
            using (GameSession s = new GameSession())
            {
                GrowthStatesJobTests.NewRole(s, "Warden");
                s.ClickBranchTask(10);
                // Inside the treasure screen, delong3 opens the warehouse window.
                s.Click(Dragon + "delong3");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_DragonCangku)));
                // While the warehouse is open the draws' Right panel is absent.
                Assert.Null(HostSettings.Find(Dragon + "Right"));

                s.Click("UI Root/GUI_CANGKUNEW/CloseBtn");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_DragonCangku));
                // Once the warehouse is closed the treasure title returns, and a single draw fills
                // the Right panel's award grid again, which shows the draw panel was rebuilt.
                Assert.Equal(TMLocalization.Get("STR_JULONGBAOCANG294"), s.Text(Dragon + "biaoTiLab"));
                s.Click(Dragon + "NormalOneBtnBang");
                Assert.True(s.RunUntil(() => "强化石x1" == s.Text(Dragon + "Right/GUI_DRAGONRIGHT/AwardGrid/0/GoodsLabel")));
            }
        }
    }
}
