using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The cross-server activities' list (opened from the main screen's task box) against the servers' stand-in: 混沌魔王
    /// takes the role onto the abyss's map where its boss is (its defeat counted in the window), 幻影寺院 is entered from
    /// the abyss only, up to the day's entries, each battle ending (the stand-in's console command) with its result and
    /// back to the abyss; a guild's members climb the Babel tower (巴别塔) in the abyss floor by floor, the guilds ranked by
    /// the floors passed, the pass award taken once.
    /// </summary>
    public class KuaFuActivityJobTests
    {
        private const string HunDun = "UI Root/GUI_ACTIVITYKUNDUNNINXI/";
        private const string Temple = "UI Root/GUI_ACTIVITYHUANYINGSIYUAN/";
        private const int Abyss = 2018;
        private const int TempleMap = 2019;

        /// <summary>From the main screen: the task box's cross-server task, then the activity's card.</summary>
        internal static void OpenCard(GameSession s, int id)
        {
            s.ClickBranchTask(5);
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_KuaFuActivity));
            s.Click("UI Root/GUI_KUAFUACTIVITY/RightGrid/ActivityTab" + id + "/ActivityContentBg");
            s.RunUntil(() => false, 10);
        }

        /// <summary>
        /// The demon king's window, once the cross-server condition is in, takes the role to its map in the abyss. The
        /// list's branch task is taken on the server first, so taking part leaves its row the way back to the list.
        /// </summary>
        internal static void ToAbyss(GameSession s, RoleState role)
        {
            role.ZhiXianClaimed.Add(5);
            OpenCard(s, 3901);
            Assert.True(s.RunUntil(() => "剩余数量:1/1" == s.Text(HunDun + "InfoGrid/Info3/InfoLb")));
            s.Click(HunDun + "BtnEnter");
            Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == Abyss && role.InMap));
        }

        [Fact]
        public void TheDemonKingTakesTheRoleToTheAbyssWhereTheTempleIsFoughtUpToItsDailyEntries()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("kuafu1"));
                Assert.True(s.CreateRole("Wanderer", 0));
                RoleState role = s.Servers.World.FindRoleByName("Wanderer");

                // the temple is entered from the abyss only
                OpenCard(s, 3801);
                s.Click(Temple + "BtnEnter");
                Assert.Contains(TMLocalization.Get("STR_QINGQIANWANGSHENYUANSHI295"), s.Hints());
                s.Click(Temple + "BtnClose");

                // the demon king's map is in the abyss; the boss defeated, the window counts none left
                ToAbyss(s, role);
                Assert.True(Global.isKuaFuMap());
                Assert.Equal("ended", s.Servers.World.Command("end Wanderer win"));
                OpenCard(s, 3901);
                Assert.True(s.RunUntil(() => "剩余数量:0/1" == s.Text(HunDun + "InfoGrid/Info3/InfoLb")));
                s.Click(HunDun + "BtnClose");

                // from the abyss: two battles a day, each with its result, leaving back to the abyss; then refused
                for (int run = 1; run <= 3; run++)
                {
                    OpenCard(s, 3801);
                    Assert.True(s.RunUntil(() => s.Text(Temple + "InfoGrid/Info3/InfoLb") == "进入次数:" + (run - 1) + "/2"));
                    s.Click(Temple + "BtnEnter");
                    if (run == 3)
                    {
                        Assert.Contains(TMLocalization.Get("STR_HUODONGCISHUDADAO5057"), s.Hints());
                        s.RunUntil(() => false, 20);
                        Assert.Equal(Abyss, role.Data.MapCode);
                        break;
                    }
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == TempleMap && role.InMap));
                    Assert.Equal("ended", s.Servers.World.Command("end Wanderer win"));
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TieXueJieSuanUI)));
                    Assert.True(s.Find("UI Root/GUI_TieXueJieSuanUI/zhandoushengli").activeSelf);
                    Assert.Equal("Wanderer", s.Text("UI Root/GUI_TieXueJieSuanUI/BingList/001/nameLb"));
                    s.Click("UI Root/GUI_TieXueJieSuanUI/ExitBtn");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == Abyss && role.InMap));
                }
            }
        }
    
        [Fact]
        public void TheGuildClimbsTheBabelTowerInTheAbyssRankedByItsFloorsAndTakesThePassAwardOnce()
        {
            const string Tower = "UI Root/GUI_BABIETAUI/";
            const string Award = "UI Root/GUI_BABIETAAWARD/";
            using (GameSession s = new GameSession())
            using (SocialJobTests.Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                RoleState role = s.Servers.World.FindRoleByName("Alice");
                ToAbyss(s, role);

                // a floor a run, the next one offered after each pass (BaBieTaTiaoCeng), back to the abyss
                for (int floor = 1; floor <= 2; floor++)
                {
                    OpenCard(s, 3701);
                    Assert.True(s.RunUntil(() => floor.ToString() == s.Text(Tower + "NumNow")));
                    Assert.Null(UnityEngine.GameObject.Find(Tower + "ActivityPanel/DiffcultItem"));
                    s.Click(Tower + "ActivityPanel/BtnTeamList");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2012 && role.InMap));
                    Assert.Equal(2080 + floor, role.CopyFuBen.ID);
                    Assert.Equal("ended", s.Servers.World.Command("end Alice win"));
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                    s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == Abyss && role.InMap));
                }

                // the guilds' ranking: the role's guild first with its two floors
                OpenCard(s, 3701);
                s.Click(Tower + "ActivityPanel/BtnRank");
                Assert.True(s.RunUntil(() => null != UnityEngine.GameObject.Find("UI Root/GUI_BABIETARANK/listBox/RankItem/zmNameLb")));
                Assert.Equal("Knights", s.Text("UI Root/GUI_BABIETARANK/listBox/RankItem/zmNameLb"));
                Assert.Equal("2", s.Text("UI Root/GUI_BABIETARANK/listBox/RankItem/passLayerLb"));
                Assert.Equal("1", s.Text("UI Root/GUI_BABIETARANK/MyRankLb"));
                s.Click("UI Root/GUI_BABIETARANK/btnClose");

                // the pass award (BabietaReward.xml: five potions up to the tenth floor), once
                s.Click(Tower + "ActivityPanel/BtnAward");
                s.Click(Award + "BtnStage");
                Assert.True(s.RunUntil(() => s.Find(Award + "WorldTiShi").activeSelf));
                int potions = GoodsManager.GetTotalGoodsCountByID(1001);
                s.Click(Award + "BtnGet");
                Assert.True(s.RunUntil(() => GoodsManager.GetTotalGoodsCountByID(1001) == potions + 5));
                Assert.False(s.Find(Award + "BtnGet").GetComponent<TMButton>().isEnabled);
                Assert.Null(UnityEngine.GameObject.Find(Award + "WorldTiShi"));
            }
        }
    }
}
