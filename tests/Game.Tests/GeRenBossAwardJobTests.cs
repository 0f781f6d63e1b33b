using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using RoleState = GameServer.RoleState;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The personal boss's award (1938): the boss dungeon's goods (FuBen.xml's RewardGoods) shown on the settlement's
    /// rows and put in the role's bag.
    /// </summary>
    public class GeRenBossAwardJobTests
    {
        [Fact]
        public void TheDefeatedBossesAwardIsShownAndInTheBag()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("bossaward1"));
                Assert.True(s.CreateRole("Looter", 0));
                RoleState role = s.Servers.World.FindRoleByName("Looter");

                // the first boss (骷髅王, dungeon 2101) from the task box, entered and defeated
                s.ClickBranchTask(6);
                s.Click("UI Root/GUI_GERENBOSS/EnterBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2030 && role.InMap));
                Assert.Equal("ended", s.Servers.World.Command("end Looter win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));

                // its rows: the stone and the gem, both in the bag
                List<int> shown = new List<int>();
                foreach (GoodsIcon icon in s.Find("UI Root/GUI_COPYJIESUAN/RewardGrid").GetComponentsInChildren<GoodsIcon>())
                {
                    shown.Add(icon.goodsData.GoodsID);
                }
                Assert.Equal(new List<int> { 1401, 9001 }, shown);
                Assert.NotNull(Global.Data.roleData.GoodsDataList.Find(g => g.GoodsID == 1401));
                Assert.NotNull(Global.Data.roleData.GoodsDataList.Find(g => g.GoodsID == 9001));
            }
        }
    }
}
