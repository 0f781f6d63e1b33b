/*
 * Drives the client's screens through a GameSession and checks both sides of each job: the
 * client's Global data and labels, and the server's RoleState read through s.Servers.World. Texts
 * reads the labels of a list's visible rows, and Hints and OpenFuBen build on it. OpenFuBen and
 * OpenSettings open a screen the way a player would and assert that it opened. The dungeon tests
 * edit the server's FuBenInfo and FuBenData directly to set up the level and entry-count cases.
 * The settings test restarts the client to show that saved values come back from the server.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using GameServer;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The jobs activities (the experience dungeon the main screen's task box opens, entered through the
    /// server, ended by the stand-in's command with its settlement) and system settings (changed, saved, there
    /// again after the client restarts), clicked through the client's screens against the servers' stand-in.
    /// </summary>
    public class ActivitySettingJobTests
    {
        private const string FuBenUI = "UI Root/GUI_ACTIVITYJINGYANINFO";
        private const string SettingUI = "UI Root/GUI_SYSTEMSETTING";
        private const string JieSuanUI = "UI Root/GUI_COPYJIESUAN";
        /// <summary>
        /// FuBenID is both the TimesID that ServerFuBenData matches on the server and the id
        /// Global.GetFuBenData takes on the client. CopyMapCode is the map code both sides must
        /// reach on entry.
        /// </summary>
        private const int FuBenID = 5009;
        private const int CopyMapCode = 3;

        /// <summary>The texts of the active children's labels named label under the object at path.</summary>
        private static List<string> Texts(GameSession s, string path, string label)
        {
            List<string> texts = new List<string>();
            Transform list = s.Find(path).transform;
            // Rows are read in the grid's child order, so the returned list keeps the order on
            // screen, which the dungeon test compares element by element.
            for (int i = 0; i < list.childCount; i++)
            {
                Transform row = list.GetChild(i);
                // activeSelf is the row's own flag, so hidden rows left in the grid are skipped
                // and their stale texts never count.
                if (row.gameObject.activeSelf)
                {
                    texts.Add(row.Find(label).GetComponent<UILabel>().text);
                }
            }
            return texts;
        }

        /// <summary>The hints floating on the screen now.</summary>
        private static List<string> Hints(GameSession s)
        {
            // Hints is a snapshot taken at call time, so tests wrap it in RunUntil rather than
            // reading it once after a click.
            return Texts(s, "UI Root/GUI_MAINHINT/HintGrid", "HintText");
        }

        /// <summary>From the main screen, as the player: the entrance's settings button.</summary>
        private static void OpenSettings(GameSession s)
        {
            s.OpenEntrance();
            s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_SheZhi");
            // Asserted straight after the click with no RunUntil, so the settings window must open
            // within the click itself.
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_SystemSettingUI));
        }

        /// <summary>
        /// Opens the dungeon screen as the player does (the task box's daily-dungeon task, the experience tab) and
        /// waits for the server's entry counts.
        /// </summary>
        private static List<string> OpenFuBen(GameSession s, string entries)
        {
            s.ClickBranchTask(1);
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RiChangFuBenUI)));
            s.Click("UI Root/GUI_RICHANGFUBENBASE/Tab1");
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_JingYanFuBen));
            // The entry counts come from the server, so this polls until a row equals the expected
            // text, for example "进入次数:0/2". The rows are then read again so the caller gets them
            // as they stood once that row showed. The failure message names the missing text.
            Assert.True(s.RunUntil(() => Texts(s, FuBenUI + "/InfoGrid", "InfoLb").Contains(entries)), "no entry count " + entries);
            return Texts(s, FuBenUI + "/InfoGrid", "InfoLb");
        }

        /// <summary>
        /// Returns null when the role has no FuBenDatas or no list yet; otherwise it returns the
        /// first entry whose TimesID is FuBenID, or null if there is none. Callers read EnterNum
        /// straight off the result.
        /// </summary>
        private static FuBenData ServerFuBenData(GameServer.RoleState role)
        {
            if (null == role.Data.FuBenDatas || null == role.Data.FuBenDatas.FuBenDataList)
            {
                return null;
            }
            return role.Data.FuBenDatas.FuBenDataList.Find(d => d.TimesID == FuBenID);
        }

        [Fact]
        public void TheExperienceDungeonShowsTodaysEntriesAndEnteringTakesTheRoleToTheCopysMap()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("fb1"));
                Assert.True(s.CreateRole("Diver", 0));
                GameServer.RoleState role = s.Servers.World.FindRoleByName("Diver");

                List<string> rows = OpenFuBen(s, "进入次数:0/2");
                // Four rows in order: the level range, the time, the player count and the entry
                // count.
                Assert.Equal(new[] { "人物等级1级-100级", "活动时间:全天", "活动人数1", "进入次数:0/2" }, rows.ToArray());
                Assert.Equal("经验副本", s.Find(FuBenUI + "/TitleLb").GetComponent<UILabel>().text);

                s.Click(FuBenUI + "/BtnEnter");
                // Waits for both the client's map code and the server's InMap flag, so later
                // checks see the entry finished on both sides.
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == CopyMapCode && role.InMap));
                Assert.Equal(CopyMapCode, role.Data.MapCode);
                Assert.Equal(1, ServerFuBenData(role).EnterNum);
                // EnterNum is 1 on the server's record and on the client's copy alike, so the
                // count crossed over.
                Assert.Equal(1, Global.GetFuBenData(FuBenID).EnterNum);
                Assert.Equal("经验副本", s.Find("UI Root/GUI_MainUI/RTopTxtMapName").GetComponent<UILabel>().text);

                // no fight: the stand-in's console command ends the copy won; the settlement shows the win, and
                // leaving takes the role back to where it came from
                Assert.Equal("ended", s.Servers.World.Command("end Diver win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic)));
                Assert.True(s.Find(JieSuanUI + "/WinObj").activeSelf);
                // LoseObj is reached through Transform.Find, which in the engine also returns
                // inactive children, so its hidden state can be asserted.
                Assert.False(s.Find(JieSuanUI).transform.Find("LoseObj").gameObject.activeSelf);
                s.Click(JieSuanUI + "/CenterBtn");
                // Map 1 is where a new role starts; the other dungeon test checks the same map
                // code before any entry.
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                Assert.Equal("勇者大陆", s.Find("UI Root/GUI_MainUI/RTopTxtMapName").GetComponent<UILabel>().text);
            }
        }

        [Fact]
        public void EntryIsRefusedBelowTheDungeonsLevelAndOnceTodaysEntriesAreUsed()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("fb2"));
                Assert.True(s.CreateRole("Rookie", 1));
                GameServer.RoleState role = s.Servers.World.FindRoleByName("Rookie");
                FuBenInfo fuBen = s.Servers.World.Tables.FuBens[FuBenID];

                // the server's level rule: the client shows its answer
                fuBen.MinLevel = 30;
                OpenFuBen(s, "进入次数:0/2");
                s.Click(FuBenUI + "/BtnEnter");
                Assert.True(s.RunUntil(() => Hints(s).Contains(TMLocalization.Get("STR_NINDANGQIANDENGJIBU4338"))));
                // A refused entry changes nothing on the server: the role stays on map 1 and its
                // count stays 0.
                Assert.Equal(1, role.Data.MapCode);
                Assert.Equal(0, ServerFuBenData(role).EnterNum);

                // today's entries used: the screen counts them and the client sends nothing
                fuBen.MinLevel = 1;
                // Setting the server's count to 2 uses up both of today's entries. The screen is
                // closed first, so reopening it has to fetch the count again and show "2/2".
                ServerFuBenData(role).EnterNum = 2;
                s.Click(FuBenUI + "/BtnClose");
                OpenFuBen(s, "进入次数:2/2");
                s.Click(FuBenUI + "/BtnEnter");
                Assert.True(s.RunUntil(() => Hints(s).Contains(TMLocalization.Get("STR_JINRICISHUYIMAN5301"))));
                // Runs 20 more frames with a condition that never holds. Any request the click had
                // sent has time to land before the map and count are checked unchanged.
                s.RunUntil(() => false, 20);
                Assert.Equal(1, role.Data.MapCode);
                Assert.Equal(1, Global.Data.roleData.MapCode);
                Assert.Equal(2, ServerFuBenData(role).EnterNum);
            }
        }

        [Fact]
        public void ASettingChangedOnTheSettingsScreenIsSavedAndThereAgainAfterARestart()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("set1"));
                Assert.True(s.CreateRole("Setter", 0));
                int roleID = Global.Data.roleData.RoleID;

                OpenSettings(s);
                Assert.Equal("Setter", s.Find(SettingUI + "/lblName").GetComponent<UILabel>().text);
                UIToggle refuseTeam = s.Find(SettingUI + "/ChkDuiWu").GetComponent<UIToggle>();
                Assert.False(refuseTeam.value);
                s.Click(SettingUI + "/ChkDuiWu");
                Assert.True(refuseTeam.value);
                // the potion threshold slider dragged to 30%
                s.Find(SettingUI + "/Slider1").GetComponent<UISlider>().value = 30 / 99f;
                Assert.Equal("30%", s.Find(SettingUI + "/attr1").GetComponent<UILabel>().text);
                // potions picked up: ticked still on the next opening
                UIToggle pickPotions = s.Find(SettingUI + "/yaopin").GetComponent<UIToggle>();
                // picked is the opposite of the toggle's starting value, so the test holds
                // whatever default the role starts with.
                bool picked = !pickPotions.value;
                s.Click(SettingUI + "/yaopin");
                Assert.Equal(picked, pickPotions.value);
                s.Click(SettingUI + "/BtnClose");
                OpenSettings(s);
                Assert.Equal(picked, s.Find(SettingUI + "/yaopin").GetComponent<UIToggle>().value);
                s.Click(SettingUI + "/BtnClose");

                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_SystemSettingUI));
                Assert.True(Global.Data.SysSetting.RefuseTeamRequest);
                GameServer.RoleState role = s.Servers.World.GetRole(roleID);
                // The server keeps the settings by key, and key 229 must start with the threshold
                // "30:". It is polled because saving reaches the server only after the screen
                // closes.
                Assert.True(s.RunUntil(() => role.Settings.ContainsKey(229) && role.Settings[229].StartsWith("30:")));

                // Restarting drops the client's state, so anything seen after the role is picked
                // again must have come back from the server.
                s.StopClient();
                s.StartClient();
                Assert.True(s.Login("set1"));
                s.Click("UI Root/GUI_SELECTROLE/RoleGrid/RoleItem" + roleID);
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                // Settings are opened only once PlayZone exists and PlayGame is set, since the
                // entrance belongs to the main screen.
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));

                OpenSettings(s);
                Assert.True(s.Find(SettingUI + "/ChkDuiWu").GetComponent<UIToggle>().value);
                Assert.Equal("30%", s.Find(SettingUI + "/attr1").GetComponent<UILabel>().text);
                Assert.Equal(picked, s.Find(SettingUI + "/yaopin").GetComponent<UIToggle>().value);
                Assert.True(Global.Data.SysSetting.RefuseTeamRequest);
            }
        }

        [Fact]
        public void TheHideEffectsToggleTurnsTheParticlesOffAndBackOn()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("set2"));
                Assert.True(s.CreateRole("Hider", 0));

                OpenSettings(s);
                // Each click flips HideGameEffect and sets LGQualityManager.ParticleEnabled to its
                // opposite at once, without waiting any frames.
                s.Click(SettingUI + "/ChkPingBiTeXiao");
                Assert.True(Global.Data.SysSetting.HideGameEffect);
                Assert.False(LGQualityManager.ParticleEnabled);
                s.Click(SettingUI + "/ChkPingBiTeXiao");
                Assert.False(Global.Data.SysSetting.HideGameEffect);
                Assert.True(LGQualityManager.ParticleEnabled);
            }
        }
    }
}
