using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tips of goods from the test panel's 刷物品: an inscription's and a mount equipment's tip from the bag,
    /// built whole (its attributes, its suit, only its own buttons).
    /// </summary>
    public class BoxAndTipJobTests
    {
        [Fact]
        public void AnInscriptionsAndAMountEquipmentsTipsShowTheirAttributesAndOnlyTheirButtons()
        {
            using (GameSession s = new GameSession())
            {
                const string Tip = ComposeJobTests.Tip;
                GrowthStatesJobTests.NewRole(s, "Engraver");
                GrowthStatesJobTests.GiveGoods(s, 8001, 1);
                GrowthStatesJobTests.GiveGoods(s, 6001, 1);
                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");

                // 力量铭文: its random attributes, its suit (none of it worn) and no identify button
                UICamera.Notify(EquipJobTests.Icon(s, ComposeJobTests.BagGrid, 8001).gameObject, "OnClick", null);
                Assert.True(s.RunUntil(() => null != GameObject.Find(Tip + "txtTitle")));
                Assert.Equal("[8DACC8]最小物理攻击[-] [ffffff]+10[-]\n[8DACC8]生命上限[-] [ffffff]+100[-]", s.Text(Tip + "MingWenEWai/shuXingParent/txtValue"));
                Assert.Equal("[ 力量套装 ](1/2)", s.Text(Tip + "MingWenSuitProp/txtName"));
                Assert.Null(GameObject.Find(Tip + "Menus/JianDingIcon"));
                s.Click(Tip + "CloseBtn");

                // 骑士马鞍: its sale price and button, no identify button
                UICamera.Notify(EquipJobTests.Icon(s, ComposeJobTests.BagGrid, 6001).gameObject, "OnClick", null);
                Assert.True(s.RunUntil(() => "[d2daf1]骑士马鞍[-]" == s.Text(Tip + "txtTitle")));
                Assert.Equal("100", s.Text(Tip + "txtSalePrice"));
                Assert.NotNull(GameObject.Find(Tip + "Menus/BtnSell"));
                Assert.Null(GameObject.Find(Tip + "Menus/JianDingIcon"));
            }
        }
    }
}
