using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The castle war's daily award (SiegeWarfareEveryDayAward.xml, the row of the role's guild post): shown on the
    /// castle war's screen, claimed once a day by the lord's guild's members.
    /// </summary>
    public class CastleDailyAwardJobTests
    {
        private const string Castle = "UI Root/GUI_CastleWarMainUI/";
        private const string Award = Castle + "AwardPanel/";

        /// <summary>The peer enters the castle war and wins it: his guild holds the castle.</summary>
        internal static void Wins(GameSession s, Peer p, string name)
        {
            p.Game.LuoLanChengZhan(1);
            Assert.Equal("0", p.WaitFor(s, 702).fields[0]);
            Assert.Equal("ended", s.Servers.World.Command("end " + name + " win"));
        }

        /// <summary>The castle war's screen from the activity list, its lord shown.</summary>
        internal static void OpenCastle(GameSession s, string leader)
        {
            ActivityJobTests.OpenCard(s, "RightGrid", 2701);
            Assert.True(s.RunUntil(() => leader == s.Text(Castle + "CastleWarUIRightTitleName")));
        }

        [Fact]
        public void TheLordsMemberClaimsHerPostsRowOnce()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                Wins(s, bob, "Bobo");

                // her post's row (5, 正式成员): experience, merit, two potions (占位)
                OpenCastle(s, "Bobo");
                // no panel stands over the screen until its button opens it
                Assert.Null(HostSettings.Find(Castle + "PanelTip"));
                Assert.Null(HostSettings.Find(Castle + "PanelAward"));
                s.Click(Castle + "CastleWarUIEverydaySprite");
                Assert.Equal("2000", s.Text(Award + "AwardGrid/GoodIcon(Clone)/GoodsNum"));
                Assert.Equal("20", s.Text(Award + "AwardGrid/GoodIcon(Clone)[2]/GoodsNum"));
                Assert.Equal("2", s.Text(Award + "AwardGrid/GoodIcon(Clone)[3]/GoodsNum"));

                int potions = WelfareJobTests.ServerCount(alice, 1001);
                s.Click(Award + "LingQu");
                Assert.True(s.RunUntil(() => 20 == Global.Data.roleData.BangGong && Global.Data.roleData.Level > 1));
                Assert.Equal(potions + 2, WelfareJobTests.ServerCount(alice, 1001));
                // the claim closed the panel; opened again, it shows the day's claim
                Assert.Null(HostSettings.Find(Castle + "AwardPanel"));
                s.Click(Castle + "CastleWarUIEverydaySprite");
                Assert.Equal(TMLocalization.Get("STR_TASK_DAILYTASK_ALREAD_GET"), s.Find(Award + "LingQu").GetComponent<TMButton>().Text);
                Assert.False(s.Find(Award + "LingQu").GetComponent<TMButton>().isEnabled);
            }
        }

        [Fact]
        public void OthersGuildsAndASecondClaimAreRefused()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            using (Peer carol = Peer.Enter(s, "carol", "Carola"))
            {
                string refused = BangHuiErrorCodes.GetErrorMsg((int)BangHuiErrorCodes.BangHuiErrorEnum.HadNoPower);
                SocialScreensJobTests.FoundGuild(s, carol, "Rooks");

                // Carol's guild holds the castle: Alice, of another guild, refused
                Wins(s, carol, "Carola");
                OpenCastle(s, "Carola");
                s.Click(Castle + "CastleWarUIEverydaySprite");
                s.Click(Award + "LingQu");
                Assert.True(s.RunUntil(() => s.Hints().Contains(refused)));
                Assert.Equal(0, Global.Data.roleData.BangGong);

                // Alice's guild takes it: claimed, then a second claim (the test panel's 城战奖励) refused
                Wins(s, bob, "Bobo");
                OpenCastle(s, "Bobo");
                s.Click(Castle + "CastleWarUIEverydaySprite");
                s.Click(Award + "LingQu");
                Assert.True(s.RunUntil(() => 20 == Global.Data.roleData.BangGong));
                Assert.True(s.RunUntil(() => !s.Hints().Contains(refused)));
                TestPanelJobTests.OpenPageTwo(s);
                s.Click(TestPanelJobTests.GoodsRow + "城战奖励/btn");
                Assert.True(s.RunUntil(() => s.Hints().Contains(refused)));
                Assert.Equal(20, Global.Data.roleData.BangGong);

                // the screen opened again shows the day's claim
                OpenCastle(s, "Bobo");
                s.Click(Castle + "CastleWarUIEverydaySprite");
                Assert.False(s.Find(Award + "LingQu").GetComponent<TMButton>().isEnabled);
            }
        }
    }
}
