using System.Collections.Generic;
using System.IO;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The screens behind the main screen's entrance buttons 战盟 (without and with a guild), 队伍, 好友, 任务,
    /// 排行榜 and 设置, clicked as a player does against the servers' stand-in.
    /// </summary>
    public class EntranceScreensDTests
    {
        private const string Entrance = "UI Root/GUI_UIENTRANCENEW/";
        private const string GuildCreateUI = "UI Root/GUI_FightTeamCreate/";
        private const string GuildRolesUI = "UI Root/FightTeamRolesUI/ScrollView/RolesGrid";
        private const string GuildHallUI = "UI Root/GUI_FightTeamHouseNew/";

        /// <summary>The value beside a caption: the label of the second child.</summary>
        private static string Value(GameSession s, string path)
        {
            return s.Find(path).transform.GetChild(1).GetComponent<UILabel>().text;
        }

        internal static int Rows(GameSession s, string path)
        {
            int n = 0;
            foreach (Transform t in s.Find(path).transform)
            {
                n += t.gameObject.activeSelf ? 1 : 0;
            }
            return n;
        }

        /// <summary>
        /// Clicks the entrance's button; the screen it opens is open after a few frames.
        /// </summary>
        private static T Open<T>(GameSession s, string button, E_UIWindows_Type type) where T : TMUIBase
        {
            s.OpenEntrance();
            s.Click(Entrance + button);
            s.RunUntil(() => false, 30);
            Assert.True(s.IsOpen(type), button);
            return s.Screen<T>(type);
        }

        [Fact]
        public void EntranceButtonsOpenTheirScreensWithTheRoleOwnData()
        {
            using (GameSession s = new GameSession())
            {
                // a role that can found a guild: the level and the bind diamonds it costs
                Assert.True(s.Login("entrant-d"));
                Assert.True(s.CreateRole("Dora", 0));
                RoleState role = s.Servers.World.FindRoleByName("Dora");
                s.StopClient();
                role.Data.Level = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedLevel", 0);
                role.Data.Gold = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedTongQian", 0);
                s.StartClient();
                Assert.True(s.Login("entrant-d"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame && null != Global.Data.CurrentPropData));

                // 战盟 without a guild: the create/list screen; the guild founded there lists its founder
                Open<FightTeamCreateLogic>(s, "CenterBtn_ZhanMeng", E_UIWindows_Type.E_UIWindows_FightTeamCreate);
                s.Click(GuildCreateUI + "Btn_OpenCreatePanel");
                s.Find(GuildCreateUI + "Input").GetComponent<UIInput>().value = "Knights";
                s.Click(GuildCreateUI + "Btn_Create");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamManager) && Rows(s, GuildRolesUI) == 1));
                Assert.Equal("Knights", Global.Data.roleData.BHName);

                // 战盟 with the guild: the guild hall with its name, leader and members
                Open<FightTeamHouseEventLogic>(s, "CenterBtn_ZhanMeng", E_UIWindows_Type.E_UIWindows_FightTeamHouse);
                Assert.True(s.RunUntil(() => s.Text(GuildHallUI + "name") == "Knights"));
                Assert.Contains("Dora", Value(s, GuildHallUI + "Right/MengZhu"));
                Assert.Equal("1/50", Value(s, GuildHallUI + "Right/MemberCount"));
                Assert.Equal("Knights", role.Data.BHName);

                // 队伍: the team finder, the role in no team
                Open<TeamTargetListUILogic>(s, "CenterBtn_DuiWu", E_UIWindows_Type.E_UIWindows_TeamNewTargetList);
                Assert.False(TeamUIManager.HasTeam);
                Assert.True(s.Find("UI Root/GUI_TEAMCREATE/BtnAutoMatch").activeSelf);

                // 好友: the platform friends' board (the platform stand-in lists no one); 任务: the alchemy screen
                Open<QinPengUILogic>(s, "CenterBtn_HaoYou", E_UIWindows_Type.E_UIWindow_QinPeng);
                Open<AlchemyUILogic>(s, "CenterBtn_RenWu", E_UIWindows_Type.E_UIWindows_Alchemy);

                // 排行榜: the ranking, on fighting power
                Open<RankFightUILogic>(s, "CenterBtn_PangHangBang", E_UIWindows_Type.E_UIWindows_Rank_Fight);

                // 设置: the role's name and ID
                Open<SystemSettingUILogic>(s, "CenterBtn_SheZhi", E_UIWindows_Type.E_UIWindows_SystemSettingUI);
                Assert.Equal("Dora", s.Text("UI Root/GUI_SYSTEMSETTING/lblName"));
                Assert.Equal("UID " + role.RoleID, s.Text("UI Root/GUI_SYSTEMSETTING/lblUID"));
            }
        }
    }
}
