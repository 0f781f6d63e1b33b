using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The ends of the castle war and the abyss contest, by the servers' stand-in's console: the castle war's
    /// settlement and its lord on the castle war's screen; the contest's settlement, the territory held on its map
    /// and the daily award of the territory the guild holds.
    /// </summary>
    public class CastleContestEndJobTests
    {
        private const string Castle = "UI Root/GUI_CastleWarMainUI/";
        private const string JieSuan = "UI Root/GUI_COPYJIESUAN/";
        private const string Contest = "UI Root/GUI_ShenYuanZhengBaMain/";

        [Fact]
        public void TheCastleWarsWinnerBecomesTheLordItsScreenShows()
        {
            using (GameSession s = new GameSession())
            using (SocialJobTests.Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);

                // no lord yet; into the castle
                ActivityJobTests.OpenCard(s, "RightGrid", 2701);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CastleWarUI)));
                s.RunUntil(() => false, 40);
                Assert.Equal(TMLocalization.Get("STR_XUWEIYIDAI5026"), s.Text(Castle + "CastleWarUIRightTitleTeam"));
                s.Click(Castle + "CastleWarBtnApply");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2024 && alice.InMap));

                // won: the settlement with its goods, the merit given; its button leaves the castle
                Assert.Equal("ended", s.Servers.World.Command("end Alice win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) && null != UnityEngine.GameObject.Find(JieSuan + "RewardGrid/GoodIcon(Clone)")));
                Assert.True(s.Find(JieSuan + "WinObj").activeSelf);
                Assert.True(s.RunUntil(() => 100 == Global.Data.roleData.BangGong));
                s.Click(JieSuan + "CenterBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode != 2024 && alice.InMap));

                // the guild Knights holds the castle, its leader Bob shown
                ActivityJobTests.OpenCard(s, "RightGrid", 2701);
                Assert.True(s.RunUntil(() => "Bobo" == s.Text(Castle + "CastleWarUIRightTitleName")));
                Assert.Equal(TMLocalization.Get("STR_ZHANMENG5025") + "Knights", s.Text(Castle + "CastleWarUIRightTitleTeam"));
            }
        }

        [Fact]
        public void TheContestsWinnerHoldsTheTerritoryAndGetsItsDailyAward()
        {
            using (GameSession s = new GameSession())
            using (SocialJobTests.Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                // the abyss activities' branch task taken on the server: its row stays the way back to the list
                alice.ZhiXianClaimed.Add(5);

                // the territory entered; nothing held, no award
                KuaFuActivityJobTests.OpenCard(s, 4401);
                Assert.True(s.RunUntil(() => null != UnityEngine.GameObject.Find(Contest + "CastleWarUILeft/1")));
                s.Click(Contest + "CastleWarUIEverydaySprite");
                s.RunUntil(() => false, 20);
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_AwardUI));
                s.Click(Contest + "CastleWarUILeft/1");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_RequestFightUI)));
                s.Click("UI Root/GUI_ShenYuanZhengBaRequestFight/BtnFight");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2025 && alice.InMap));

                // won: the settlement with the role's row, the merit and bound diamonds given; it leaves on its own
                int gold = Global.Data.roleData.Gold;
                Assert.Equal("ended", s.Servers.World.Command("end Alice win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_ResultUI), 300));
                Assert.EndsWith("]Alice", s.Text("UI Root/GUI_ShenYuanZhengBaResultUI/RankGrid/RankItem/NameLabel"));
                Assert.NotNull(UnityEngine.GameObject.Find("UI Root/GUI_ShenYuanZhengBaResultUI/shengli1"));
                Assert.Equal(100, Global.Data.roleData.BangGong);
                Assert.Equal(gold + 50, Global.Data.roleData.Gold);
                // the win's share: the card shows the role
                s.Click("UI Root/GUI_ShenYuanZhengBaResultUI/BtnShare");
                Assert.True(s.RunUntil(() => s.Find("UI Root/GUI_SHAREPANELUI/Role3DModalRight").transform.childCount > 0));
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode != 2025 && alice.InMap, 1000));

                // the territory held by the role's side; its award (占位: 5 potions for the C-level one)
                KuaFuActivityJobTests.OpenCard(s, 4401);
                Assert.True(s.RunUntil(() => TMLocalization.Get("STR_WOFANGZHANLING541") == s.Text(Contest + "CastleWarUILeft/1/serverName")));
                s.Click(Contest + "CastleWarUIEverydaySprite");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_AwardUI)));
                Assert.Equal("5", s.Text("UI Root/GUI_SHENYUANZHENGBAAWARD/Grid/GoodIcon(Clone)/GoodsNum"));
            }
        }
    }
}
