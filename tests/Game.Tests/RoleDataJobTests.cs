using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The role's data as it changes: the fighting power that the servers' stand-in computes from the
    /// attributes (CombatForceInfo.xml), rising with a better sword (the banner, the welfare's first 战力 tier);
    /// a new level on the role screen, the settings and the main screen's experience bar; a new name on the open
    /// role screen.
    /// </summary>
    public class RoleDataJobTests
    {
        private const string Role = "UI Root/GUI_NEWROLEUI/";
        private const string ShuXing = Role + "RightAnchor/ShuXingPanel/";

        private static void OpenRoleScreen(GameSession s)
        {
            s.OpenEntrance();
            s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JueSe");
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));
        }

        [Fact]
        public void ABetterSwordRaisesThePowerWithTheBannerAndTheWelfaresFirstTierIsTaken()
        {
            using (GameSession s = new GameSession())
            {
                const string ZhanLi = "UI Root/GUI_FULIPARTZHANLI/";
                RoleState role = GrowthStatesJobTests.NewRole(s, "Mighty");
                // attack 32-48 at 1, defence 18-32, magic defence 10-20, dodge and hit 20 at 10
                Assert.True(s.RunUntil(() => null != Global.Data.CurrentPropData));
                Assert.Equal(92, Global.Data.roleData.CombatForce);

                // level 10 and a 青铜剑 (1106, attack 30-45; the 精钢剑 comes unidentified) from the test panel, worn from its tip in the bag
                GrowthStatesJobTests.SetLevel(s, "升级到等级", 10);
                GrowthStatesJobTests.GiveGoods(s, 1106, 1);
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 1106, ComposeJobTests.Tip + "Menus/BtnPeiDai");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng)));
                Assert.Equal("+45", s.Text("UI Root/GUI_ZHANLIUP/Lbl_ZhanDouLiUp"));
                Assert.Equal(137, role.Data.CombatForce);
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");

                // the welfare's 战力 page: 100 reached, taken
                s.Click(GameSession.FunctionButtons + "RightBot_BtnFuLi");
                s.Click("UI Root/GUI_FULI/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindow_FuLiItemZhanLi);
                Assert.Equal("137", s.Text(ZhanLi + "ZhanLi_Lbl"));
                Assert.True(s.RunUntil(() => s.Find(ZhanLi + "Award/1/BtnGet").GetComponent<TMButton>().isEnabled));
                s.Click(ZhanLi + "Award/1/BtnGet");
                Assert.True(s.RunUntil(() => null != GameObject.Find(ZhanLi + "Award/1/yiwancheng")));
                Assert.Contains("领取成功", s.Hints());
            }
        }

        [Fact]
        public void ANewLevelShowsOnTheRoleScreenTheSettingsAndTheExperienceBar()
        {
            using (GameSession s = new GameSession())
            {
                GrowthStatesJobTests.NewRole(s, "Climber");
                Assert.Equal("0/120", s.Text("PlayZone/RoleExpProgressBar/ExpLabel"));

                GrowthStatesJobTests.SetLevel(s, "升级到等级", 30);
                // level 30 asks 354300 (Experience.xml)
                string exp = Global.Data.roleData.Experience + "/354300";
                Assert.Equal(exp, s.Text("PlayZone/RoleExpProgressBar/ExpLabel"));

                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_SheZhi");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_SystemSettingUI));
                Assert.Equal("30级", s.Text("UI Root/GUI_SYSTEMSETTING/lblLevel"));
                s.Click("UI Root/GUI_SYSTEMSETTING/BtnClose");

                OpenRoleScreen(s);
                Assert.Equal("Climber     30级", s.Text(Role + "Name_Label"));
                Assert.Equal("30级", s.Text(ShuXing + "LevelValue"));
                Assert.Equal(exp, s.Text(ShuXing + "Exp"));
            }
        }

        [Fact]
        public void TheRenamedRolesOpenScreenShowsTheNewName()
        {
            using (GameSession s = new GameSession())
            {
                const string Rename = "UI Root/GUI_CHANGENAME/";
                GrowthStatesJobTests.NewRole(s, "Renamer");
                OpenRoleScreen(s);
                Assert.Equal("Renamer     1级", s.Text(Role + "Name_Label"));
                s.Click(Role + "ChangeNameBtn");
                s.Find(Rename + "Input").GetComponent<UIInput>().value = "Neo";
                s.Click(Rename + "SubmitBtn");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.RunUntil(() => s.Text(Role + "Name_Label") == "Neo     1级"));
            }
        }
    }
}
