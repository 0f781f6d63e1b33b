/*
 * Drives the copy settlement window through four routes and reads its labels: a gold dungeon that
 * auto-fight clears before a server-side end command, two test-panel buttons, and the red fortress
 * activity ended by the same command. Each test makes a role with GrowthStatesJobTests.NewRole,
 * waits with RunUntil until the window type is open, and reads label text by paths under JieSuan.
 * The expected values are either read from the server's role state before the end command or fixed
 * by the test-panel buttons. A hidden award row shows up as an inactive child or as a null
 * GameObject.Find.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The settlement (GUI_COPYJIESUAN) shows the award counts its caller set, each on its icon's row (a count left
    /// unset hides its row), and the caller's lines of the player (name and number).
    /// </summary>
    public class SettlementAwardsJobTests
    {
        /// <summary>
        /// Ends with a slash, so each label path below is appended to it directly.
        /// </summary>
        private const string JieSuan = "UI Root/GUI_COPYJIESUAN/";

        [Fact]
        public void TheGoldDungeonsSettlementShowsTheExperienceAndGoldItsKillsGave()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = GrowthStatesJobTests.NewRole(s, "Settler");

                // the gold dungeon from the task box; auto-fight kills its two monsters
                s.ClickBranchTask(1);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JinBiFuBen)));
                s.Click("UI Root/GUI_ACTIVITYJINGBI/BtnEnter");
                // The larger bound passed to RunUntil gives auto-fight time to reach and kill both
                // monsters; MapCode 4 shows that the client is in the dungeon, and CopyKills shows
                // that the server counted both kills.
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 4 && 2 == role.CopyKills.Count, 3000));
                // Read before the end command, so the window's labels are compared with what the
                // server added up from the kills rather than with fixed numbers.
                long exp = role.CopyExp;
                int money = role.CopyMoney;
                Assert.True(exp > 0 && money > 0);
                // The world's text command answers "ended" once it has ended the named role's copy
                // as a win; the settlement window opens from that.
                Assert.Equal("ended", s.Servers.World.Command("end Settler win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));

                Assert.Equal(exp.ToString(), s.Text(JieSuan + "AwardGrid/JingYanObj/JingYanLb"));
                Assert.Equal(money.ToString(), s.Text(JieSuan + "AwardGrid/JinBiObj/JinBiLb"));
                // Looked up through transform.Find because GameObject.Find returns only active
                // objects; this checks that the row exists but was hidden when its count was left
                // unset.
                Assert.False(s.Find(JieSuan + "AwardGrid").transform.Find("ShengWangObj").gameObject.activeSelf);
                Assert.Equal("副本剩余时间", s.Text(JieSuan + "TimeCountDownLb"));
            }
        }

        [Fact]
        public void TheBattlesSettlementFromTheTestPanelShowsItsScoreAndRankLines()
        {
            using (GameSession s = new GameSession())
            {
                GrowthStatesJobTests.NewRole(s, "Settler");
                // PressF1 opens the test panel; the button below produces a settlement with fixed
                // numbers and needs no dungeon.
                TestPanelJobTests.PressF1(s);
                s.Click("UI Root/GUI_F1TESTCODE/Panel1/list1_1/阵营战奖励/btn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));

                // the battle's end (PlayZone.ShowBattleEndPart): its score and rank as lines, experience, achievement, 魔晶
                Assert.Equal(TMLocalization.Get("STR_HUODEJIFEN3506"), s.Text(JieSuan + "PlayerInfoGrid/PlayerInfoItem/NameLb"));
                Assert.Equal("999", s.Text(JieSuan + "PlayerInfoGrid/PlayerInfoItem/NumLb"));
                // "[2]" names the second sibling called PlayerInfoItem, so the first row holds the
                // score and the second the rank.
                Assert.Equal("2", s.Text(JieSuan + "PlayerInfoGrid/PlayerInfoItem[2]/NumLb"));
                Assert.Equal("5252525", s.Text(JieSuan + "AwardGrid/JingYanObj/JingYanLb"));
                Assert.Equal("30000", s.Text(JieSuan + "AwardGrid/ChengJiuObj/ChengJiuLb"));
                Assert.Equal("200", s.Text(JieSuan + "AwardGrid/MoTieObj/MoTieLb"));
                // GameObject.Find returns null for inactive objects as well as missing ones, so
                // this passes whether the gold row is hidden or absent.
                Assert.Null(GameObject.Find(JieSuan + "AwardGrid/JinBiObj"));
            }
        }

        [Fact]
        public void TheDungeonsSettlementFromTheTestPanelShowsThePassAwards()
        {
            using (GameSession s = new GameSession())
            {
                GrowthStatesJobTests.NewRole(s, "Settler");
                TestPanelJobTests.PressF1(s);
                s.Click("UI Root/GUI_F1TESTCODE/Panel1/list1_2/副本奖励窗口/btn");
                // three seconds later the pass data alone (no award data) opens the dungeon's settlement: a win
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                Assert.Equal("120000", s.Text(JieSuan + "AwardGrid/JingYanObj/JingYanLb"));
                Assert.Equal("600000", s.Text(JieSuan + "AwardGrid/JinBiObj/JinBiLb"));
            }
        }

        [Fact]
        public void TheRedFortresssSettlementShowsWhatTheRoleReceived()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = GrowthStatesJobTests.NewRole(s, "Settler");
                ActivityJobTests.OpenCard(s, "LeftBottomGrid", 1401);
                s.Click("UI Root/GUI_CHISEYAOSAIACTIVITY/BtnEnter");
                // Waits for both the client's map code and the server's InMap flag, so the gold
                // read next is the value on entry.
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2010 && role.InMap));
                // Taken before the end command so that the later check can see exactly the 500 the
                // settlement shows being added.
                long gold = role.Data.Money1;
                Assert.Equal("ended", s.Servers.World.Command("end Settler win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));

                // the gold and experience it shows are the role's (level 1 with 1000 experience: level 4, 140 over)
                Assert.Equal("500", s.Text(JieSuan + "AwardGrid/JinBiObj/JinBiLb"));
                Assert.Equal("1000", s.Text(JieSuan + "AwardGrid/JingYanObj/JingYanLb"));
                // The client's own role data must reach gold + 500 and level 4, which ties the
                // shown figures to what the role actually received.
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == gold + 500 && Global.Data.roleData.Level == 4));
                Assert.Equal(140, (long)role.Data.Experience);
            }
        }
    }
}
