/*
 * Exercises equipment screens end to end. Each test prepares a role through helpers of other test
 * classes, often editing the server role's data in a callback before entering. It then opens a
 * screen from the main UI, the entrance, the forge or a goods tip, presses its buttons, and checks
 * both the labels shown and the server role's state. Most tests also send a request that must be
 * refused and verify that the screen and the server data keep their old values. ClickRow selects a
 * list row by the goods' DbID, the way the forge's rows are named.
 */
using System.Collections.Generic;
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
    /// Equipment screens that the first commit feeds: the grade-up popup after a transfer,
    /// the ornaments' recycling and the award tip of what it gives, the element heart's level-up from its tip, the
    /// forge's 追加, another role's equipment from his menu, selling to a buyer, the artifact.
    /// </summary>
    public class EquipScreensJobTests
    {
        /// <summary>
        /// Prefix of the main screen's buttons.
        /// </summary>
        private const string Main = "UI Root/GUI_MainUI/";

        [Fact]
        public void ATransferShowsTheGradeUpPopupWithTheLevelAndTheAttributesBeforeAndAfter()
        {
            using (GameSession s = new GameSession())
            {
                // Popup rows are numbered from 1: row 1 holds the transfer count, row 2 the first
                // attribute.
                const string popup = "UI Root/GUI_GRADEUPSUCCESS/Grid/";
                // the test panel's 升级到等级 150: the experience Experience.xml asks up to it
                EntranceScreensBTests.Warrior(s, "Grader", r => { });
                GrowthStatesJobTests.SetLevel(s, "升级到等级", 150);
                // The main screen's button opens the transfer window, and that window's own button
                // sends the request.
                s.Click(Main + "ZhuanZhiBtn");
                s.Click("UI Root/GUI_ZHUANZHI_FUWEN/ZhuanZhiBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess)));
                // The transfer count goes from 0 to 1.
                Assert.Equal("0", s.Text(popup + "1/Before_Lbl"));
                Assert.Equal("1", s.Text(popup + "1/After_Lbl"));
                // ZhuanZhi.xml: the first transfer gives 100 life
                Assert.Equal("生命上限", s.Text(popup + "2/Name_Lbl"));
                Assert.Equal("0", s.Text(popup + "2/Before_Lbl"));
                // The new value carries an NGUI colour tag in front of it.
                Assert.Equal("[7AE47A]100", s.Text(popup + "2/After_Lbl"));
            }
        }

        [Fact]
        public void AnOrnamentChosenInTheRecyclingTabTurnsIntoPowderShownInTheAwardTip()
        {
            using (GameSession s = new GameSession())
            {
                const string huiShou = "UI Root/GUI_SHIPINHUISHOU/";
                RoleState role = EntranceScreensBTests.Warrior(s, "Recycler", r =>
                {
                    // Two necklaces share one GoodsID in different bag slots. Rows are named by
                    // DbID, so the two stay distinguishable.
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 600, GoodsID = 7001, GCount = 1, BagIndex = 50 });
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 601, GoodsID = 7001, GCount = 1, BagIndex = 51 });
                });
                ComposeJobTests.OpenTab(s, "CenterBtn_ShiPin", E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei, E_UIWindows_Type.E_UIWindows_ShiPin_HuiShou, E_UIWindows_Type.E_UIWindows_ShiPin_HuiShou);
                Assert.Equal("守护项链", s.Text(huiShou + "Grid/600/Name_Lbl"));
                Assert.Equal("守护项链", s.Text(huiShou + "Grid/601/Name_Lbl"));
                // Nothing has been recycled yet, so the powder label starts at 0.
                Assert.Equal("0", s.Text(huiShou + "Powder_Lbl"));

                // one chosen and recycled: SystemParams ShiPinRecycleShow gives 10 powder for it
                s.Click(huiShou + "Grid/600");
                // The Select child marks the row as chosen. Only 600 is chosen, so only it is
                // recycled.
                Assert.True(s.Find(huiShou + "Grid/600/Select").activeSelf);
                s.Click(huiShou + "HuiShouBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic)));
                Assert.Equal("饰品粉末", s.Text("UI Root/GUI_AWARDGOODSTIPS/Grid/0/Name_Lbl"));
                Assert.Equal("10", s.Text("UI Root/GUI_AWARDGOODSTIPS/Grid/0/Num_Lbl"));
                Assert.Equal("10", s.Text(huiShou + "Powder_Lbl"));
                // The recycled row disappears after the reply, while the unchosen row stays.
                Assert.True(s.RunUntil(() => null == GameObject.Find(huiShou + "Grid/600")));
                Assert.NotNull(s.Find(huiShou + "Grid/601"));
                Assert.Equal(10, role.Data.LingWenOfOrnament);
                // The server also drops the goods entry, not just the screen's row.
                Assert.Null(role.Data.GoodsDataList.Find(g => g.Id == 600));
            }
        }

        [Fact]
        public void AnElementHeartLevelledUpFromItsTipTakesElementPowderAndShowsTheNextLevel()
        {
            using (GameSession s = new GameSession())
            {
                const string lvUp = "UI Root/GUI_ELEMENTHEARTLVUP/";
                // a 火焰之心 at level 1 and 150 element powder from the test panel (ElementsHeartProperty.xml: 100 to level 2,
                // 200 to 3)
                RoleState role = EntranceScreensBTests.Warrior(s, "Hearty", r => { });
                // 3101 is given through the test panel, then powder through its second page.
                GrowthStatesJobTests.GiveGoods(s, 3101, 1);
                TestPanelJobTests.OpenPageTwo(s);
                s.Type("UI Root/GUI_F1TESTCODE/Panel2/list2_3/元素粉末/Input", "150");
                s.Click("UI Root/GUI_F1TESTCODE/Panel2/list2_3/元素粉末/btn");
                // Waits until the client holds the powder before opening the tip, so the screen
                // shows 150.
                Assert.True(s.RunUntil(() => 150 == Global.Data.roleData.ElementPowderMoney));
                // The heart's DbID is kept so its server entry can be found again after the
                // level-up.
                long heart = role.Data.GoodsDataList.Find(g => g.GoodsID == 3101).Id;
                // The tip's QuhuiIcon button opens the level-up screen for this goods.
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 3101, ComposeJobTests.Tip + "Menus/QuhuiIcon");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ElementHeartLvUp)));
                Assert.Equal("火焰之心", s.Text(lvUp + "Name_Lbl"));
                Assert.Equal("1", s.Text(lvUp + "Level_Lbl"));
                // ZhanLi shows the current level's value, NextZhanLi the next level's.
                Assert.Equal("50", s.Text(lvUp + "ZhanLi_Lbl"));
                Assert.Equal("100", s.Text(lvUp + "NextZhanLi_Lbl"));
                Assert.Equal("100", s.Text(lvUp + "Cost_Lbl"));
                Assert.Equal("150", s.Text(lvUp + "Have_Lbl"));

                s.Click(lvUp + "UpBtn");
                // 150 - 100 = 50 powder is left, and the next step costs 200.
                Assert.True(s.RunUntil(() => s.Text(lvUp + "Level_Lbl") == "2"));
                Assert.Equal("150", s.Text(lvUp + "NextZhanLi_Lbl"));
                Assert.Equal("200", s.Text(lvUp + "Cost_Lbl"));
                Assert.Equal("50", s.Text(lvUp + "Have_Lbl"));
                // The server keeps the heart's level in the goods' Forge_level.
                Assert.Equal(2, role.Data.GoodsDataList.Find(g => g.Id == heart).Forge_level);

                // 50 powder left for the 200 the next level takes: the server's refusal shows, the level stays
                s.Click(lvUp + "UpBtn");
                // The server's refusal code appears as a hint.
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败-3")));
                Assert.Equal("2", s.Text(lvUp + "Level_Lbl"));
                // The server's powder count is unchanged.
                Assert.Equal(50, role.Data.ElementPowderMoney);
            }
        }

        /// <summary>Clicks the row of a list whose first child is named after the goods' DbID.</summary>
        private static void ClickRow(GameSession s, string grid, long dbID)
        {
            // Foreach over a transform walks its direct children. Hidden rows and rows without
            // children are skipped.
            foreach (Transform row in s.Find(grid).transform)
            {
                if (row.gameObject.activeSelf && row.childCount > 0 && row.GetChild(0).name == dbID.ToString())
                {
                    UICamera.Notify(row.gameObject, "OnClick", null);
                    // One frame lets the selection reach the screen before the caller reads it.
                    EngineLoop.Tick();
                    return;
                }
            }
            // Fails the test at once when no row matches, instead of leaving the later label
            // checks to time out.
            Assert.Fail("no row " + dbID);
        }

        [Fact]
        public void TheForgesAppendTabAppendsTheWornSwordForGoldAndAHammer()
        {
            using (GameSession s = new GameSession())
            {
                const string zhuiJia = "UI Root/GUI_LIANLUZHUIJIA/";
                // 250 gold and one 追加锤; SystemParams: 100 gold and a hammer to level 1, 200 and a hammer to level 2
                RoleState role = EntranceScreensBTests.Warrior(s, "Appender", r =>
                {
                    r.Data.Money1 = 250;
                    // 1405 is the hammer the append tab asks for.
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 910, GoodsID = 1405, GCount = 1, BagIndex = 50 });
                });
                GoodsData sword = role.Data.GoodsDataList.Find(g => g.GoodsID == 1101);
                ComposeJobTests.OpenTab(s, "CenterBtn_LianLu", E_UIWindows_Type.E_UIWindows_LianLuQiangHua, E_UIWindows_Type.E_UIWindows_LianLuZhuiJia, E_UIWindows_Type.E_UIWindows_LianLuZhuiJia);
                // Forge rows are named after the goods' DbID, so the worn sword's server Id
                // selects it.
                ClickRow(s, zhuiJia + "ItemPrefabGrid", sword.Id);
                // Waiting on NextLevel ensures the sword's details have loaded before the other
                // labels are read.
                Assert.True(s.RunUntil(() => s.Text(zhuiJia + "NextLevel_Lbl") == "1"));
                Assert.Equal("新手之剑", s.Text(zhuiJia + "LeftNameLabel"));
                Assert.Equal("0", s.Text(zhuiJia + "Level_Lbl"));
                // Level 1 costs 100 gold and one hammer.
                Assert.Equal("100", s.Text(zhuiJia + "NeedJinBi_Lbl"));
                Assert.Equal("追加锤", s.Text(zhuiJia + "NeedGoods_Lbl"));
                Assert.Equal("1/1", s.Text(zhuiJia + "NeedGoodsNum_Lbl"));

                s.Click(zhuiJia + "ZhuiJiaBtn");
                Assert.True(s.RunUntil(() => s.Text(zhuiJia + "NextLevel_Lbl") == "2"));
                Assert.Equal("1", s.Text(zhuiJia + "Level_Lbl"));
                Assert.Equal("200", s.Text(zhuiJia + "NeedJinBi_Lbl"));
                Assert.Equal("0/1", s.Text(zhuiJia + "NeedGoodsNum_Lbl"));
                Assert.Equal(1, sword.AppendPropLev);
                // 250 - 100 = 150 gold is left, and the hammer count now reads 0/1.
                Assert.Equal(150, role.Data.Money1);

                // no hammer left: refused
                s.Click(zhuiJia + "ZhuiJiaBtn");
                // The hint names the materials; at this point the hammer is 0 of 1 and the gold
                // 150 of 200. The level stays at 1.
                Assert.True(s.RunUntil(() => s.Hints().Contains("追加材料不足")));
                Assert.Equal(1, sword.AppendPropLev);
            }
        }

        [Fact]
        public void AnotherRolesMenuInTheChatShowsHisNameLevelAndWornEquipment()
        {
            using (GameSession s = new GameSession())
            {
                const string chat = "UI Root/GUI_CHATUI/";
                const string other = "UI Root/GUI_OTHERROLE/";
                GrowthStatesJobTests.NewRole(s, "Viewer");
                // Another logged-in role; the using block disposes it when the test ends.
                using (SocialJobTests.Peer bob = SocialJobTests.Peer.Enter(s, "viewed", "Viewed"))
                {
                    RoleState b = s.Servers.World.GetRole(bob.RoleID);
                    GoodsData sword = b.Data.GoodsDataList.Find(g => g.GoodsID == 1101);
                    // Waits until the viewer's client knows bob as another role before he speaks.
                    Assert.True(s.RunUntil(() => Global.Data.OtherRoles.ContainsKey(bob.RoleID)));
                    s.Click("UI Root/GUI_MainUI/ChatBox");
                    // bob's map chat adds a row to the viewer's list, named after his RoleID.
                    bob.Game.SpriteSendChat((int)ENUM_ChatChannel.Map, "Viewed", string.Empty, "hello");
                    Assert.True(s.RunUntil(() => null != GameObject.Find(chat + "TextList/" + bob.RoleID)));

                    // his head, then 查看 in the role menu
                    s.Click(chat + "TextList/" + bob.RoleID + "/Icon");
                    s.Click(chat + "ShowRoleAttributeBtn");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_OtherRole)));
                    Assert.Equal("Viewed", s.Text(other + "RoleName_Lbl"));
                    Assert.Equal(b.Data.Level.ToString(), s.Text(other + "Level_Lbl"));
                    // Equipment grid rows are named after the worn goods' DbIDs, so the sword and
                    // the body armour 1201 are looked up by their server Ids.
                    Assert.Equal("新手之剑", s.Text(other + "EquipGrid/" + sword.Id + "/Name_Lbl"));
                    Assert.Equal("布衣", s.Text(other + "EquipGrid/" + b.Data.GoodsDataList.Find(g => g.GoodsID == 1201).Id + "/Name_Lbl"));
                }
            }
        }

        [Fact]
        public void TheArtifactFromTheEntranceLevelsUpWithItsShardsAndRefusesWhenTheyRunShort()
        {
            using (GameSession s = new GameSession())
            {
                const string shenQi = "UI Root/GUI_SHENQI/";
                // one 神器碎片; ShenQi/DaTianShiLevelUp.xml: a warrior's artifact takes 1 shard to level 1, 2 to level 2
                RoleState role = EntranceScreensBTests.Warrior(s, "Artifex", r =>
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 920, GoodsID = 1406, GCount = 1, BagIndex = 50 }));
                CharacterJobTests.ClickEntrance(s, "CenterBtn_ShenQi", E_UIWindows_Type.E_UIWindows_ShenQiUI);
                Assert.Equal("0", s.Text(shenQi + "Level_Lbl"));
                // Goods_Lbl names the goods for the artifact's current level: the novice sword at
                // level 0, 精钢剑 at level 1.
                Assert.Equal("新手之剑", s.Text(shenQi + "Goods_Lbl"));
                Assert.Equal("神器碎片", s.Text(shenQi + "NeedGoods_Lbl"));
                Assert.Equal("1/1", s.Text(shenQi + "NeedGoodsNum_Lbl"));

                s.Click(shenQi + "UpBtn");
                Assert.True(s.RunUntil(() => s.Text(shenQi + "Level_Lbl") == "1"));
                Assert.Equal("精钢剑", s.Text(shenQi + "Goods_Lbl"));
                // The only shard was spent, and level 2 needs two.
                Assert.Equal("0/2", s.Text(shenQi + "NeedGoodsNum_Lbl"));
                // The server keeps the artifact's level in the role's common int params at
                // ShenQiDengJI.
                Assert.Equal(1, role.Data.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamsIndexs.ShenQiDengJI]);

                // no shard left: the server refuses, the code's box says so
                s.Click(shenQi + "UpBtn");
                // This refusal shows in a message box rather than as a hint.
                Assert.True(s.RunUntil(() => null != MsgBoxUILogic.Current && MsgBoxUILogic.Current.isOpen()));
                Assert.Equal("道具不足", MsgBoxUILogic.Current.Message);
                Assert.Equal("1", s.Text(shenQi + "Level_Lbl"));
            }
        }

        [Fact]
        public void TheStandInRefusesRecyclingWhatIsNoOrnamentAndAnAppendShortOfGold()
        {
            using (GameSession s = new GameSession())
            {
                // 50 gold and a hammer: the append takes 100; a potion is no ornament
                RoleState role = EntranceScreensBTests.Warrior(s, "Refused", r =>
                {
                    r.Data.Money1 = 50;
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 930, GoodsID = 1405, GCount = 1, BagIndex = 50 });
                });
                // The potion 1001 and the sword 1101 are already in the warrior's goods; the
                // callback only sets the gold and adds a hammer.
                GoodsData potion = role.Data.GoodsDataList.Find(g => g.GoodsID == 1001);
                GoodsData sword = role.Data.GoodsDataList.Find(g => g.GoodsID == 1101);

                // Requests recycling of the potion's DbID directly, not through the recycling tab.
                ShiPinManager.RequestHuiShou(role.RoleID, new List<long> { potion.Id }, ShiPinManager.HuiShouType.BeiBao);
                Assert.True(s.RunUntil(() => s.Hints().Contains("只能回收饰品")));
                Assert.Contains(potion, role.Data.GoodsDataList);
                Assert.Equal(0, role.Data.LingWenOfOrnament);

                // The append request goes straight to the server as "roleID:dbID" under command
                // 867, without the forge screen.
                GameInstance.Game.SendData(string.Format("{0}:{1}", role.RoleID, sword.Id), 867);
                Assert.True(s.RunUntil(() => s.Hints().Contains("金币不足")));
                Assert.Equal(0, sword.AppendPropLev);
                // Neither the gold nor the hammer is taken.
                Assert.Equal(50, role.Data.Money1);
                Assert.Equal(1, WelfareJobTests.ServerCount(role, 1405));
            }
        }
    }
}
