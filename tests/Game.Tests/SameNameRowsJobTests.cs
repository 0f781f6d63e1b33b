using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Rows of one name (the bag's GoodIcon(Clone) …) reached as the player taps them: a path names the Nth of the
    /// siblings of a name as name[N], the way the host's "show" writes it.
    /// </summary>
    public class SameNameRowsJobTests
    {
        [Fact]
        public void ASwordThatIsNotTheBagsFirstIconIsPutOnSaleFromItsTip()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("trader"));
                Assert.True(s.CreateRole("Trader", 0));

                // two swords (精钢剑 1105) from the test panel's 刷物品 row
                TestPanelJobTests.OpenPageTwo(s);
                s.Type(TestPanelJobTests.GoodsRow + "刷物品/Input", "1105");
                s.Type(TestPanelJobTests.GoodsRow + "刷物品/Input[2]", "2");
                s.Click(TestPanelJobTests.GoodsRow + "刷物品/btn");
                Assert.True(s.RunUntil(() => 2 == GoodsManager.GetTotalGoodsCountByID(1105)));

                // the bag: the second sword's icon, as "show" names it
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                string grid = "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid";
                GoodsData sword = null;
                string icon = null;
                foreach (Transform cell in s.Find(grid).transform)
                {
                    GoodsData data = cell.gameObject.activeSelf ? cell.GetComponent<GoodsIcon>().goodsData : null;
                    if (null != data && 1105 == data.GoodsID)
                    {
                        sword = data;
                        icon = grid + "/" + HostSettings.PathName(cell);
                    }
                }
                Assert.EndsWith("]", icon);

                s.Click(icon);
                string menus = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)/Menus/";
                Assert.True(s.RunUntil(() => null != GameObject.Find(menus + "m_BtnShangJia")));
                s.Click(menus + "m_BtnShangJia");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_PutOnSale)));
                Assert.Same(sword, PutonSaleTipsUILogic.Instance.m_SaleGoods);
            }
        }
    }
}
