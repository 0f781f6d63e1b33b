using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The recharge screen (PlayZone.ShowChongZhiWindow → ChongZhiUILogic) with its items and prices from
    /// ZhiGou.xml, an item bought through the payment stand-in that answers unpaid, and the VIP screen
    /// (VipUILogic) with the role's VIP level and what the next level needs (MuVip.xml).
    /// </summary>
    public class PaymentJobTests
    {
        private const string ChongZhi = "UI Root/GUI_CHONGZHI/";
        private const string Vip = "UI Root/GUI_VIP/";

        private static string Label(GameSession s, string path)
        {
            return s.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void RechargeListsItemsAnUnpaidPurchaseCreditsNothingAndVipShowsTheNextLevel()
        {
            using (GameSession s = new GameSession())
            {
                // A role whose server record holds VIP level 1 (changed while offline), back in the game.
                Assert.True(s.Login("payer"));
                Assert.True(s.CreateRole("Payer", 0));
                RoleState role = s.Servers.World.FindRoleByName("Payer");
                s.StopClient();
                role.Data.VIPLevel = 1;
                s.StartClient();
                Assert.True(s.Login("payer"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
                Assert.Equal(500, Global.Data.roleData.UserMoney);

                // The recharge items (直购 type 5) with their prices.
                PlayZone.GetInstance().ShowChongZhiWindow();
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ChongZhi)));
                Assert.Equal(2, s.Find(ChongZhi + "ChargeGrid").transform.childCount);
                Assert.Equal("60钻石", Label(s, ChongZhi + "ChargeGrid/1/NameLabel"));
                Assert.Equal("6元", Label(s, ChongZhi + "ChargeGrid/1/PriceLabel"));
                Assert.Equal("300钻石", Label(s, ChongZhi + "ChargeGrid/2/NameLabel"));
                Assert.Equal("30元", Label(s, ChongZhi + "ChargeGrid/2/PriceLabel"));

                // Buying: the server makes the order, the payment stand-in answers unpaid, the client
                // has the order dropped; no diamonds, no VIP on either side.
                int orders = MidasMPplugin.orders.Count;
                s.Click(ChongZhi + "ChargeGrid/2");
                Assert.True(s.RunUntil(() => MidasMPplugin.orders.Count == orders + 1));
                Assert.Equal("2", MidasMPplugin.orders[orders]);
                Assert.True(s.RunUntil(() => 0 == role.PayOrders.Count));
                s.RunUntil(() => false, 30);
                Assert.Equal(0, PlayerPrefs.GetInt(role.RoleID + "PayList", 0));
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ChongZhi));
                Assert.Equal(500, Global.Data.roleData.UserMoney);
                Assert.Equal(1, Global.Data.roleData.VIPLevel);
                Assert.Equal(500, role.Data.UserMoney);
                Assert.Equal(1, role.Data.VIPLevel);

                // The VIP screen: level 1, level 2 needs 300.
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_VipUI, true, true, true, true);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_VipUI)));
                Assert.Equal("1", Label(s, Vip + "VipLevel"));
                Assert.True(s.Find(Vip + "NextPart").activeSelf);
                Assert.Equal("2", Label(s, Vip + "NextVipLevel"));
                Assert.Equal("300", Label(s, Vip + "NeedExp"));
            }
        }
    }
}
