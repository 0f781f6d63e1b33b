using System;
using System.Collections.Generic;
using System.IO;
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
    /// The entrance's screens and their main actions (the titles' tabs, outfits, mount, jewellery, meditation,
    /// skills), clicked as a player does from the main screen against the servers' stand-in; the wing, inscriptions,
    /// holy shield and god head are in GrowthStatesJobTests.
    /// </summary>
    public class EntranceActionsJobTests
    {
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/";
        private const string Skill = "UI Root/GUI_SKILL/";

        [Fact]
        public void TheTitlesTabsOpenTheBagAndTheRole()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Titled", r => r.Data.Level = 30);
                TextWriter stderr = Console.Error;
                StringWriter errors = new StringWriter();
                Console.SetError(errors);
                try
                {
                    // 称号 with the role system's tabs; 背包 opens the bag with the role's goods in place of the titles
                    CharacterJobTests.ClickEntrance(s, "CenterBtn_ChengHao", E_UIWindows_Type.E_UIWindows_ChengHao);
                    Assert.Equal("背包", s.Text(Tabs + "BtnItem" + (int)E_UIWindows_Type.E_UIWindows_BEIBAO + "/BtnLabel"));
                    s.Click(Tabs + "BtnItem" + (int)E_UIWindows_Type.E_UIWindows_BEIBAO);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NewBackPack)));
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_ChengHao));
                    int bagGoods = role.Data.GoodsDataList.FindAll(g => g.Using <= 0).Count;
                    Assert.True(s.RunUntil(() => EntranceScreensDTests.Rows(s, "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid") == bagGoods));

                    // 属性: the role screen with his name and level, the bag closed
                    s.Click(Tabs + "BtnItem" + (int)E_UIWindows_Type.E_UIWindows_ROLE);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_NewBackPack));
                    Assert.Equal("Titled     30级", s.Text("UI Root/GUI_NEWROLEUI/Name_Label"));
                }
                finally
                {
                    Console.SetError(stderr);
                }
                Assert.DoesNotContain("没有添加到字典中", errors.ToString());
            }
        }

        [Fact]
        public void TheRoleAndTheSkillsAreLeftByTheTopBarsCloseAndOpenAgain()
        {
            using (GameSession s = new GameSession())
            {
                const string close = "UI Root/GUI_PUBLICTOP/CloseBtn";
                GrowthStatesJobTests.NewRole(s, "Leaver");
                // twice: each screen opens again from the main screen after the top bar's close
                for (int i = 0; i < 2; i++)
                {
                    // the role screen from the entrance, its own tab selected; the bag's tab and back
                    CharacterJobTests.ClickEntrance(s, "CenterBtn_JueSe", E_UIWindows_Type.E_UIWindows_RoleUI);
                    Assert.True(s.Find(Tabs + "BtnItem" + (int)E_UIWindows_Type.E_UIWindows_ROLE + "/BtnSelect").activeSelf);
                    s.Click(Tabs + "BtnItem" + (int)E_UIWindows_Type.E_UIWindows_BEIBAO);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NewBackPack)));
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI));
                    s.Click(Tabs + "BtnItem" + (int)E_UIWindows_Type.E_UIWindows_ROLE);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));
                    s.Click(close);
                    Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));
                    Assert.Null(GameObject.Find(Tabs));

                    // from the main screen's photo
                    s.Click("UI Root/GUI_MainUI/RolePhoto");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));
                    Assert.NotNull(GameObject.Find(Tabs + "BtnItem" + (int)E_UIWindows_Type.E_UIWindows_ROLE));
                    s.Click(close);
                    Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));

                    // the skill screen
                    CharacterJobTests.ClickEntrance(s, "CenterBtn_JiNeng", E_UIWindows_Type.E_UIWindows_SkillUI);
                    s.Click(close);
                    Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_SkillUI)));
                    Assert.Null(GameObject.Find(close));
                }

                // the role screen's 魔魂 opens the awakening in its place: its close leaves to the main screen, no role screen left without its bar
                s.Click("UI Root/GUI_MainUI/RolePhoto");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));
                s.Click("UI Root/GUI_NEWROLEUI/MoHunBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_MoHunJueXing)));
                s.Click(close);
                Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_MoHunJueXing)));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI));

                // the bag's tab left by the bag's own close: the bar and the tabs go with it
                s.Click("UI Root/GUI_MainUI/RolePhoto");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));
                s.Click(Tabs + "BtnItem" + (int)E_UIWindows_Type.E_UIWindows_BEIBAO);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NewBackPack)));
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");
                Assert.True(s.RunUntil(() => null == GameObject.Find(close)));
                Assert.Null(GameObject.Find(Tabs));
            }
        }

        [Fact]
        public void OutfitsOpenWithoutTheLockedWingTabsCondition()
        {
            using (GameSession s = new GameSession())
            {
                // the outfits' wing tab opens at level 40 (SystemOpen.xml): at 30 it is left out, and said nowhere
                EntranceScreensBTests.Warrior(s, "Dresser", r => r.Data.Level = 30);
                CharacterJobTests.ClickEntrance(s, "CenterBtn_WaiGuan", E_UIWindows_Type.E_UIWindows_Fashion_Cloth);
                Assert.Null(GameObject.Find(Tabs + "BtnItem" + ((int)E_UIWindows_Type.E_UIWindows_OneGodForm + 2)));
                Assert.Equal("武器", s.Text(Tabs + "BtnItem" + ((int)E_UIWindows_Type.E_UIWindows_OneGodForm + 1) + "/BtnLabel"));
                Assert.Empty(s.Hints());
            }
        }

        [Fact]
        public void TheMountLevelsUpWithItsMaterialUntilNoneIsLeft()
        {
            using (GameSession s = new GameSession())
            {
                const string mount = "UI Root/GUI_NEWMOUNT/";
                // a new role's first mount at level 1; a level takes one 坐骑经验丹 (MountsExpGoods "1402,1")
                RoleState role = EntranceScreensBTests.Warrior(s, "Rider", r =>
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 900, GoodsID = 1402, GCount = 2, BagIndex = 50 }));
                CharacterJobTests.ClickEntrance(s, "CenterBtn_ZuoQi", E_UIWindows_Type.E_UIWindows_NewMountMain);
                Assert.Equal("1", s.Text(mount + "MountLevel_Lbl"));

                s.Click(mount + "UpBtn");
                Assert.True(s.RunUntil(() => s.Text(mount + "MountLevel_Lbl") == "2"));
                s.Click(mount + "UpBtn");
                Assert.True(s.RunUntil(() => s.Text(mount + "MountLevel_Lbl") == "3"));
                Assert.Equal(0, GoodsManager.GetTotalGoodsCountByID(1402));
                Assert.Equal(3, role.Data.mountsDataV2.Level);

                // no material left: the button is off, and the server refuses the level too
                Assert.False(s.Find(mount + "UpBtn").GetComponent<TMButton>().isEnabled);
                GameInstance.Game.SendData(string.Format("{0}", role.RoleID), 1989);
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_WUPINBUZU3472"))));
                Assert.Equal(3, role.Data.mountsDataV2.Level);
            }
        }

        [Fact]
        public void AnOrnamentGoesIntoAnOpenHoleAndBackToTheBag()
        {
            using (GameSession s = new GameSession())
            {
                const string holes = "UI Root/GUI_SHIPINZHUANGPEI/HoleGrid/";
                // the four holes of a new role, the first one open; a 守护项链 in the bag
                RoleState role = EntranceScreensBTests.Warrior(s, "Jeweller", r =>
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 600, GoodsID = 7001, GCount = 1, BagIndex = 50 }));
                CharacterJobTests.ClickEntrance(s, "CenterBtn_ShiPin", E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei);
                Assert.True(s.RunUntil(() => null != GameObject.Find(holes + "Hole4")));
                Assert.False(s.Find(holes + "Hole1").transform.Find("Lock").gameObject.activeSelf);
                Assert.True(s.Find(holes + "Hole2").transform.Find("Lock").gameObject.activeSelf);

                // the open hole takes the ornament out of the bag
                s.Click(holes + "Hole1");
                Assert.True(s.RunUntil(() => s.Text(holes + "Hole1/Name_Lbl") == "守护项链"));
                Assert.True(s.RunUntil(() => 0 == GoodsManager.GetTotalGoodsCountByID(7001)));
                Assert.Equal(7001, role.Data.OrnamentHoleInfoList.Find(h => h.nHoleIndex == 1).nGoodsID);

                // taken off, it goes back to the bag; a locked hole takes nothing, the server refuses it
                s.Click(holes + "Hole1");
                Assert.True(s.RunUntil(() => s.Text(holes + "Hole1/Name_Lbl") == string.Empty));
                Assert.True(s.RunUntil(() => 1 == GoodsManager.GetTotalGoodsCountByID(7001)));
                ShiPinManager.RequestOrnamentInlay(role.RoleID, 2, 600);
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_CAOWEISHANGWEIJIESUO475"))));
                Assert.Equal(0, role.Data.OrnamentHoleInfoList.Find(h => h.nHoleIndex == 2).nGoodsID);
                Assert.NotNull(role.Data.GoodsDataList.Find(g => g.Id == 600));
            }
        }

        /// <summary>The client's heartbeat, as its scene sends it every half minute.</summary>
        private static void Heartbeat(GameSession s, RoleState role)
        {
            GameInstance.Game.SendData(string.Format("{0}:0:0", role.RoleID), 29);
        }

        [Fact]
        public void MeditationAddsItsTimeToTheTrainingUntilTheRoleWalks()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Hermit", r => { });
                // the first heartbeat after entering counts from then; a heartbeat later without a step, the role meditates
                Assert.True(s.RunUntil(() => role.LastHeart != DateTime.MinValue));
                Heartbeat(s, role);
                Assert.True(s.RunUntil(() => 1 == Global.Data.MeditateState));

                // ten minutes of it up to the next heartbeat: the meditation screen shows them to take
                role.LastHeart = role.LastHeart.AddSeconds(-600);
                Heartbeat(s, role);
                Assert.True(s.RunUntil(() => Global.Data.XiuXingSecs >= 600));
                CharacterJobTests.ClickEntrance(s, "CenterBtn_MingXiang", E_UIWindows_Type.E_UIWindows_MinXiangUI);
                Assert.Equal(Global.GetTimeStrBySecEx(role.XiuXingSecs), s.Text("UI Root/GUI_XIUXING/XiuXingTime_Lbl"));
                Assert.True(s.Find("UI Root/GUI_XIUXING/LingQuBtn").activeSelf);
                s.Click("UI Root/GUI_XIUXING/CloseBtn");

                // a walk to the village head ends it at the next heartbeat, the time kept
                int secs = role.XiuXingSecs;
                s.Click("SceneObjects/NPC" + (GameServer.World.NPCRoleIDBase + 1));
                Assert.True(s.RunUntil(() => role.Moved));
                Heartbeat(s, role);
                Assert.True(s.RunUntil(() => 0 == Global.Data.MeditateState));
                Assert.Equal(secs, role.XiuXingSecs);
            }
        }

        [Fact]
        public void TheSkillsUpgradeTabLevelsTheBasicAttackUp()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "Fighter", r => { r.Data.Level = 5; r.Data.Money1 = 1000; });
                CharacterJobTests.ClickEntrance(s, "CenterBtn_JiNeng", E_UIWindows_Type.E_UIWindows_SkillUI);

                // the upgrade tab opens on the basic attack (100 gold to level 2, SkillLevelUp.xml)
                s.Click(Skill + "UpgradeTab/ButtonWidget2");
                Assert.Equal("普通攻击", s.Text(Skill + "SkillName"));
                Assert.Equal("100", s.Text(Skill + "UpgradePanel/CostBox/CostMoney"));
                s.Click(Skill + "UpgradePanel/Upgrade");
                Assert.True(s.RunUntil(() => SkillManager.GetSkillDataByID(100).SkillLevel == 2));
                Assert.Equal(2, role.Data.SkillDataList.Find(k => k.SkillID == 100).SkillLevel);
                Assert.Equal(900, role.Data.Money1);
            }
        }
    }
}
