using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// An equipment item's tip from the mall, beside the tip of the item the role wears in its place: the base
    /// properties compared line by line (GEquipTips.ShowBasePropertyCompare), an arrow at each that differs.
    /// </summary>
    public class EquipTipJobTests
    {
        private const string Tip = "UI Root/GUI_GOODICONTIPNEW/";

        [Fact]
        public void TheMallsClothTipComparesItsPropertiesWithTheWornAwakenedCloth()
        {
            using (GameSession s = new GameSession())
            {
                // the new warrior's worn cloth (布衣) awakened once: its properties are a tenth higher
                EntranceScreensBTests.Warrior(s, "Tailor", role => role.Data.GoodsDataList.Find(g => g.Using > 0 && g.GoodsID == 1201).EquipAwakeLevel = 1);

                s.Click(GameSession.FunctionButtons + "RightBot_BtnShangCheng");
                Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_GameStore/Table/101_1")));
                s.Click("UI Root/GUI_GameStore/Table/101_1/101_1_GoodsIcon");

                // the worn cloth's tip beside the mall's, and the mall's cloth marked lower at each property
                Assert.True(s.RunUntil(() => null != GameObject.Find(Tip + "GEquipResultTipsPart(Clone)")));
                Transform changes = s.Find(Tip + "GEquipTipsPart(Clone)/m_Changes").transform;
                Assert.True(changes.gameObject.activeSelf);
                Assert.Null(GameObject.Find(Tip + "GEquipTipsPart(Clone)/PropsJingLian/PropItem") ?? GameObject.Find(Tip + "GEquipResultTipsPart(Clone)/PropsJingLian/PropItem"));
                int down = 0;
                foreach (Transform change in changes)
                {
                    if (change.gameObject.activeSelf)
                    {
                        Assert.Equal("Down_01", change.GetChild(0).GetComponent<UISprite>().spriteName);
                        down++;
                    }
                }
                Assert.True(down > 0);
            }
        }
    }
}
