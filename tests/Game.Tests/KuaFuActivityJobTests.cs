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
    
        /// <summary>From the main screen: the abyss, then the temple's card takes the role onto the temple's map.</summary>
        private static void ToTemple(GameSession s, RoleState role)
        {
            ToAbyss(s, role);
            OpenCard(s, 3801);
            s.Click(Temple + "BtnEnter");
            Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == TempleMap && role.InMap));
        }

        /// <summary>In the temple the hint icon tapped is refused with its hint; the icon stays for later.</summary>
        private static void TappedInTheTempleIsRefused(GameSession s, string icon)
        {
            Assert.True(s.RunUntil(() => null != UnityEngine.GameObject.Find(icon)));
            System.IO.TextWriter stderr = System.Console.Error;
            System.IO.StringWriter errors = new System.IO.StringWriter();
            System.Console.SetError(errors);
            try
            {
                s.Click(icon);
            }
            finally
            {
                System.Console.SetError(stderr);
            }
            Assert.DoesNotContain("Exception", errors.ToString());
            Assert.Contains(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), s.Hints());
            Assert.NotNull(UnityEngine.GameObject.Find(icon));
        }

        [Fact]
        public void TheNewMailHintTappedInTheTempleIsRefusedThere()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("kuafu3"));
                Assert.True(s.CreateRole("Reader", 0));
                ToTemple(s, s.Servers.World.FindRoleByName("Reader"));
                TappedInTheTempleIsRefused(s, "UI Root/GUI_HINTQUEUE/BotActivityBtn_1");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_MailUI));
            }
        }

        [Fact]
        public void TheOthersTransferOfSkillHintTappedInTheTempleIsRefusedThere()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("kuafu4"));
                Assert.True(s.CreateRole("Taught", 0));
                int taughtID = Global.Data.roleData.RoleID;
                using (SocialJobTests.Peer bob = SocialJobTests.Peer.Enter(s, "kuafu5", "Bobo"))
                {
                    ToTemple(s, s.Servers.World.GetRole(taughtID));
                    bob.Game.SpriteReqChuanGong(new Server.Data.ReqChuanGongData() { ToRoleID = taughtID, FromRoleID = bob.RoleID });
                    TappedInTheTempleIsRefused(s, "UI Root/GUI_HINTQUEUE/BotActivityBtn_2");
                }
            }
        }

        [Fact]
        public void AGuildTaskSharedByTheOtherTappedInTheTempleIsRefusedThere()
        {
            using (GameSession s = new GameSession())
            using (SocialJobTests.Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                ToTemple(s, s.Servers.World.FindRoleByName("Alice"));
                bob.Game.SpriteNewTask(GameServer.World.NPCRoleIDBase + 232, 2101);
                bob.Game.FenXiangZhanMengTask(SocialJobTests.Peer.Proto<Server.Data.TaskData>(bob.WaitFor(s, 110)).DbID);
                Assert.Equal("0", bob.WaitFor(s, 1435).fields[0]);
                TappedInTheTempleIsRefused(s, "UI Root/GUI_HINTQUEUE/BotActivityBtn_3");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_FenXiangZMTask));
            }
        }

        [Fact]
        public void TheFullBagHintTappedInTheTempleIsRefusedThere()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("alice"));
                Assert.True(s.CreateRole("Alice", 0));
                RoleState role = s.Servers.World.FindRoleByName("Alice");
                MarryRedBagJobTests.Reenter(s, role, a => a.Data.BagNum = a.Data.GoodsDataList.FindAll(g => g.Using <= 0).Count);
                ToTemple(s, role);
                TappedInTheTempleIsRefused(s, "UI Root/GUI_HINTQUEUE/BotActivityBtn_4");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_NewBackPack));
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
