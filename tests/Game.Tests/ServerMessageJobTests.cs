using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using GameServer;
using RoleState = GameServer.RoleState;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// What only the server sends, against the servers' stand-in: on coming online the security SDK's data
    /// and the sensitive-operation check (the SMS code window), the bounty-task counts on entering the map,
    /// the dungeon's battle ID that starts the fight log; and the new role's first guide.
    /// </summary>
    public class ServerMessageJobTests
    {
        private const string Sms = "UI Root/GUI_SensitiveOperation/";
        private const string Help = "MainGame/SpecialStage/SystemHelpPart/HintLabel";
        private const string Task = "MainGame/NewStage/GUI_MAINLEFTBOX/A|MainTaskInfo";

        /// <summary>A new warrior named name, in the game with the main screen open.</summary>
        private static RoleState NewRole(GameSession s, string name)
        {
            Assert.True(s.Login(name));
            Assert.True(s.CreateRole(name, 0));
            return s.Servers.World.FindRoleByName(name);
        }

        [Fact]
        public void AnAccountTheServerChecksEntersTheSmsCodeItWasSentAndIsNotCheckedAgain()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = NewRole(s, "Careful");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI));
                Account account = s.Servers.World.FindAccount(role.UserID);
                account.NeedSensitiveCheck = true;
                account.Phone = "13800000000";
                s.StopClient();
                s.StartClient();
                Assert.True(s.Login("Careful"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");

                // a bound phone: the window opens and asks for a code at once
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI) && account.SmsCode != string.Empty));
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_FASONGCHENGGONG3963"))));

                s.Type(Sms + "InputIDCode2", "0");
                s.Click(Sms + "BtnYes");
                s.RunUntil(() => false, 20);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI));
                Assert.True(account.NeedSensitiveCheck);

                s.Type(Sms + "InputIDCode2", account.SmsCode);
                s.Click(Sms + "BtnYes");
                Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindow_SensitiveOperationUI)));
                Assert.Contains(TMLocalization.Get("STR_YANZHENGCHENGGONG6684"), s.Hints());
                Assert.False(account.NeedSensitiveCheck);
            }
        }

        [Fact]
        public void EnteringTheGameBringsTheBountyCountsAndEnteringADungeonStartsTheFightLog()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = NewRole(s, "Hunter");
                Assert.True(s.RunUntil(() => null != TaskManager.XuanShangTaskData && TaskManager.XuanShangTaskData.FreeCount == role.XuanShangFreeCount));

                // the experience dungeon: the task box's daily-dungeon task, its experience tab
                s.ClickBranchTask(1);
                s.Click("UI Root/GUI_RICHANGFUBENBASE/Tab1");
                Assert.True(s.RunUntil(() => s.Find("UI Root/GUI_ACTIVITYJINGYANINFO/InfoGrid").transform.childCount > 0));
                s.Click("UI Root/GUI_ACTIVITYJINGYANINFO/BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.CopyFightID == role.RoleID + "-1"));
                Assert.True(GameSecRoundEndFlowLogHpMp.SafeLogIsActive);
            }
        }

        [Fact]
        public void ANewRoleIsGuidedToItsFirstTask()
        {
            using (GameSession s = new GameSession())
            {
                // a new start of the app: no guide showing
                SystemHelpMgr.Reset();
                NewRole(s, "Novice");
                Assert.True(s.RunUntil(() => SystemHelpMgr.ActiveHelpID == 1));
                Assert.Equal(1, UserHelpManager.Instance.CurFunctionID);
                Assert.True(s.RunUntil(() => s.Text(Help) == "点击任务, 开始你的冒险"));

                // the task clicked as the guide says: the guide is done, its text gone
                Assert.True(s.RunUntil(() => s.Text(Task).Length > 0));
                s.Click(Task);
                Assert.Equal(0, SystemHelpMgr.ActiveHelpID);
                Assert.True(s.RunUntil(() => null == GameObject.Find(Help)));
            }
        }
    }
}
