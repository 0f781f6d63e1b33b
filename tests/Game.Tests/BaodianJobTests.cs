using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The guide to where a currency is got (BaodianUILogic), opened where a job finds it short: the novice
    /// tip of an unidentified sword (精钢剑 1105, from the test panel's 刷物品) in the bag, identifying it (20000 gold,
    /// Good.xml's LieShaPrice) with the new role's 10000.
    /// </summary>
    public class BaodianJobTests
    {
        private const string Guide = "UI Root/GUI_BAODIANGUIDE/";

        [Fact]
        public void IdentifyingTheSwordWithTooLittleGoldOpensTheGoldGuideAndSendsNothing()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("guided"));
                Assert.True(s.CreateRole("Guided", 0));
                GameServer.RoleState role = s.Servers.World.FindRoleByName("Guided");
                GrowthStatesJobTests.GiveGoods(s, 1105, 1);
                long sword = role.Data.GoodsDataList.Find(g => g.GoodsID == 1105).Id;

                s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
                UICamera.Notify(EquipJobTests.Icon(s, "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid", 1105).gameObject, "OnClick", null);
                string identify = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)/Menus/JianDingIcon";
                Assert.True(s.RunUntil(() => null != GameObject.Find(identify)));

                s.Click(identify);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                Assert.Equal(TMLocalization.Get("STR_Common_Gold"), s.Text(Guide + "itemName"));
                Assert.Equal("击杀怪物", s.Text(Guide + "Grid/0/Label"));
                s.RunUntil(() => false, 20);
                Assert.Equal(10000, Global.Data.roleData.Money1);
                Assert.Equal(0, role.Data.GoodsDataList.Find(g => g.Id == sword).nIdentified);
            }
        }
    }
}
