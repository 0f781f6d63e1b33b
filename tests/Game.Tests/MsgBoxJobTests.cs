/*
 * Checks that the rename screen's message boxes come one at a time, and that each OK closes only
 * its own box. Each round first lets more than 3000 ms of corrected local time pass, then clears
 * the name input and submits. The box holds the price's confirm, and after OK the same box path
 * holds the refusal. The second round proves the first left no box behind.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Message boxes: a box given SetParam(-1, 0), as the rename's refusals are, closes on OK like any other.
    /// </summary>
    public class MsgBoxJobTests
    {
        [Fact]
        public void TheRenamesRefusalOfNoNameClosesOnOkAndTheNextComesAlone()
        {
            using (GameSession s = new GameSession())
            {
                const string Box = "UI Root/GUI_CommonMessageTMNew";
                // A fresh role is opened on the character screen, whose rename button opens the
                // window used in both rounds.
                GrowthStatesJobTests.NewRole(s, "Nameless");
                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JueSe");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));
                s.Click("UI Root/GUI_NEWROLEUI/ChangeNameBtn");
                for (int i = 0; i < 2; i++)
                {
                    // one try in three seconds
                    long since = Global.GetCorrectLocalTime();
                    s.RunUntil(() => Global.GetCorrectLocalTime() - since > 3000, 2000);
                    s.Find("UI Root/GUI_CHANGENAME/Input").GetComponent<UIInput>().value = string.Empty;
                    s.Click("UI Root/GUI_CHANGENAME/SubmitBtn");
                    // the price's confirm alone, then the refusal
                    Assert.Null(HostSettings.Find(Box + "[2]"));
                    s.Click(Box + "/OK");
                    // After that OK, the box at the same path holds the refusal text.
                    Assert.Equal(TMLocalization.Get("STR_BAOQIANQINGSHURUYAO436"), s.Text(Box + "/Content"));
                    Assert.Null(HostSettings.Find(Box + "[2]"));
                    s.Click(Box + "/OK");
                    // After the second OK nothing of the box is left, so the next round starts
                    // with no box open.
                    Assert.Null(GameObject.Find(Box));
                }
            }
        }
    }
}
