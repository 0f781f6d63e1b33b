using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The recharge screen (the mall's recharge button → ChongZhiUILogic) with its items and prices from
    /// ZhiGou.xml, an item bought through the payment stand-in that answers unpaid: the role's VIP level
    /// stays.
    /// </summary>
    public class PaymentJobTests
    {
        private const string ChongZhi = "UI Root/GUI_CHONGZHI/";
    
        private static string Label(GameSession s, string path)
        {
            return s.Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void RechargeFromTheMallListsItemsAndAnUnpaidPurchaseCreditsNothing()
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

                // The mall's recharge button: the recharge items (直购 type 5) with their prices.
                s.Click(GameSession.FunctionButtons + "RightBot_BtnShangCheng");
                s.Click("UI Root/GUI_GameStore/ChongZhiBtn");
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
            }
        }
    }
}
