using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The castle's banquet (罗兰盛宴, the activity list's card 2801; GleeFeastAward.xml, GleeFeastExpAward.xml): the lord
    /// guild's leader holds one a day for its tier's gold, the guild's members join it once for its experience and merit.
    /// </summary>
    public class CastleBanquetJobTests
    {
        private const string Eat = "UI Root/GUI_CastleWarEatUI/";

        private static string Button(GameSession s)
        {
            return s.Find(Eat + "CastleWarEatBtnGet").GetComponent<TMButton>().Text;
        }

        /// <summary>The banquet's screen from the activity list, once the stand-in's state is in.</summary>
        private static void OpenBanquet(GameSession s, string button)
        {
            ActivityJobTests.OpenCard(s, "RightGrid", 2801);
            Assert.True(s.RunUntil(() => TMLocalization.Get(button) == Button(s)));
        }

        /// <summary>The peer's request and the stand-in's answer: its code.</summary>
        private static void Answers(GameSession s, Peer p, int cmdID, string request, string code)
        {
            p.Game.SendData(p.RoleID + request, cmdID);
            p.WaitFor(s, cmdID, e => code == e.fields[0]);
        }

        [Fact]
        public void TheLordsLeaderHoldsTheBanquetAndHerMemberJoinsItForItsAward()
        {
            using (GameSession s = new GameSession())
            {
                // Alice founds Knights and wins the castle war
                Assert.True(s.Login("alice"));
                Assert.True(s.CreateRole("Alice", 0));
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                PlayFaultsJobTests.FoundOwnGuild(s, alice, "Knights");
                int knights = Global.Data.roleData.Faction;
                CastleDailyAwardJobTests.OpenCastle(s, TMLocalization.Get("STR_XUWEIYIDAI5026"));
                s.Click("UI Root/GUI_CastleWarMainUI/CastleWarBtnApply");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2024 && alice.InMap));
                Assert.Equal("ended", s.Servers.World.Command("end Alice win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                s.Click("UI Root/GUI_COPYJIESUAN/CenterBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode != 2024 && alice.InMap));

                // her banquet's tiers (占位): the third's gold is more than hers, the second's held for its gold
                OpenBanquet(s, "STR_JUBAN194");
                Assert.Equal("00:00:00-23:59:59", s.Text(Eat + "CastleWarEatTime"));
                Assert.Equal("10000", s.Text(Eat + "CastleWarTipItem2/LeftHuoBi_Label"));
                Assert.Equal("20", s.Text(Eat + "CastleWarTipItem2/RightHuoBi_Label"));
                s.Click(Eat + "CastleWarTipItem3/tween");
                s.Click(Eat + "CastleWarEatBtnGet");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_JINQIANBUZU4118"))));
                s.Click(Eat + "CastleWarTipItem2/tween");
                Assert.Equal("5000" + TMLocalization.Get("STR_JUBAN194"), Button(s));
                long money = Global.Data.roleData.Money1;
                s.Click(Eat + "CastleWarEatBtnGet");
                Assert.True(s.RunUntil(() => money - 5000 == Global.Data.roleData.Money1));
                Assert.Equal(TMLocalization.Get("STR_YIJUBAN5017"), Button(s));

                // the activity card's 前往 (733: the day's banquet and its tier) joins her by its place: the tier's merit
                int merit = Global.Data.roleData.BangGong;
                s.Click(Eat + "CastleWarEatClose");
                s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                Assert.True(s.RunUntil(() => Global.HaveYanHui));
                s.Click("UI Root/GUI_ACTIVITYBASEUI/RightGrid/ActivityTab2801/ActivityTabBtn2801");
                Assert.True(s.RunUntil(() => merit + 20 == Global.Data.roleData.BangGong));

                // Bob joins Knights and, by the banquet's place (the city's born point), joins it from his screen: the
                // tier's experience and merit; his screen then shows the merit he got
                s.StopClient();
                s.StartClient();
                Assert.True(s.Login("bob"));
                Assert.True(s.CreateRole("Bobo", 0));
                GameInstance.Game.SpriteApplyToBHMember(knights, "Knights");
                Assert.True(s.RunUntil(() => knights == Global.Data.roleData.Faction));
                OpenBanquet(s, "STR_CANYU1458");
                s.Click(Eat + "CastleWarEatBtnGet");
                Assert.True(s.RunUntil(() => 20 == Global.Data.roleData.BangGong));
                Assert.True(Global.Data.roleData.Level > 1);
                OpenBanquet(s, "STR_YIJUBAN5017");
                Assert.Equal("20", s.Text(Eat + "Value_Label"));
            }
        }

        [Fact]
        public void HoldingAndJoiningAreRefusedOutsideTheHoldersGuildAndASecondTime()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            using (Peer carol = Peer.Enter(s, "carol", "Carola"))
            {
                // no banquet today: nothing to join (10); without a guild nothing to hold (12)
                Answers(s, bob, 732, string.Empty, "10");
                Answers(s, carol, 730, ":1:0", "12");

                // Bob's guild holds the castle: Alice, his member, may not hold one (4); Bob holds one, not two (6)
                CastleDailyAwardJobTests.Wins(s, bob, "Bobo");
                OpenBanquet(s, "STR_JUBAN194");
                s.Click(Eat + "CastleWarTipItem1/tween");
                s.Click(Eat + "CastleWarEatBtnGet");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_ZHIYOULUOLANCHENGZHU4119"))));
                Answers(s, bob, 730, ":1:0", "0");
                Answers(s, bob, 730, ":1:0", "6");

                // Carol may not join without a guild (12) nor from her own (4); Bob joins once (6)
                Answers(s, carol, 732, string.Empty, "12");
                SocialScreensJobTests.FoundGuild(s, carol, "Rooks");
                Answers(s, carol, 732, string.Empty, "4");
                Answers(s, bob, 732, string.Empty, "0");
                Answers(s, bob, 732, string.Empty, "6");
            }
        }
    }
}
