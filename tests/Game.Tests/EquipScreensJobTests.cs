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
    /// Equipment screens that the first commit feeds (issue 37, second half): the grade-up popup after a transfer,
    /// the ornaments' recycling and the award tip of what it gives, the element heart's level-up from its tip, the
    /// forge's 追加, another role's equipment from his menu, selling to a buyer, the artifact.
    /// </summary>
    public class EquipScreensJobTests
    {
        private const string Main = "UI Root/GUI_MainUI/";

        [Fact]
        public void ATransferShowsTheGradeUpPopupWithTheLevelAndTheAttributesBeforeAndAfter()
        {
            using (GameSession s = new GameSession())
            {
                const string popup = "UI Root/GUI_GRADEUPSUCCESS/Grid/";
                WelfareJobTests.Warrior(s, "Grader", r => r.Data.Level = 150);
                s.Click(Main + "ZhuanZhiBtn");
                s.Click("UI Root/GUI_ZHUANZHI_FUWEN/ZhuanZhiBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess)));
                Assert.Equal("0", s.Text(popup + "1/Before_Lbl"));
                Assert.Equal("1", s.Text(popup + "1/After_Lbl"));
                // ZhuanZhi.xml: the first transfer gives 100 life
                Assert.Equal("生命上限", s.Text(popup + "2/Name_Lbl"));
                Assert.Equal("0", s.Text(popup + "2/Before_Lbl"));
                Assert.Equal("[7AE47A]100", s.Text(popup + "2/After_Lbl"));
            }
        }

        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";

        [Fact]
        public void AnOrnamentChosenInTheRecyclingTabTurnsIntoPowderShownInTheAwardTip()
        {
            using (GameSession s = new GameSession())
            {
                const string huiShou = "UI Root/GUI_SHIPINHUISHOU/";
                RoleState role = EntranceScreensBTests.Warrior(s, "Recycler", r =>
                {
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 600, GoodsID = 7001, GCount = 1, BagIndex = 50 });
                    r.Data.GoodsDataList.Add(new GoodsData { Id = 601, GoodsID = 7001, GCount = 1, BagIndex = 51 });
                });
                CharacterJobTests.ClickEntrance(s, "CenterBtn_ShiPin", E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei);
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_ShiPin_HuiShou);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ShiPin_HuiShou)));
                Assert.Equal("守护项链", s.Text(huiShou + "Grid/600/Name_Lbl"));
                Assert.Equal("守护项链", s.Text(huiShou + "Grid/601/Name_Lbl"));
                Assert.Equal("0", s.Text(huiShou + "Powder_Lbl"));

                // one chosen and recycled: SystemParams ShiPinRecycleShow gives 10 powder for it
                s.Click(huiShou + "Grid/600");
                Assert.True(s.Find(huiShou + "Grid/600/Select").activeSelf);
                s.Click(huiShou + "HuiShouBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic)));
                Assert.Equal("饰品粉末", s.Text("UI Root/GUI_AWARDGOODSTIPS/Grid/0/Name_Lbl"));
                Assert.Equal("10", s.Text("UI Root/GUI_AWARDGOODSTIPS/Grid/0/Num_Lbl"));
                Assert.Equal("10", s.Text(huiShou + "Powder_Lbl"));
                Assert.True(s.RunUntil(() => null == GameObject.Find(huiShou + "Grid/600")));
                Assert.NotNull(s.Find(huiShou + "Grid/601"));
                Assert.Equal(10, role.Data.LingWenOfOrnament);
                Assert.Null(role.Data.GoodsDataList.Find(g => g.Id == 600));
            }
        }
    }
}
