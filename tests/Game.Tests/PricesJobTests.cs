using AldaRix.GameEngine.Logic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Prices (issue 51): selling a stack from the bag pays the goods tip's 售价.
    /// </summary>
    public class PricesJobTests
    {
        [Fact]
        public void SellingAStackPaysWhatItsTipShows()
        {
            using (GameSession s = new GameSession())
            {
                const string Tip = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/";
                Assert.True(s.Login("seller"));
                Assert.True(s.CreateRole("seller", 0));
                long money = Global.Data.roleData.Money1;
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                // the new role's two 回城卷轴 at PriceTwo 10
                s.Click("UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid/GoodIcon(Clone)[3]");
                Assert.Equal("20", s.Text(Tip + "txtSalePrice_1"));
                s.Click(Tip + "Menus/ChushouIcon");
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == money + 20));
            }
        }
    }
}
