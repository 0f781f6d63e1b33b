/*
 * Drives a game session, from a new login or a prepared warrior, and checks the branch task rows
 * in the main screen's task box by their object paths. A row sits at Row plus its ID while pending
 * and at Row plus "0" plus its ID once done. DoneText waits for that done row before reading it.
 * Each test reaches a task's screen through its row, completes the task there, then claims it by
 * clicking the done row.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using RoleState = GameServer.RoleState;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The branch tasks (支线) in the main screen's task box beside the daily dungeons': a personal boss won moves its row
    /// to done, claimed by a click on it; the dragon's and the god treasure's draws move theirs.
    /// </summary>
    public class ZhiXianJobTests
    {
        /// <summary>
        /// Ends at the name prefix, so appending 6 gives the pending row "F|6" and appending "06"
        /// gives the done row "F|06".
        /// </summary>
        private const string Row = "MainGame/NewStage/GUI_MAINLEFTBOX/TaskTable/F|";

        /// <summary>The row's text once it is done (its name "F|0" + ID) and its done mark shown.</summary>
        private static string DoneText(GameSession s, int id)
        {
            // Waits for the done row to appear, failing with the task ID if it never does.
            Assert.True(s.RunUntil(() => null != GameObject.Find(Row + "0" + id)), "branch task " + id + " not done");
            // Requires the done mark child to be active too, not just the renamed row.
            Assert.True(s.Find(Row + "0" + id + "/YiWanChengLabel").activeSelf);
            return s.Text(Row + "0" + id);
        }

        [Fact]
        public void APersonalBossWonDoesItsBranchTaskClaimedFromTheTaskBox()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("zhixian1"));
                Assert.True(s.CreateRole("Brancher", 0));
                RoleState role = s.Servers.World.FindRoleByName("Brancher");
                // A freshly created role starts this task at 0 of 1.
                Assert.EndsWith("挑战个人首领(0/1)", s.Text(Row + "6"));

                s.ClickBranchTask(6);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_GeRenBoss));
                // The boss fight is delegated to GeRenBossJobTests with the server-side role.
                GeRenBossJobTests.DefeatBoss(s, role);
                Assert.EndsWith("挑战个人首领(1/1)", DoneText(s, 6));

                // claimed: the row leaves the task box
                s.Click(Row + "06");
                // After the claim click, the done row must vanish and the pending row must not
                // come back.
                Assert.True(s.RunUntil(() => null == GameObject.Find(Row + "06")));
                Assert.Null(GameObject.Find(Row + "6"));
                // The claim is also checked on the server's role state, not only on screen.
                Assert.Contains(6, role.ZhiXianClaimed);
            }
        }

        [Fact]
        public void TheTreasuresDrawsDoTheirBranchTasks()
        {
            using (GameSession s = new GameSession())
            {
                // The setup lambda sets Gold to 10 and ThearchyKey to 1 for the two single draws
                // clicked below.
                EntranceScreensBTests.Warrior(s, "Seeker", r => { r.Data.Gold = 10; r.Data.ThearchyKey = 1; });
                Assert.EndsWith("在巨龙宝藏寻宝(0/1)", s.Text(Row + "10"));
                s.ClickBranchTask(10);
                s.Click("UI Root/GUI_DRAGONBAONEW/NormalOneBtnBang");
                Assert.EndsWith("在巨龙宝藏寻宝(1/1)", DoneText(s, 10));

                s.ClickBranchTask(9);
                s.Click("UI Root/GUI_THEARCHY/DrawOneBtn");
                Assert.EndsWith("在众神宝藏抽奖(1/1)", DoneText(s, 9));
            }
        }

        [Fact]
        public void TheTreasuresOpenFromTheActivityListOnceTheirBranchTasksAreClaimed()
        {
            using (GameSession s = new GameSession())
            {
                EntranceScreensBTests.Warrior(s, "Claimer", r => { r.Data.Gold = 10; r.Data.ThearchyKey = 1; });
                s.ClickBranchTask(10);
                s.Click("UI Root/GUI_DRAGONBAONEW/NormalOneBtnBang");
                DoneText(s, 10);
                // Each treasure screen is closed before the next row is clicked.
                s.Click("UI Root/GUI_DRAGONBAONEW/CloseBtn");
                s.ClickBranchTask(9);
                s.Click("UI Root/GUI_THEARCHY/DrawOneBtn");
                DoneText(s, 9);
                s.Click("UI Root/GUI_THEARCHY/CloseBtn");
                s.Click(Row + "010");
                s.Click(Row + "09");
                // Both claims must take effect, so the wait ends only when neither done row
                // remains.
                Assert.True(s.RunUntil(() => null == GameObject.Find(Row + "010") && null == GameObject.Find(Row + "09")));

                // the activity list's cards (ActivityAll.xml), each screen and its close
                object[,] cards =
                {
                    { 5401, E_UIWindows_Type.E_UIWindows_Gift, "UI Root/GUI_PUBLICTOP/CloseBtn" },
                    { 5501, E_UIWindows_Type.E_UIWindows_Thearchy, "UI Root/GUI_THEARCHY/CloseBtn" },
                    { 5601, E_UIWindows_Type.E_UIWindow_NewDragonUI, "UI Root/GUI_DRAGONBAONEW/CloseBtn" },
                };
                // Each card row holds the card ID, the screen it should open and that screen's
                // close button; the screen must be open after the card and shut after the close.
                for (int i = 0; i < cards.GetLength(0); i++)
                {
                    E_UIWindows_Type screen = (E_UIWindows_Type)cards[i, 1];
                    ActivityJobTests.OpenCard(s, "LeftTopGrid", (int)cards[i, 0]);
                    Assert.True(s.IsOpen(screen), screen.ToString());
                    s.Click((string)cards[i, 2]);
                    Assert.False(s.IsOpen(screen), screen.ToString());
                }
            }
        }
    }
}
