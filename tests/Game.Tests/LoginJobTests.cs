/*
 * Runs the client's login path against the session's servers: zone choice, terms and notices,
 * language switching, platform sign-in verified by the account server, the account-and-password
 * mode chosen in version.xml, the resource update at start, and renaming a role. Several tests
 * stop and restart the client inside one session, so server state, files in the data folder and
 * static client state carry over from one start to the next. LaunchSettings edits the
 * streaming-assets version.xml between a stop and a start, so the change takes effect on the next
 * start. Tests that change static state, such as the language or Global.g_bReconnRoleManager, put
 * it back so later tests begin from the defaults.
 */
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The login path's jobs: the zone list, the notices, the language, the account verify, the login mode and
    /// the resource update at start; and the rename on the character screen.
    /// </summary>
    public class LoginJobTests
    {
        private const string Login = "UI Root/GUI_LOGIN/";

        /// <summary>The launch settings of the next start: the session's version.xml with the attributes changed.</summary>
        private static void LaunchSettings(GameSession s, string element, string name, string value)
        {
            // A null element means the attribute is set on the root. Otherwise it is set on the
            // root's first child of that name. SetAttributeValue adds or replaces the attribute,
            // and the file is saved in place.
            string path = Path.Combine(Application.streamingAssetsPath, "version.xml");
            XDocument settings = XDocument.Load(path);
            (element == null ? settings.Root : settings.Root.Element(element)).SetAttributeValue(name, value);
            settings.Save(path);
        }

        [Fact]
        public void PlayerPicksAnotherZoneAndLogsInThereWithoutHisRolesOfTheFirst()
        {
            using (GameSession s = new GameSession())
            {
                // A second zone, numbered 2, is added before any login so the zone list offers two
                // entries.
                s.Servers.World.AddZone(2, "Second");
                Assert.True(s.Login("zoe"));
                Assert.True(s.CreateRole("Zoe", 0));
                // Restarting the client keeps the server's record that the account played zone 1.
                s.StopClient();
                s.StartClient();

                HostSettings.SignInAs("zoe");
                s.Click(Login + "QQBtn");
                LoginLogic login = s.Screen<LoginLogic>(E_UIWindows_Type.E_UIWindows_LoginUI);
                // the zone he played last is offered
                Assert.True(s.RunUntil(() => null != login.CurServerInfo));
                Assert.Equal(1, login.CurServerInfo.nServerID);
                s.Click(Login + "SpriteChangeServer");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_SelectServer)));
                s.Click("UI Root/GUI_SELECTSERVER/ServerGrid/ServerItem2");
                // the list closes and stays closed
                s.RunUntil(() => false, 30);
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_SelectServer));
                Assert.Equal("Second", s.Text(Login + "TextServerName"));

                s.Click(Login + "TongYi");
                s.Click(Login + "Login_Button");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_CreateRoleUI)));
                Assert.True(s.CreateRole("Zoe2", 1));
                // Each role keeps the zone it was made in: 2 for the new role and 1 for the first.
                Assert.Equal(2, s.Servers.World.FindRoleByName("Zoe2").Data.ZoneID);
                Assert.Equal(1, s.Servers.World.FindRoleByName("Zoe").Data.ZoneID);
            }
        }

        [Fact]
        public void SignedInPlayerAgreesToTheTermsAndReadsTheNoticesTabByTab()
        {
            using (GameSession s = new GameSession())
            {
                HostSettings.SignInAs("nora");
                s.Click(Login + "QQBtn");
                // once signed in, the terms ask to be agreed to; only then do the notices show
                const string Terms = Login + "FuWuTiaoKuanRuKou/QuestPanel/";
                // The terms panel is created only after sign-in, and its Content equals the
                // localized terms string.
                Assert.True(s.RunUntil(() => null != GameObject.Find(Terms + "Content")));
                Assert.Equal(TMLocalization.Get("STR_DENGLUYONGHUFUWU3343"), s.Text(Terms + "Content"));
                s.Click(Login + "GongGao_Button");
                // While the terms are not agreed to, the notice button opens nothing.
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_GongGao));
                s.Click(Terms + "AgreeBtn");
                Assert.Null(GameObject.Find(Terms + "Content"));

                s.Click(Login + "GongGao_Button");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_GongGao));
                const string Notice = "UI Root/GUI_GONGGAO/";
                Assert.Equal(TMLocalization.Get("STR_Common_GongGao"), s.Text(Notice + "Title"));
                // The first tab is selected on opening, and its lines fill LbItem1 and LbItem2 of
                // the content table.
                Assert.Equal("更新公告", s.Text(Notice + "TabGrid/TabItem1/TabName"));
                Assert.Equal("活动公告", s.Text(Notice + "TabGrid/TabItem2/TabName"));
                Assert.Equal("[b]本次更新[/b]", s.Text(Notice + "ContentTable/LbItem1/Lb"));
                Assert.Equal("  新增角色改名和多语言", s.Text(Notice + "ContentTable/LbItem2/Lb"));

                s.Click(Notice + "TabGrid/TabItem2");
                // Switching tabs rebuilds the content table. LbItem1 is gone, and the second tab's
                // heading is found at LbItem3.
                Assert.Null(GameObject.Find(Notice + "ContentTable/LbItem1"));
                Assert.Equal("[b]开服活动[/b]", s.Text(Notice + "ContentTable/LbItem3/Lb"));
                s.Click(Notice + "CloseBtn");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_GongGao));
            }
        }

        [Fact]
        public void LanguagePickedOnTheLoginScreenSwitchesItsTexts()
        {
            using (GameSession s = new GameSession())
            {
                const string Languages = "UI Root/GUI_SELECTLANGUAGE/EachItemList/";
                // The finally block sets the language back to zh and reloads its localization
                // file. TMLocalization is static, so without this later tests would keep the
                // English texts.
                try
                {
                    s.Click(Login + "LanguageBtn");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_SelectLangugae));
                    Assert.Equal("English", s.Text(Languages + "go_English&en/txtLanguageName"));
                    // Picking a language closes the picker and relabels the login screen at once.
                    s.Click(Languages + "go_English&en");
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_SelectLangugae));
                    Assert.Equal("Start Game", s.Text(Login + "Login_Lable"));
                    Assert.Equal("None", s.Text(Login + "TextServerName"));

                    s.Click(Login + "LanguageBtn");
                    s.Click(Languages + "go_中文&zh");
                    Assert.Equal("开始游戏", s.Text(Login + "Login_Lable"));
                }
                finally
                {
                    TMLocalization.CurLanguage = "zh";
                    TMLocalization.LoadCSV(File.ReadAllBytes(XmlManager.GetFullPath("Language/zh/Localization.txt")), "zh", false);
                }
            }
        }

        [Fact]
        public void PlayerSignedInOnThePlatformIsVerifiedByTheAccountServerAndLogsIn()
        {
            using (GameSession s = new GameSession())
            {
                // signed in on the platform after the login screen came up: its id is not handed on yet
                HostSettings.SignInAs("verity");
                // WGLogin is called directly, so the platform sign-in happens after the login
                // screen is already up.
                Msdk.WGPlatform.Instance.WGLogin(Msdk.ePlatform.ePlatform_QQ);
                s.Click(Login + "TongYi");
                s.Click(Login + "Login_Button");
                LoginLogic login = s.Screen<LoginLogic>(E_UIWindows_Type.E_UIWindows_LoginUI);
                // Once the account server has verified the sign-in and the zone list has arrived,
                // Global.RootParams holds the signed-in id as uid.
                Assert.True(s.RunUntil(() => null != login.CurServerInfo));
                Assert.Equal("verity", Global.RootParams["uid"]);

                // The second click enters the game. A new account lands on role creation, with the
                // verified id as the session's UserID.
                s.Click(Login + "Login_Button");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_CreateRoleUI)));
                Assert.Equal("verity", GameInstance.Game.CurrentSession.UserID);
            }
        }

        [Fact]
        public void LoginModeZeroShowsTheGamesOwnAccountLogin()
        {
            using (GameSession s = new GameSession())
            {
                // the platform sign-in by default
                Assert.True(s.Find(Login + "TecentLogin").activeSelf);
                Assert.Null(GameObject.Find(Login + "PlatformUserLogin"));

                s.StopClient();
                // The Info element's login attribute 0 selects TM_Login on the next start.
                LaunchSettings(s, "Info", "login", "0");
                s.StartClient();
                Assert.Equal(LoginLogic.LoginType.TM_Login, s.Screen<LoginLogic>(E_UIWindows_Type.E_UIWindows_LoginUI).m_GameLoginType);
                Assert.True(s.Find(Login + "PlatformUserLogin").activeSelf);
                Assert.Null(GameObject.Find(Login + "TecentLogin"));

                // the account and password typed on the panel: none refused, then the role list of the new account
                LoginLogic login = s.Screen<LoginLogic>(E_UIWindows_Type.E_UIWindows_LoginUI);
                Assert.True(s.RunUntil(() => null != login.CurServerInfo));
                s.Click(Login + "TongYi");
                s.Click(Login + "Login_Button");
                // With both inputs empty, the login click only shows the localized
                // STR_QINGSHURUZHENGQUEYONG7141 hint.
                Assert.Contains(TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"), s.Hints());
                s.Type(Login + "PlatformUserLogin/UserLogin/UserNameInput", "owner");
                s.Type(Login + "PlatformUserLogin/UserLogin/PassWordInput", "secret");
                s.Click(Login + "Login_Button");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_CreateRoleUI)));
                Assert.True(s.CreateRole("Owner", 0));
                // The created role is stored under the typed account name.
                Assert.Equal("owner", s.Servers.World.FindRoleByName("Owner").UserID);

                // the next start: a wrong password is refused by the server
                s.StopClient();
                // This start keeps mode 0, because the edited version.xml stays in place.
                s.StartClient();
                login = s.Screen<LoginLogic>(E_UIWindows_Type.E_UIWindows_LoginUI);
                Assert.True(s.RunUntil(() => null != login.CurServerInfo));
                s.Type(Login + "PlatformUserLogin/UserLogin/UserNameInput", "owner");
                s.Type(Login + "PlatformUserLogin/UserLogin/PassWordInput", "guess");
                // A click on TongYi toggles it. It is clicked only when its UIToggle is off, since
                // it may already be on after the earlier run.
                if (!s.Find(Login + "TongYi").GetComponent<UIToggle>().value)
                {
                    s.Click(Login + "TongYi");
                }
                s.Click(Login + "Login_Button");
                // The server refuses the wrong password, and the client shows a message box with
                // the localized STR_NINSHURUDEYONGHU3342 text.
                Assert.True(s.RunUntil(() => null != MsgBoxUILogic.Current && MsgBoxUILogic.Current.isOpen()));
                Assert.Equal(TMLocalization.Get("STR_NINSHURUDEYONGHU3342"), MsgBoxUILogic.Current.Message);
                // the right one after it, in the same run: the role list of the account
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                s.Type(Login + "PlatformUserLogin/UserLogin/PassWordInput", "secret");
                s.Click(Login + "Login_Button");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_SelectRoleUI)));
                Assert.Equal("owner", GameInstance.Game.CurrentSession.UserID);
                // the account login's way through the role manager is the client's own, not the next test's
                Global.g_bReconnRoleManager = false;
            }
        }

        [Fact]
        public void StartBehindTheReleasesOrTheServersVersionUpdatesTheDataFolderAndTheNextStartUpdatesNothing()
        {
            using (GameSession s = new GameSession())
            {
                s.StopClient();
                // Deleting the data folder's version.xml leaves it with no version, so the next
                // start sets IsFenBao.
                File.Delete(Path.Combine(Application.persistentDataPath, "version.xml"));
                s.StartClient();
                // the data folder holds no version: the update downloads in the background of the login screen
                Assert.True(LogicResDownload.IsFenBao);
                string version = Path.Combine(Application.persistentDataPath, "version.xml");
                // The update finishes in the background and writes VerCode 1 into the data
                // folder's version.xml.
                Assert.True(s.RunUntil(() => UpdateZipManager.Instance.GetCheckZipUpdateState() == CkeckZipUpdateState.UpdateFinish));
                Assert.Contains("VerCode=\"1\"", File.ReadAllText(version));

                s.StopClient();
                s.StartClient();
                // On the next start the resource version reads 1, no download is flagged and the
                // update state stays Nothing.
                Assert.Equal(1, Context.ResVersion);
                Assert.False(LogicResDownload.IsFenBao);
                Assert.Equal(CkeckZipUpdateState.Nothing, UpdateZipManager.Instance.GetCheckZipUpdateState());

                // the servers bring a newer version than the data folder's (and the release's): its update comes too
                s.StopClient();
                // ResVersion is raised to 2 while the client is stopped. The next start then sees
                // a newer version and downloads again.
                s.Servers.World.ResVersion = 2;
                s.StartClient();
                Assert.True(LogicResDownload.IsFenBao);
                Assert.True(s.RunUntil(() => UpdateZipManager.Instance.GetCheckZipUpdateState() == CkeckZipUpdateState.UpdateFinish));
                Assert.Contains("VerCode=\"2\"", File.ReadAllText(version));
                s.StopClient();
                s.StartClient();
                // After that update, version 2 is kept across a restart.
                Assert.Equal(2, Context.ResVersion);
                Assert.False(LogicResDownload.IsFenBao);
            }
        }

        [Fact]
        public void RoleRenamedOnTheCharacterScreenForItsPriceAndRefusedItsOwnNameOrNone()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("rena"));
                Assert.True(s.CreateRole("Rena", 0));
                GameServer.RoleState role = s.Servers.World.FindRoleByName("Rena");
                const string Rename = "UI Root/GUI_CHANGENAME/";
                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JueSe");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RoleUI)));
                s.Click("UI Root/GUI_NEWROLEUI/ChangeNameBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ChangeNameUI));
                // The price label reads 20. UserMoney is 480 after the paid rename, so 20 + 480 =
                // 500 before it.
                Assert.Equal("20", s.Text(Rename + "Num"));
                // The input's value is set directly, without typing.
                s.Find(Rename + "Input").GetComponent<UIInput>().value = "Neo";
                s.Click(Rename + "SubmitBtn");
                // The confirmation box must be accepted before the rename request goes out.
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                // The client's role name changes only after the server's reply, so the test waits
                // for it.
                Assert.True(s.RunUntil(() => Global.Data.roleData.RoleName == "Neo"));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_ChangeNameUI));
                Assert.Equal(480, role.Data.UserMoney);
                // the name over the role on the map too
                Assert.NotNull(GameObject.Find("SceneObjects/Role" + role.RoleID + "/Name:Neo"));

                // one try in three seconds: a name in use (his own) is refused by the server, none by the screen
                s.Click("UI Root/GUI_NEWROLEUI/ChangeNameBtn");
                // Two tries: Neo, the name the role already holds, and the empty name.
                foreach (string name in new string[] { "Neo", string.Empty })
                {
                    long since = Global.GetCorrectLocalTime();
                    // Before each submit, more than 3000 ms of corrected local time must pass
                    // since the previous try. The 2000 passed to RunUntil is only its run limit.
                    s.RunUntil(() => Global.GetCorrectLocalTime() - since > 3000, 2000);
                    s.Find(Rename + "Input").GetComponent<UIInput>().value = name;
                    s.Click(Rename + "SubmitBtn");
                    s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                    // For Neo the server refuses with -2 in the failure hint. For the empty name
                    // nothing is awaited, because the screen refuses it itself.
                    Assert.True(name.Length == 0 || s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_CAOZUOSHIBAI4589") + "(-2)")));
                }
                // The last message box holds the empty-name prompt that the screen shows.
                Assert.Equal(TMLocalization.Get("STR_BAOQIANQINGSHURUYAO436"), MsgBoxUILogic.Current.Message);
                // Neither refused try costs money or changes the role's name on the server.
                Assert.Equal(480, role.Data.UserMoney);
                Assert.Equal("Neo", role.Data.RoleName);
            }
        }
    }
}
