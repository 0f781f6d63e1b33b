/*
 * Each test runs a GameSession, creates a role with a helper factory whose lambda seeds the role's
 * server-side state, then clicks "UI Root/..." object paths as a player would. RunUntil polls
 * until a label, a window or the server-side RoleState changes, because replies arrive after the
 * click. Refusals are checked through the hints shown. RunUntil with a short limit of 30, asserted
 * false, checks that something did not happen within that bound. Some steps send raw "roleId:args"
 * strings with a command number through GameInstance.Game.SendData, to reach server checks the
 * screen gives no button for.
 */
using System;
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
    /// The role's growth screens that the first commit feeds: the soul artifact, the crown,
    /// awakening, titles, the book, the mount's skins and equipment, the outfits' upgrade and recycling, the
    /// catalogue, the pets' detail and formation, the goddess, the chapter's end, the meditation bar; each
    /// clicked as a player does against the servers' stand-in.
    /// </summary>
    public class GrowthScreensJobTests
    {
        [Fact]
        public void TheSoulArtifactSmeltsTheBagsEquipmentUpItsLevelsAndRefusesAtTheTop()
        {
            using (GameSession s = new GameSession())
            {
                // Grid rows are named by the item's database id, so "EquipGrid/901" is the first
                // seeded sword.
                const string hunQi = "UI Root/GUI_HUNQI/";
                // four swords in the bag: 10 experience each, 20 a level (HunQi.xml), level 3 the top
                RoleState role = EntranceScreensBTests.Warrior(s, "Smelter", r =>
                {
                    for (int i = 0; i < 4; i++)
                    {
                        // Database ids 901 to 904, each one of goods 1105 with a count of 1.
                        ComposeJobTests.Add(r, 901 + i, 1105, 1);
                    }
                });
                // OpenTab clicks the entrance button, then opens the windows given; here the soul
                // artifact is reached through the titles entrance.
                ComposeJobTests.OpenTab(s, "CenterBtn_ChengHao", E_UIWindows_Type.E_UIWindows_ChengHao, E_UIWindows_Type.E_UIWindows_HunQiSystem, E_UIWindows_Type.E_UIWindows_HunQiSystem);
                // The level comes from the server reply, so it is polled rather than read at once.
                Assert.True(s.RunUntil(() => s.Text(hunQi + "Level_Lbl") == "1"));
                Assert.Equal("1", s.Text(hunQi + "Suit_Lbl"));
                // All four seeded swords are listed as material.
                Assert.Equal(4, EntranceScreensDTests.Rows(s, hunQi + "EquipGrid"));
                Assert.Equal("精钢剑", s.Text(hunQi + "EquipGrid/901/Name_Lbl"));

                s.Click(hunQi + "RongLianBtn");
                // Four swords × 10 experience = 40, at 20 a level: two levels, from 1 to 3.
                Assert.True(s.RunUntil(() => s.Text(hunQi + "Level_Lbl") == "3"));
                Assert.Contains("融炼成功", s.Hints());
                Assert.Equal("2", s.Text(hunQi + "Suit_Lbl"));
                // Smelting uses up every listed sword, leaving the grid empty.
                Assert.Equal(0, EntranceScreensDTests.Rows(s, hunQi + "EquipGrid"));
                Assert.Equal(3, role.HunQiLevel);
                Assert.Null(role.Data.GoodsDataList.Find(g => g.GoodsID == 1105));

                // at the top: the server refuses more
                GoodsData sword = role.Data.GoodsDataList.Find(g => g.Using > 0);
                // Command 1531 with "roleId:itemId," goes straight to the server, since the screen
                // has nothing left to smelt.
                GameInstance.Game.SendData(role.RoleID + ":" + sword.Id + ",", 1531);
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败")));
                // The refusal leaves the level at its top of 3.
                Assert.Equal(3, role.HunQiLevel);
            }
        }

        [Fact]
        public void TheTitlesScreenShowsTheRolesTitlesAndPutsOneOn()
        {
            using (GameSession s = new GameSession())
            {
                const string titles = "UI Root/GUI_CHENGHAO/";
                // The use button of the item tip that ClickTip opens from the bag.
                const string Use = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/Menus/ShiyongIcon";
                // the goods of two titles (ChengHao.xml's Item) from the test panel, used from the bag
                RoleState role = EntranceScreensBTests.Warrior(s, "Titler", r => { });
                for (int i = 1; i <= 2; i++)
                {
                    GrowthStatesJobTests.GiveGoods(s, 9200 + i, 1);
                    ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 9200 + i, Use);
                    // The lambda reads i during this iteration's RunUntil, before the loop moves
                    // on, so it waits for exactly i titles.
                    Assert.True(s.RunUntil(() => null != Global.Data.roleData.TitleDatas && Global.Data.roleData.TitleDatas.Count == i));
                    // Using the title goods consumes it from the bag.
                    Assert.Equal(0, GoodsManager.GetTotalGoodsCountByID(9200 + i));
                }
                // a title had already: its goods stay
                GrowthStatesJobTests.GiveGoods(s, 9201, 1);
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 9201, Use);
                // A title the role already has is refused: within the short limit the goods never
                // leave the bag.
                Assert.False(s.RunUntil(() => 0 == GoodsManager.GetTotalGoodsCountByID(9201), 30));
                Assert.Equal(2, role.Data.TitleDatas.Count);
                // The bag is closed before the titles screen is opened from its own entrance.
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");

                CharacterJobTests.ClickEntrance(s, "CenterBtn_ChengHao", E_UIWindows_Type.E_UIWindows_ChengHao);
                // the titles of ChengHao.xml the role has, none worn; the title goods (946)
                Assert.Equal("初出茅庐", s.Text(titles + "TitleGrid/1/Name_Lbl"));
                // Rows are keyed by title id. Neither title shows the Using marker, since using
                // the goods adds a title without wearing it.
                Assert.Null(GameObject.Find(titles + "TitleGrid/1/Using"));
                Assert.Null(GameObject.Find(titles + "TitleGrid/2/Using"));
                // The dress grid fills after the reply, so its row count is polled.
                Assert.True(s.RunUntil(() => EntranceScreensDTests.Rows(s, titles + "DressGrid") == 2));
                Assert.Equal("勇者无畏", s.Text(titles + "DressGrid/2/Name_Lbl"));

                s.Click(titles + "TitleGrid/2/UseBtn");
                Assert.True(s.RunUntil(() => null != GameObject.Find(titles + "TitleGrid/2/Using")));
                s.Click(titles + "TitleGrid/1/UseBtn");
                // Wearing title 1 moves the marker from title 2, so one title is worn at a time.
                Assert.True(s.RunUntil(() => null != GameObject.Find(titles + "TitleGrid/1/Using")));
                Assert.Null(GameObject.Find(titles + "TitleGrid/2/Using"));
                // The server-side record for title 1 has IsUse set to 1.
                Assert.Equal(1, role.Data.TitleDatas.Find(t => t.ID == 1).IsUse);

                // a title the role does not have changes nothing
                GameInstance.Game.SendData(role.RoleID + ":3", (int)TCPGameServerCmds.CMD_SPR_SETTITLESTATUS);
                // Title 3 is not owned. Within the short limit, title 1 keeps its marker and no
                // row for title 3 appears.
                Assert.False(s.RunUntil(() => null == GameObject.Find(titles + "TitleGrid/1/Using") || null != GameObject.Find(titles + "TitleGrid/3"), 30));
            }
        }

        [Fact]
        public void TheMountsSkinsAreExchangedAtTheirLevelAndPutOn()
        {
            using (GameSession s = new GameSession())
            {
                const string skins = "UI Root/GUI_NEWMOUNTSKIN/";
                // a new role's first mount at level 1; DuiHuanMounts.xml: 火焰战马 at level 1, 冰霜战马 at 3
                RoleState role = EntranceScreensBTests.Warrior(s, "Skinner", r => { });
                // The skin screen is reached through the mount entrance, the tab type
                // E_UiWindows_FaZhenFazhen, then the skin window.
                ComposeJobTests.OpenTab(s, "CenterBtn_ZuoQi", E_UIWindows_Type.E_UIWindows_NewMountMain, E_UIWindows_Type.E_UiWindows_FaZhenFazhen, E_UIWindows_Type.E_UIWindows_NewMountSkin);
                Assert.Equal("1", s.Text(skins + "MountLevel_Lbl"));
                // Rows are keyed by skin id, 101 and 102; row 102 shows its required level of 3.
                Assert.Equal(2, EntranceScreensDTests.Rows(s, skins + "SkinGrid"));
                Assert.Equal("火焰战马", s.Text(skins + "SkinGrid/101/Name_Lbl"));
                Assert.Equal("3", s.Text(skins + "SkinGrid/102/Level_Lbl"));

                s.Click(skins + "SkinGrid/101/DuiHuanBtn");
                // Once exchanged, the row's exchange button is replaced by a put-on button.
                Assert.True(s.RunUntil(() => null != GameObject.Find(skins + "SkinGrid/101/TakeBtn")));
                Assert.Contains(101, role.Data.mountsDataV2.SkinIDs);
                s.Click(skins + "SkinGrid/101/TakeBtn");
                Assert.True(s.RunUntil(() => null != GameObject.Find(skins + "SkinGrid/101/Using")));
                // Putting the skin on records it as the mount's UsingSkinID.
                Assert.Equal(101, role.Data.mountsDataV2.UsingSkinID);

                // the mount is below the other skin's level
                s.Click(skins + "SkinGrid/102/DuiHuanBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains("兑换等级不足")));
                // After the refusal, the server-side skin list still lacks 102.
                Assert.DoesNotContain(102, role.Data.mountsDataV2.SkinIDs);
            }
        }

        [Fact]
        public void TheMountsEquipmentIsPutOnAtTheMountsLevelAndTakenOff()
        {
            using (GameSession s = new GameSession())
            {
                const string equip = "UI Root/GUI_NEWMOUNTEQUIP/";
                // a saddle for a level 1 mount, armour for level 5
                RoleState role = EntranceScreensBTests.Warrior(s, "Saddler", r =>
                {
                    ComposeJobTests.Add(r, 901, 6001, 1);
                    // Item 901 is goods 6001 (the saddle) and item 902 is goods 6002 (the armour
                    // for a level 5 mount).
                    ComposeJobTests.Add(r, 902, 6002, 1);
                });
                ComposeJobTests.OpenTab(s, "CenterBtn_ZuoQi", E_UIWindows_Type.E_UIWindows_NewMountMain, E_UIWindows_Type.E_UIWindows_FaZhenBraranoCheng, E_UIWindows_Type.E_UIWindows_NewMountEquip);
                // Nothing is equipped yet; both items are listed in the bag grid.
                Assert.Equal(0, EntranceScreensDTests.Rows(s, equip + "EquipGrid"));
                Assert.Equal("骑士马鞍", s.Text(equip + "BagGrid/901/Name_Lbl"));

                s.Click(equip + "BagGrid/901/PutOnBtn");
                Assert.True(s.RunUntil(() => null != GameObject.Find(equip + "EquipGrid/901")));
                // Putting on moves the row, under the same id 901, from the bag grid to the
                // equipment grid.
                Assert.Null(GameObject.Find(equip + "BagGrid/901"));
                Assert.Equal(1, role.Data.GoodsDataList.Find(g => g.Id == 901).Using);

                // the armour wants a level 5 mount
                s.Click(equip + "BagGrid/902/PutOnBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains("坐骑等级不足")));
                // The refused armour keeps Using at 0.
                Assert.Equal(0, role.Data.GoodsDataList.Find(g => g.Id == 902).Using);

                s.Click(equip + "EquipGrid/901/TakeOffBtn");
                Assert.True(s.RunUntil(() => null != GameObject.Find(equip + "BagGrid/901")));
                // Taking off moves the row back and clears Using.
                Assert.Equal(0, role.Data.GoodsDataList.Find(g => g.Id == 901).Using);
            }
        }

        [Fact]
        public void AnOutfitIsLevelledForSurfaceMoneyAndStarredWithAnotherOfItsKind()
        {
            using (GameSession s = new GameSession())
            {
                const string up = "UI Root/GUI_WAIGUANQIANGHUA/";
                // two 锦绣时装 and 15 outfit money: level 1 costs 10, level 2 20
                RoleState role = EntranceScreensBTests.Warrior(s, "Tailor", r =>
                {
                    ComposeJobTests.Add(r, 901, 1501, 1);
                    ComposeJobTests.Add(r, 902, 1501, 1);
                    // 15 outfit money covers level 1 (10) but not level 2 (20).
                    r.Data.SurfaceMoney = 15;
                });
                ComposeJobTests.OpenTab(s, "CenterBtn_WaiGuan", E_UIWindows_Type.E_UIWindows_Fashion_Cloth, E_UIWindows_Type.E_UIWindows_FashionQiangHua, E_UIWindows_Type.E_UIWindows_Fashion_QiangHua);
                Assert.Equal("15", s.Text(up + "SurfaceMoney_Lbl"));
                Assert.Equal("锦绣时装", s.Text(up + "OutfitGrid/901/Name_Lbl"));
                Assert.Equal("0", s.Text(up + "OutfitGrid/901/Level_Lbl"));

                s.Click(up + "OutfitGrid/901/LvUpBtn");
                Assert.True(s.RunUntil(() => s.Text(up + "OutfitGrid/901/Level_Lbl") == "1"));
                // 15 − 10 leaves 5.
                Assert.Equal("5", s.Text(up + "SurfaceMoney_Lbl"));
                s.Click(up + "OutfitGrid/901/LvUpBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains("外观币不足")));
                // 5 is short of 20; Forge_level stays at 1.
                Assert.Equal(1, role.Data.GoodsDataList.Find(g => g.Id == 901).Forge_level);

                // a star takes the other 锦绣时装; then none is left for the next
                s.Click(up + "OutfitGrid/901/StarUpBtn");
                Assert.True(s.RunUntil(() => s.Text(up + "OutfitGrid/901/Star_Lbl") == "1"));
                // The star consumes item 902, so its row goes.
                Assert.Null(GameObject.Find(up + "OutfitGrid/902"));
                s.Click(up + "OutfitGrid/901/StarUpBtn");
                // With no second outfit of the kind, the next star is refused.
                Assert.True(s.RunUntil(() => s.Hints().Contains("升星需要另一件同样的外观")));
            }
        }

        [Fact]
        public void OutfitsAreRecycledForSurfaceMoneyButNotAWornOne()
        {
            using (GameSession s = new GameSession())
            {
                const string back = "UI Root/GUI_WAIGUANHUISHOU/";
                RoleState role = EntranceScreensBTests.Warrior(s, "Recycler", r =>
                {
                    ComposeJobTests.Add(r, 901, 1501, 1);
                    ComposeJobTests.Add(r, 902, 1502, 1);
                    // Surfaces entry 272 set to item 901 is what makes 901 the worn outfit in this
                    // test.
                    r.Surfaces[272] = 901;
                });
                ComposeJobTests.OpenTab(s, "CenterBtn_WaiGuan", E_UIWindows_Type.E_UIWindows_Fashion_Cloth, E_UIWindows_Type.E_UIWindows_FashionHuiShou, E_UIWindows_Type.E_UIWindows_Fashion_HuiShou);
                // The worn outfit is still listed; it is refused only on recycling.
                Assert.Equal(2, EntranceScreensDTests.Rows(s, back + "OutfitGrid"));

                s.Click(back + "OutfitGrid/902");
                // Clicking a row selects it for the recycle button.
                Assert.NotNull(GameObject.Find(back + "OutfitGrid/902/Selected"));
                s.Click(back + "HuiShouBtn");
                Assert.True(s.RunUntil(() => null == GameObject.Find(back + "OutfitGrid/902")));
                Assert.Equal("10", s.Text(back + "SurfaceMoney_Lbl"));
                // Recycling 902 pays 10, shown both on the label and in the server-side
                // SurfaceMoney.
                Assert.Equal(10, role.Data.SurfaceMoney);

                // the worn one stays
                s.Click(back + "OutfitGrid/901");
                Assert.NotNull(GameObject.Find(back + "OutfitGrid/901/Selected"));
                s.Click(back + "HuiShouBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains("外观穿着中，不能回收")));
                // The refused worn outfit stays in the goods list.
                Assert.NotNull(role.Data.GoodsDataList.Find(g => g.Id == 901));
            }
        }

        [Fact]
        public void HandingInTheChaptersLastTaskShowsTheChapterDone()
        {
            using (GameSession s = new GameSession())
            {
                // at 拜访药店; TaskZhangJie.xml: 采集草药 begins the next chapter
                EntranceScreensBTests.Warrior(s, "Chapter", r =>
                {
                    r.Data.Level = 3;
                    r.Data.CompletedMainTaskID = 1001;
                    r.Data.TaskDataList.Clear();
                    // Main task 1001 is done and the only task in progress is 1002, under database
                    // id 9001.
                    r.Data.TaskDataList.Add(new TaskData() { DbID = 9001, DoingTaskID = 1002 });
                });
                // The task tracker in the main left box is what leads to the task's NPC.
                s.Click("MainGame/NewStage/GUI_MAINLEFTBOX/A|MainTaskInfo");
                // A long limit of 3000, far beyond the others, for the NPC dialog to come up.
                Assert.True(s.RunUntil(() => "药店老板" == s.Text("UI Root/GUI_NPCDIALOG/Name_Lbl"), 3000));
                s.Click("UI Root/GUI_NPCDIALOG/Grid/0");
                // The first dialog row is clicked twice; the chapter window is expected only after
                // the second.
                s.Click("UI Root/GUI_NPCDIALOG/Grid/0");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_ChapterFinish)));
                Assert.Equal("第一章 勇者大陆", s.Text("UI Root/GUI_CHAPTERFINISH/Name_Lbl"));
                Assert.Equal("采集草药", s.Text("UI Root/GUI_CHAPTERFINISH/Task_Lbl"));
                s.Click("UI Root/GUI_CHAPTERFINISH/CloseBtn");
                // Closing the window takes it off the open list at once, without polling.
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_ChapterFinish));
            }
        }

        [Fact]
        public void TheMeditationBarShowsTheMeditationsTimeAsExperienceAndTakesIt()
        {
            using (GameSession s = new GameSession())
            {
                const string bar = "UI Root/GUI_MINGXIANGAWARDBAR/";
                // ten minutes of meditation at level 7: 100 experience a minute (MeditateData.xml)
                RoleState role = WelfareJobTests.Warrior(s, "Meditator", r => r.MeditateSecs = 600);
                // a heartbeat later without a step the role meditates, and the bar comes up
                Assert.True(s.RunUntil(() => role.LastHeart != DateTime.MinValue));
                // Command 29 is sent with the role id and two zero fields.
                GameInstance.Game.SendData(string.Format("{0}:0:0", role.RoleID), 29);
                // 600 s = 10 minutes × 100 experience a minute = 1000.
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_MingXiangAwardBar) && s.Text(bar + "AwardLabel") == "1000"));
                // The time label uses the same formatter as Global.GetTimeStrBySecEx.
                Assert.Equal(Global.GetTimeStrBySecEx(600), s.Text(bar + "TimeLabel"));

                s.Click(bar + "LingQuBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.Experience == 1000));
                Assert.True(s.RunUntil(() => s.Text(bar + "AwardLabel") == "0"));
                // Claiming pays the 1000 experience and resets the server-side meditation time to
                // zero.
                Assert.Equal(0, role.MeditateSecs);
            }
        }

        [Fact]
        public void TheBooksRunesAreActivatedForGoldAsTheLuckGrows()
        {
            using (GameSession s = new GameSession())
            {
                const string book = "UI Root/GUI_MEILANBOOK/";
                // a try costs 1000 gold and succeeds at 2 luck, a failure adds 1
                RoleState role = EntranceScreensBTests.Warrior(s, "Reader", r =>
                {
                    r.Data.Money1 = 2500;
                    // The success threshold is luck 2, so starting at 1 makes the first try fail
                    // and the second succeed.
                    r.Data.MeiLanLuckyValue = 1;
                });
                CharacterJobTests.ClickEntrance(s, "CenterBtn_MeiLan", E_UIWindows_Type.E_UIWindows_MeiLanBook);
                Assert.Equal("1", s.Text(book + "Lucky_Lbl"));
                Assert.Equal("0", s.Text(book + "FuWen_Lbl"));

                s.Click(book + "JiHuoBtn");
                Assert.True(s.RunUntil(() => s.Text(book + "Lucky_Lbl") == "2"));
                // The failure costs 1000 gold and adds 1 luck.
                Assert.Contains("激活失败", s.Hints());
                s.Click(book + "JiHuoBtn");
                Assert.True(s.RunUntil(() => s.Text(book + "FuWen_Lbl") == "1"));
                Assert.Equal("1", s.Text(book + "Page_Lbl"));
                // Success lights the first rune, records rune 101 and resets luck to 0. The gold
                // is now 2500 − 2000 = 500.
                Assert.Equal("0", s.Text(book + "Lucky_Lbl"));
                Assert.NotNull(GameObject.Find(book + "FuWen1/Lit"));
                Assert.Null(GameObject.Find(book + "FuWen2/Lit"));
                Assert.Equal(101, role.Data.MeiLanFuWenId);

                // 500 gold left
                s.Click(book + "JiHuoBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains("铜钱不足")));
                // 500 gold is short of 1000, so the rune stays 101.
                Assert.Equal(101, role.Data.MeiLanFuWenId);
            }
        }

        [Fact]
        public void TheCrownRisesForReputationFromTheReputationScreen()
        {
            using (GameSession s = new GameSession())
            {
                const string crown = "UI Root/GUI_WANGGUAN/";
                // 250 reputation: level 1 costs 100, level 2 200
                RoleState role = EntranceScreensBTests.Warrior(s, "Crowned", r => r.Data.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamsIndexs.ShengWang] = 250);
                ComposeJobTests.OpenTab(s, "CenterBtn_ChengHao", E_UIWindows_Type.E_UIWindows_ChengHao, E_UIWindows_Type.E_UIWindows_SHENGHUI, E_UIWindows_Type.E_UIWindows_ShengWang);
                // The crown screen is reached from a button on the reputation screen.
                s.Click("UI Root/GUI_SHENGWANG/WangGuanBtn");
                // The window opens on the click itself, so it is checked without polling.
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_WangGuan));
                Assert.Equal("0", s.Text(crown + "CrownLevel_Lbl"));
                Assert.Equal("250", s.Text(crown + "ShengWang_Lbl"));

                s.Click(crown + "UpgradeBtn");
                Assert.True(s.RunUntil(() => s.Text(crown + "CrownLevel_Lbl") == "1"));
                // 250 − 100 leaves 150 reputation.
                Assert.Equal("150", s.Text(crown + "ShengWang_Lbl"));
                Assert.Equal(1, role.Data.ReputationCrownLevel);

                s.Click(crown + "UpgradeBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains("声望不足，无法提升王冠")));
                // 150 is short of the 200 for level 2.
                Assert.Equal(1, Global.Data.roleData.ReputationCrownLevel);
            }
        }

        [Fact]
        public void AwakeningLightsTheNextLevelForTreasurePointsFromTheRoleScreen()
        {
            using (GameSession s = new GameSession())
            {
                const string mohun = "UI Root/GUI_MOHUNJUEXIN/";
                // 250 treasure points from the test panel's 祈福积分 (成就's button turns the row to it, 添加 sends -zjd):
                // level 1 takes 100, level 2 200 (MoHun.xml)
                RoleState role = EntranceScreensBTests.Warrior(s, "Awakened", r => { });
                TestPanelJobTests.OpenPageTwo(s);
                s.Click(TestPanelJobTests.GoodsRow + "成就/btn");
                // The row's button switches its resource to treasure points, confirmed by the
                // button's label text.
                Assert.Equal(TMLocalization.Get("STR_QIFUJIFEN5419"), s.Text(TestPanelJobTests.GoodsRow + "成就/btn/Label"));
                s.Type(TestPanelJobTests.GoodsRow + "成就/Input", "250");
                s.Click(TestPanelJobTests.GoodsRow + "添加/btn");
                // The add button sends the amount to the server, and the role's XunBaoJiFen
                // reaches 250.
                Assert.True(s.RunUntil(() => 250 == role.XunBaoJiFen));
                s.Click("UI Root/GUI_F1TESTCODE/closeBtn");
                CharacterJobTests.ClickEntrance(s, "CenterBtn_JueSe", E_UIWindows_Type.E_UIWindows_RoleUI);
                s.Click("UI Root/GUI_NEWROLEUI/MoHunBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_MoHunJueXing) && s.Text(mohun + "JiFen_Lbl") == "250"));
                Assert.Equal("0", s.Text(mohun + "Level_Lbl"));
                // the level's attributes with the next level's gain
                Assert.Equal("[677880]生命上限 :[-]", s.Text(mohun + "AttrGrid/13/Name"));
                Assert.Equal("[677880]50[-]", s.Text(mohun + "AttrGrid/13/Value"));
                Assert.Equal("[3EB431]50[-]", s.Text(mohun + "AttrGrid/13/AddSprite/AddValue"));

                s.Click(mohun + "FireBtn");
                Assert.True(s.RunUntil(() => s.Text(mohun + "Level_Lbl") == "1"));
                Assert.Equal("150", s.Text(mohun + "JiFen_Lbl"));
                // 250 − 100 leaves 150 points, and life becomes 50 + 50 = 100.
                Assert.Equal("[677880]100[-]", s.Text(mohun + "AttrGrid/13/Value"));
                Assert.Equal(1, role.Data.MoHunFireProperty);

                // 150 points are short of the next level: the guide to them
                s.Click(mohun + "FireBtn");
                // Short of the 200 for level 2, the click opens the guide window rather than
                // raising a level.
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide)));
                Assert.Equal(1, role.Data.MoHunFireProperty);
            }
        }

        [Fact]
        public void TheGoddessIsPraisedFromTheActivityListForDiamondsTwiceADay()
        {
            using (GameSession s = new GameSession())
            {
                const string goddess = "UI Root/GUI_NVSHEN/";
                RoleState role = EntranceScreensBTests.Warrior(s, "Praiser", r => { });
                s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                // The goddess is opened from tab 5201 of the activity list.
                s.Click("UI Root/GUI_ACTIVITYBASEUI/LeftTopGrid/ActivityTab5201/ActivityContentBg");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_NvShen));
                // The daily count starts at 0 of 2 and arrives with the reply.
                Assert.True(s.RunUntil(() => s.Text(goddess + "Times_Lbl") == "0/2"));
                Assert.Equal("0", s.Text(goddess + "Score_Lbl"));

                // a praise: 10 diamonds, 10 points, the first place
                long diamonds = role.Data.UserMoney;
                s.Click(goddess + "PraiseBtn");
                Assert.True(s.RunUntil(() => s.Text(goddess + "Score_Lbl") == "10"));
                Assert.Equal("1/2", s.Text(goddess + "Times_Lbl"));
                Assert.Equal("1", s.Text(goddess + "Rank_Lbl"));
                // One praise takes 10 diamonds from UserMoney, read before the click.
                Assert.Equal(diamonds - 10, role.Data.UserMoney);

                s.Click(goddess + "PraiseBtn");
                Assert.True(s.RunUntil(() => s.Text(goddess + "Times_Lbl") == "2/2"));
                s.Click(goddess + "PraiseBtn");
                // A third praise on the same day is refused.
                Assert.True(s.RunUntil(() => s.Hints().Contains("今天的赞美次数已用完")));
                // Two praises × 10 points = 20.
                Assert.Equal(20, role.GoddessScore);
            }
        }

        [Fact]
        public void TheBagsGoodsAreSubmittedToTheCatalogueUpToItsCount()
        {
            using (GameSession s = new GameSession())
            {
                const string tujian = "UI Root/GUI_TUJIAN/";
                // ten red potions in a new role's bag; three of a kind fill the catalogue
                RoleState role = EntranceScreensBTests.Warrior(s, "Collector", r => { });
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                // The catalogue is opened from a button in the bag window.
                s.Click("UI Root/GUI_NEWBACKPACK/TuJianBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_TuJian));
                Assert.Equal("小瓶红药水", s.Text(tujian + "GoodsGrid/1001/Name_Lbl"));
                Assert.Equal("0", s.Text(tujian + "GoodsGrid/1001/Num_Lbl"));

                for (int i = 1; i <= 3; i++)
                {
                    s.Click(tujian + "GoodsGrid/1001/TiJiaoBtn");
                    // The lambda reads i during this iteration's RunUntil, before the loop moves
                    // on, so it waits for exactly i submissions.
                    Assert.True(s.RunUntil(() => s.Text(tujian + "GoodsGrid/1001/Num_Lbl") == i.ToString()));
                }
                Assert.Contains("操作成功", s.Hints());
                // 10 potions − 3 submitted leaves 7.
                Assert.Equal(7, GoodsManager.GetTotalGoodsCountByID(1001));

                // full: nothing more is taken
                s.Click(tujian + "GoodsGrid/1001/TiJiaoBtn");
                // Once full, within the short limit, the bag count stays at 7.
                Assert.False(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1001) != 7, 30));
                // The server keeps the submitted count per goods id.
                Assert.Equal(3, role.Data.PictureJudgeReferInfo[1001]);
            }
        }

        /// <summary>A pet of the kind in the role's pet bag (set while he is offline).</summary>
        private static void PetInBag(RoleState role, long dbID, int goodsID)
        {
            // BagIndex takes the current count, so pets added in order occupy slots 0, 1, and so
            // on. Props and Jewellist are empty strings rather than null.
            role.PetGoods.Add(new GoodsData { Id = dbID, GoodsID = goodsID, GCount = 1, Site = 4000, BagIndex = role.PetGoods.Count, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
        }

        private static void OpenPets(GameSession s)
        {
            CharacterJobTests.ClickEntrance(s, "CenterBtn_JingLing", E_UIWindows_Type.E_UIWindows_JingLin_Main);
        }

        [Fact]
        public void APetsDetailShowsItAndSendsItOutOneOfAKind()
        {
            using (GameSession s = new GameSession())
            {
                const string fight = "UI Root/GUI_PETFIGHT/";
                const string detail = "UI Root/GUI_PETDETAIL/";
                RoleState role = EntranceScreensBTests.Warrior(s, "Keeper", r =>
                {
                    PetInBag(r, 9101, 3001);
                    PetInBag(r, 9102, 3001);
                });
                OpenPets(s);
                // The second pet's row shows that the bag has been listed.
                Assert.True(s.RunUntil(() => null != GameObject.Find(fight + "PetGrid/9102")));
                s.Click(fight + "DetailBtn");
                // Detail with no pet selected gives a hint and no window.
                Assert.Contains("未选中精灵", s.Hints());

                // The pet is selected by sending OnClick through UICamera to the icon under its
                // row.
                UICamera.Notify(PetJobTests.IconUnder(s, fight + "PetGrid/9101").gameObject, "OnClick", null);
                s.Click(fight + "DetailBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_PetDetail));
                Assert.Equal("火焰精灵", s.Text(detail + "Name_Lbl"));
                Assert.Equal("1", s.Text(detail + "Star_Lbl"));
                // The Fight marker is absent until the pet goes out.
                Assert.Null(GameObject.Find(detail + "Fight"));

                s.Click(detail + "ChuZhanBtn");
                Assert.True(s.RunUntil(() => null != GameObject.Find(detail + "Fight")));
                // The pet that went out is the one at bag slot 0.
                Assert.Equal(0, Assert.Single(role.EquipPets).BagIndex);

                // the other 火焰精灵 may not go out beside it
                s.Click(detail + "CloseBtn");
                UICamera.Notify(PetJobTests.IconUnder(s, fight + "PetGrid/9102").gameObject, "OnClick", null);
                s.Click(fight + "DetailBtn");
                s.Click(detail + "ChuZhanBtn");
                // A second pet of the same kind, 3001, is refused beside the first.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_BUNENGTONGSHISHANGZHEN4191"))));
                Assert.Single(role.EquipPets);
            }
        }

        [Fact]
        public void TheFormationShowsThePetsOutAndTakesOneBack()
        {
            using (GameSession s = new GameSession())
            {
                const string buZhen = "UI Root/GUI_PETBUZHEN/";
                RoleState role = EntranceScreensBTests.Warrior(s, "Marshal", r =>
                {
                    PetInBag(r, 9101, 3001);
                    PetInBag(r, 9102, 3002);
                    GoodsData pet = r.PetGoods[1];
                    r.PetGoods.Remove(pet);
                    pet.Site = 5000;
                    pet.BagIndex = 1;
                    // The second pet, 3002, is moved from PetGoods to EquipPets with Site 5000 and
                    // BagIndex 1, so it starts out in slot 1.
                    r.EquipPets.Add(pet);
                });
                OpenPets(s);
                s.Click("UI Root/GUI_PETFIGHT/BuZhenBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_PetBuZhen));
                Assert.True(s.RunUntil(() => s.Text(buZhen + "EquipCountLabel") == "1"));
                Assert.Equal("寒冰精灵", s.Text(buZhen + "Slot1/Name_Lbl"));
                // Slots follow BagIndex: slot 1 holds the pet that is out and slot 0 is empty.
                Assert.Equal(string.Empty, s.Text(buZhen + "Slot0/Name_Lbl"));

                s.Click(buZhen + "Slot1");
                Assert.True(s.RunUntil(() => s.Text(buZhen + "EquipCountLabel") == "0"));
                Assert.Equal(string.Empty, s.Text(buZhen + "Slot1/Name_Lbl"));
                // Clicking the occupied slot takes the pet back, and the server-side EquipPets
                // list empties.
                Assert.Empty(role.EquipPets);
            }
        }

        [Fact]
        public void TheRebirthScreenOpenedByItsLinkShowsTheRebirthsDoneSoFar()
        {
            using (GameSession s = new GameSession())
            {
                const string zhuanSheng = "UI Root/GUI_ZHUANSHENG/";
                // reborn once (ZhuanSheng_0.xml: the first gives 5 physical defence and 100 life), launched by the rebirth link (17)
                PlatSDKEventListening.DeepLinkMsg = ((int)ChuanQiUI.ZhuanSheng).ToString();
                // The deep link is static, so it is cleared in finally whether or not the role
                // comes up.
                try
                {
                    EntranceScreensBTests.Warrior(s, "Reborn", r => r.Data.ChangeLifeCount = 1);
                    // With the link set, the rebirth window opens on entering, without a click.
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhuanShengUI)));
                }
                finally
                {
                    PlatSDKEventListening.DeepLinkMsg = string.Empty;
                }
                // the rebirth to come is the second; the rows show what the first gave: attack, the two defences, hit, dodge, life
                Assert.Equal("2", s.Text(zhuanSheng + "ZhuanShengCount1"));
                // Attack shows as a min-max pair, 10-10.
                Assert.Equal("10-10", s.Text(zhuanSheng + "Attribute_List/CAttributeItem/ValueLabel"));
                Assert.Equal("5-5", s.Text(zhuanSheng + "Attribute_List/CAttributeItem[2]/ValueLabel"));
                // The sixth row is life, 100.
                Assert.Equal("100", s.Text(zhuanSheng + "Attribute_List/CAttributeItem[6]/ValueLabel"));
            }
        }
    }
}
