using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The dragon's treasure from the task box: the dragon coins' gift bought for diamonds when a draw
    /// with dragon coins finds none, and the ornaments' draw, clicked through the client against the servers' stand-in.
    /// </summary>
    public class DragonGiftJobTests
    {
        private const string Dragon = "UI Root/GUI_DRAGONBAONEW/";

        [Fact]
        public void NoDragonCoinsTheGiftBuysThemForDiamondsMoreThanTheRoleHasRefused()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = EntranceScreensBTests.Warrior(s, "CoinBuyer", r => r.Data.UserMoney = 15);
                s.ClickBranchTask(10);
                // two for 20 diamonds refused, one for 10: the stone and ten dragon coins
                EventStoresJobTests.BuyFromGift(s, Dragon + "NormalOneBtn", "您当前巨龙币不足，是否购买？", "购买强化石可获赠巨龙币");
                Assert.True(s.RunUntil(() => 10 == Global.Data.roleData.DigMoney && GoodsManager.GetTotalGoodsCountByID(1401) == 1));
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_GiftDragon));
                Assert.Equal(5, role.Data.UserMoney);
            }
        }

        [Fact]
        public void TheOrnamentsDrawGivesItsPoolsGoodsForBoundDiamondsTheShortRefused()
        {
            using (GameSession s = new GameSession())
            {
                const string Right = Dragon + "Right/GUI_DRAGONRIGHT/";
                RoleState role = EntranceScreensBTests.Warrior(s, "Jeweller", r => r.Data.Gold = 15);
                s.ClickBranchTask(10);
                s.Click(Dragon + "shiPinDelong");
                Assert.True(s.RunUntil(() => s.Text(Dragon + "FreeLab").Length > 0));
                // its prices, SystemParams' ShiPinMoney
                Assert.Equal("10", s.Text(Dragon + "normalOneBangCount"));
                Assert.Equal("90", s.Text(Dragon + "normalTenBangCount"));
                s.Click(Dragon + "NormalOneBtnBang");
                Assert.True(s.RunUntil(() => "药水礼包x1" == s.Text(Right + "AwardGrid/0/GoodsLabel")));
                Assert.Equal(1301, Global.Data.JinDanGoodsDataList[0].GoodsID);
                Assert.Equal(5, role.Data.Gold);

                // 5 bound diamonds for 10: the guide, nothing drawn
                s.Click(Right + "RetryBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide)));
                Assert.Equal(1, role.DigDraws);

                // closed: the main screen is back
                s.Click(Dragon + "CloseBtn");
                Assert.NotNull(GameObject.Find("UI Root/GUI_MainUI/RBotBtnsPart"));
            }
        }
    }
}
