using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The dungeons against the servers' stand-in, opened as the player does from the main screen's task box: entered
    /// up to the day's entries and refused once more, each run ended by the stand-in's console command (no fight
    /// system) with the result the client shows.
    /// </summary>
    public class DungeonJobTests
    {
        private const string Hub = "UI Root/GUI_RICHANGFUBENBASE/";
        private const string JinBi = "UI Root/GUI_ACTIVITYJINGBI/";
        private const string JieSuan = "UI Root/GUI_COPYJIESUAN/";

        [Fact]
        public void TheGoldDungeonIsEnteredUpToItsDailyEntriesEachRunEndingWithItsResult()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("miner"));
                Assert.True(s.CreateRole("Miner", 0));
                RoleState role = s.Servers.World.FindRoleByName("Miner");
                for (int run = 1; run <= 3; run++)
                {
                    // the daily-dungeon task opens the daily dungeons on their first page, the gold dungeon
                    s.ClickBranchTask(1);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiFuBen)));
                    Assert.Equal("金币副本", s.Text(JinBi + "TitleLb"));
                    if (run > 1)
                    {
                        // one enter request in two seconds
                        s.RunUntil(() => false, 400);
                    }
                    s.Click(JinBi + "BtnEnter");
                    if (run == 3)
                    {
                        // two entries a day: the third is refused by the client, nothing is sent
                        Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_JINRICISHUYIMAN5301"))));
                        s.RunUntil(() => false, 20);
                        Assert.Equal(1, role.Data.MapCode);
                        Assert.Equal(2, Global.GetFuBenData(5100).EnterNum);
                        break;
                    }
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 4 && role.InMap));
                    Assert.Equal("金币副本", s.Text("UI Root/GUI_MainUI/RTopTxtMapName"));
                    Assert.Equal(run, Global.GetFuBenData(5100).EnterNum);

                    if (run == 1)
                    {
                        // won: the settlement, its goods (FuBen.xml's RewardGoods, 占位 a potion) put in the bag, whose button leaves
                        int potions = GoodsManager.GetTotalGoodsCountByID(1001);
                        Assert.Equal("ended", s.Servers.World.Command("end Miner win"));
                        Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                        Assert.True(s.Find(JieSuan + "WinObj").activeSelf);
                        Assert.Equal(1001, s.Find(JieSuan + "RewardGrid").GetComponentInChildren<GoodsIcon>().goodsData.GoodsID);
                        Assert.True(s.RunUntil(() => potions + 1 == GoodsManager.GetTotalGoodsCountByID(1001)));
                        s.Click(JieSuan + "CenterBtn");
                    }
                    else
                    {
                        // lost: put out of the copy at once
                        Assert.Equal("ended", s.Servers.World.Command("end Miner lose"));
                    }
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                    Assert.Equal("Miner is in no dungeon or activity", s.Servers.World.Command("end Miner win"));
                }
            }
        }

        [Fact]
        public void AboveLevel100TheGoldDungeonOfTheRolesLevelBandIsEntered()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("miner150"));
                Assert.True(s.CreateRole("Miner", 0));
                RoleState role = s.Servers.World.FindRoleByName("Miner");
                s.StopClient();
                role.Data.Level = 150;
                s.StartClient();
                Assert.True(s.Login("miner150"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));

                // the band of levels 101-400 (ActivityAll.xml 402): its dungeon 5101
                s.ClickBranchTask(1);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiFuBen)));
                Assert.Equal("金币副本", s.Text(JinBi + "TitleLb"));
                s.Click(JinBi + "BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 4 && role.InMap));
                Assert.Equal(1, Global.GetFuBenData(5101).EnterNum);
            }
        }
    }
}
