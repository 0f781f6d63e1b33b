using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Faults seen in play (issue 48): the power banner on a swap of swords.
    /// </summary>
    public class PlayFaultsJobTests
    {
        [Fact]
        public void TheBannerOnASwapShowsTheChangeOfTheSwap()
        {
            using (GameSession s = new GameSession())
            {
                // 青铜剑 (1106) worn over 新手之剑 (92 -> 137), then 新手之剑 worn back: taken off, then put on
                GrowthStatesJobTests.NewRole(s, "Swapper");
                GrowthStatesJobTests.SetLevel(s, "升级到等级", 10);
                GrowthStatesJobTests.GiveGoods(s, 1106, 1);
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 1106, ComposeJobTests.Tip + "Menus/BtnPeiDai");
                Assert.True(s.RunUntil(() => 137 == Global.Data.roleData.CombatForce));
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 1101, ComposeJobTests.Tip + "Menus/BtnPeiDai");
                Assert.True(s.RunUntil(() => 92 == Global.Data.roleData.CombatForce));
                Assert.Equal("-45", s.Text("UI Root/GUI_ZHANLIUP/Lbl_ZhanDouLiDown"));
            }
        }
    }
}
