/*
 * Each test builds its own GameSession in a using block, so the client and servers it starts are
 * disposed when the test ends, even if an assert fails. A role comes from Login and CreateRole, or
 * from helpers in other test classes. The test then clicks UI paths and waits with RunUntil until
 * the client's Global.Data and the server's RoleState agree. OpenSettings and Reenter are shared
 * steps. Reenter restarts the client, so values written straight onto a server RoleState reach the
 * client at the next entry. The loudspeaker test changes the static LaBaPanelControl.ShowTime and
 * restores it in finally, so tests that run later in the same process see the original value.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The main screen and the settings screen: switching role and logging out, the map's lines,
    /// the attack modes, the skill schemes, the secret store, the loudspeaker, power-rise, the community page,
    /// mail, VIP and renaming, clicked through the client against the servers' stand-in.
    /// </summary>
    public class MainScreenSettingsJobTests
    {
        private const string Main = "UI Root/GUI_MainUI/";
        private const string SettingUI = "UI Root/GUI_SYSTEMSETTING/";

        /// <summary>
        /// The settings screen is reached only through the entrance's SheZhi button, and the assert
        /// fails the calling test at once if that click did not open it.
        /// </summary>
        private static void OpenSettings(GameSession s)
        {
            s.OpenEntrance();
            s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_SheZhi");
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_SystemSettingUI));
        }

        [Fact]
        public void SwitchRoleReturnsToTheRoleListAndLogoutToTheLoginScreen()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("switcher"));
                Assert.True(s.CreateRole("Switcher", 0));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_LoginUI));

                OpenSettings(s);
                s.Click(SettingUI + "BtnJueSe");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_SelectRoleUI)));
                // A main screen logic that was never created counts as closed here, so the null
                // check comes first and the test does not throw on m_MainUILogic.
                Assert.False(null != GameUIFrameLogic.GetInstance().m_MainUILogic && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen());

                // back into the game with the role listed, then out to the login screen
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                // The wait also needs Global.Data.PlayGame, because the main screen can be open
                // before the role has fully entered the game.
                Assert.True(s.RunUntil(() => null != GameUIFrameLogic.GetInstance().m_MainUILogic && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen() && Global.Data.PlayGame));
                OpenSettings(s);
                s.Click(SettingUI + "BtnLieBiao");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_LoginUI)));
            }
        }
        /// <summary>The client quit and started again, the account's role entered from the role list.</summary>
        private static void Reenter(GameSession s, string account)
        {
            // Stopping and starting the client drops all client-side state, and the login then
            // lands on the role list of an existing account. That is why EnterBtn is clicked
            // rather than CreateRole, and why tests call this after editing a RoleState on the
            // server.
            s.StopClient();
            s.StartClient();
            Assert.True(s.Login(account));
            s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
            Assert.True(s.RunUntil(() => null != GameUIFrameLogic.GetInstance().m_MainUILogic && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen() && Global.Data.PlayGame));
        }

        [Fact]
        public void TheMapsLinesShowAndOneChosenMovesTheRoleThereAFullOneRefused()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("liner"));
                Assert.True(s.CreateRole("Liner", 0));
                RoleState role = s.Servers.World.FindRoleByName("Liner");
                // The line button is awaited rather than checked once, since it can appear only
                // after the role is in the map.
                Assert.True(s.RunUntil(() => MainScreenJobTests.Shown("RTopChangeLineBtn")));
                Assert.Equal("线路1", s.Text(Main + "RTopChangeLineBtn/RTopChangeLineBtnLabel"));

                // the role stands in the city's safe region (lines change only there)
                Assert.True(s.RunUntil(() => Global.IsInSafeRegion));

                // two others come onto line 1 (two fill a line)
                using (SocialJobTests.Peer a = SocialJobTests.Peer.Enter(s, "linera", "LinerA"))
                using (SocialJobTests.Peer b = SocialJobTests.Peer.Enter(s, "linerb", "LinerB"))
                {
                    // Waiting for peer A's scene object confirms the peers share the role's line
                    // before the line list is opened and read.
                    Assert.True(s.RunUntil(() => null != GameObject.Find("SceneObjects/Role" + a.RoleID)));
                    s.Click(Main + "RTopChangeLineBtn");
                    Assert.Equal("线路2", s.Text(Main + "ChangeLineGrid/2/LineName"));
                    // ChangeLineItem is the row template and stays hidden; the rows shown are
                    // copies named by line number, as in ChangeLineGrid/2.
                    Assert.Null(GameObject.Find(Main + "ChangeLineItem"));
                    s.Click(Main + "ChangeLineGrid/2");
                    Assert.True(s.RunUntil(() => role.InMap && 2 == role.Data.MapInstID && MainScreenJobTests.Shown("RTopChangeLineBtn")));
                    Assert.Equal(2, Global.Data.roleData.MapInstID);
                    Assert.Equal("线路2", s.Text(Main + "RTopChangeLineBtn/RTopChangeLineBtnLabel"));
                    // the roles on line 1 are not seen on line 2
                    Assert.Null(GameObject.Find("SceneObjects/Role" + a.RoleID));
                    Assert.Null(GameObject.Find("SceneObjects/Role" + b.RoleID));

                    // line 1 is full: refused before asking
                    Assert.True(s.RunUntil(() => Global.IsInSafeRegion));
                    s.Click(Main + "RTopChangeLineBtn");
                    // The full state is read from the list row before clicking it, so the refusal
                    // that follows is tied to that state.
                    Assert.Equal("爆满", s.Text(Main + "ChangeLineGrid/1/LineStateLabel"));
                    s.Click(Main + "ChangeLineGrid/1");
                    Assert.Contains("您当前选择的线路已满，请选择其他线路", s.Hints());
                    Assert.False(s.RunUntil(() => 2 != role.Data.MapInstID, 30));
                }
            }
        }

        [Fact]
        public void AnAttackModeClickedChangesTheRolesPKMode()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("pker"));
                Assert.True(s.CreateRole("Pker", 0));
                RoleState role = s.Servers.World.FindRoleByName("Pker");

                s.Click(Main + "LeftAttackModelQuanTi");
                // The mode is checked in three places: the client's role data, the server's role
                // and the scene's leader, which holds its own copy of the mode.
                Assert.True(s.RunUntil(() => GPKModes.All == Global.Data.roleData.PKMode));
                Assert.Equal(GPKModes.All, role.Data.PKMode);
                Assert.Equal(GPKModes.All, PlayZone.GetInstance().scene.Leader.PKMode);
                s.Click(Main + "LeftAttackModelHePing");
                Assert.True(s.RunUntil(() => GPKModes.Peace == Global.Data.roleData.PKMode));
            }
        }

        [Fact]
        public void TheSchemeButtonsPressedBeforeTheSwitchHaveTheirSchemes()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("schemer1"));
                Assert.True(s.CreateRole("SchemerA", 0));
                s.Click(Main + "RightBot_BtnScheme1");
                s.Click(Main + "RightBot_BtnScheme2");
                // Hints must equal exactly one entry, which proves that clicking scheme 1, the
                // role's own scheme, raises no hint at all.
                Assert.Equal(new List<string> { "战魂页2未解锁" }, s.Hints());
            }
        }

        [Fact]
        public void AMessageByLoudspeakerShowsOnTheMainScreenAndWorldChatIsRefusedBelowItsLevel()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("crier"));
                Assert.True(s.CreateRole("Crier", 0));

                // world chat below level 10
                s.Click(Main + "ChatBox");
                s.Click("UI Root/GUI_CHATUI/TabWorld");
                s.Type("UI Root/GUI_CHATUI/Input", "too early");
                // The new role is below level 10, so the world channel refuses the message on the
                // client with the level hint.
                Assert.Contains("到10级才能发送世界消息", s.Hints());

                // the loudspeaker: the message comes back to all and stands on the main screen
                s.Click("UI Root/GUI_CHATUI/TabChat_comprehensive");
                s.Click("UI Root/GUI_CHATUI/LaBa");
                // The loudspeaker text is set straight on the UIInput's value and sent with
                // SendBtn, not through Type on the Input field the other tabs use.
                s.Find("UI Root/GUI_CHATUI/TextInPut").GetComponent<UIInput>().value = "hear ye";
                s.Click("UI Root/GUI_CHATUI/SendBtn");
                NGUIHTML laba = s.Find(Main + "LabaTalkContent").GetComponent<NGUIHTML>();
                // laba.html can be null before any loudspeaker message arrives, so it is tested
                // before Contains.
                Assert.True(s.RunUntil(() => MainScreenJobTests.Shown("LaBaTalk") && null != laba.html && laba.html.Contains("hear ye")));
                Assert.Contains("Crier", laba.html);
            }
        }

        [Fact]
        public void ALoudspeakerMessageLeftWaitingPastItsShowTimeGivesWayToTheNext()
        {
            float showTime = LaBaPanelControl.ShowTime;
            // ShowTime is shortened to 1 second so the expiry can be reached in about two seconds
            // of real time.
            LaBaPanelControl.ShowTime = 1f;
            try
            {
                using (GameSession s = new GameSession())
                {
                    Assert.True(s.Login("listener"));
                    Assert.True(s.CreateRole("Listener", 0));
                    using (SocialJobTests.Peer bob = SocialJobTests.Peer.Enter(s, "crier2", "Crier2"))
                    {
                        NGUIHTML laba = s.Find(Main + "LabaTalkContent").GetComponent<NGUIHTML>();
                        // Each call sends an announcement on the world channel as Crier2, which is
                        // how these messages reach the loudspeaker panel in this test.
                        Action<string> cry = (text) => bob.Game.SpriteSendChat((int)ENUM_ChatChannel.World, "Crier2", string.Empty, text, ChatType.TextOrSymbol, ChatMsgState.Announce);

                        // the first shows, the second waits behind it past its time, the third is shown in its place
                        cry("first");
                        Assert.True(s.RunUntil(() => null != laba.html && laba.html.Contains("first")));
                        cry("second");
                        // A queue count of 1 means the second message is waiting behind the first,
                        // which is still shown.
                        Assert.True(s.RunUntil(() => 1 == ChatManager.GetInstance().LaBaQueue.Count));
                        // the clock in whole seconds: two of them past
                        Thread.Sleep(2100);
                        // The condition never holds, so this runs the session up to its limit of
                        // 40, giving the panel time to act on the expired wait.
                        s.RunUntil(() => false, 40);
                        cry("third");
                        Assert.True(s.RunUntil(() => laba.html.Contains("third")));
                        // The second message never reaches the panel, because it is dropped once
                        // its wait has run past the show time.
                        Assert.DoesNotContain("second", laba.html);
                    }
                }
            }
            finally
            {
                LaBaPanelControl.ShowTime = showTime;
            }
        }

        [Fact]
        public void WaitingMailHintsAgainOnTheNextEntryAndIsDeletedOnceItsAwardIsTaken()
        {
            using (GameSession s = new GameSession())
            {
                const string MailUI = "UI Root/GUI_GAMEMAIL/";
                Assert.True(s.Login("mailman"));
                Assert.True(s.CreateRole("Mailman", 0));
                RoleState role = s.Servers.World.FindRoleByName("Mailman");
                // A new role holds exactly one mail, the welcome mail; its MailID names that
                // mail's row in the grid.
                int mailID = Assert.Single(role.Mails).MailID;

                // the welcome mail is left unread: the next entry hints it again
                Reenter(s, "mailman");
                RankMailJobTests.ReadMail(s, mailID);

                // not deleted while its award waits
                s.Click(MailUI + "MailInfo/DeleteBtn");
                // The hint is the localized failure text followed by the code the server returned
                // in brackets, and the mail stays on the server.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_CAOZUOSHIBAI4589") + "(-4)")));
                Assert.Single(role.Mails);

                s.Click(MailUI + "MailInfo/FetchBtn");
                // The delete is clicked only after the server marks the award fetched; clicked
                // earlier, it would be refused in the same way as above.
                Assert.True(s.RunUntil(() => role.Mails[0].Fetched));
                s.Click(MailUI + "MailInfo/DeleteBtn");
                Assert.True(s.RunUntil(() => null == GameObject.Find(MailUI + "MailGrid/" + mailID)));
                Assert.Empty(role.Mails);
                // transform.Find is used because GameObject.Find does not return inactive objects,
                // and deleting the open mail hides its detail panel.
                Assert.False(s.Find(MailUI).transform.Find("MailInfo").gameObject.activeSelf);
            }
        }
        [Fact]
        public void TheVipScreenFromRechargeShowsTheLevelAndWhatTheNextNeedsNoneAtTheTop()
        {
            using (GameSession s = new GameSession())
            {
                const string VipUI = "UI Root/GUI_VIP/";
                Assert.True(s.Login("vipper"));
                Assert.True(s.CreateRole("Vipper", 0));
                s.Click(GameSession.FunctionButtons + "RightBot_BtnShangCheng");
                s.Click("UI Root/GUI_GameStore/ChongZhiBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ChongZhi)));
                s.Click("UI Root/GUI_CHONGZHI/VipBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_VipUI));
                Assert.Equal("0", s.Text(VipUI + "VipLevel"));
                Assert.Equal("1", s.Text(VipUI + "NextPart/NextVipLevel"));
                // A new role is at VIP 0; the next level is 1, and the label shows the amount that
                // level needs.
                Assert.Equal("60", s.Text(VipUI + "NextPart/NeedExp"));

                // at the top level there is no next
                s.Servers.World.FindRoleByName("Vipper").Data.VIPLevel = 3;
                Reenter(s, "vipper");
                s.Click(GameSession.FunctionButtons + "RightBot_BtnShangCheng");
                s.Click("UI Root/GUI_GameStore/ChongZhiBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ChongZhi)));
                s.Click("UI Root/GUI_CHONGZHI/VipBtn");
                Assert.Equal("3", s.Text(VipUI + "VipLevel"));
                // At the top level the NextPart panel is inactive, so GameObject.Find returns null
                // for it.
                Assert.Null(GameObject.Find(VipUI + "NextPart"));
            }
        }
        [Fact]
        public void TheCommunityButtonOpensTheStandInsPageForTheRole()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("social"));
                Assert.True(s.CreateRole("Social", 0));
                s.Click(Main + "BtnGroupSheQu/WXMiniWeb");
                // The last entry of Calls is the call made by this click; its first argument is
                // the URL to open.
                KeyValuePair<string, object[]> call = Msdk.WGPlatform.Instance.Calls[Msdk.WGPlatform.Instance.Calls.Count - 1];
                Assert.Equal("WGOpenUrl", call.Key);
                Uri url = new Uri((string)call.Value[0]);
                // GetLeftPart with UriPartial.Path drops the query string, so the role id is
                // checked on url.Query separately.
                Assert.Equal("http://127.0.0.1:8080/weishequ.html", url.GetLeftPart(UriPartial.Path));
                Assert.Contains("roleid=" + Global.Data.RoleID, url.Query);

                // the page, on this run's web port
                Uri web = new Uri(Global.ServerListURL);
                using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
                {
                    string page = http.GetStringAsync(new Uri(web, "/weishequ.html" + url.Query)).Result;
                    Assert.Contains("角色 " + Global.Data.RoleID, page);
                }
            }
        }

        [Fact]
        public void PowerRiseShowsTheRolesFightingPower()
        {
            using (GameSession s = new GameSession())
            {
                const string Banner = "UI Root/GUI_ZHANLIUP/";
                Assert.True(s.Login("riser"));
                Assert.True(s.CreateRole("Riser", 0));
                // a new warrior's fighting power, from its attributes
                s.Click(Main + "RTopBtn_TiSheng");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng));
                Assert.Equal("+92", s.Text(Banner + "Lbl_ZhanDouLiUp"));

                s.Servers.World.FindRoleByName("Riser").Strength = 40;
                Reenter(s, "riser");
                s.Click(Main + "RTopBtn_TiSheng");
                // Strength 40 raises the fighting power from 92 to 142, a rise of 50, which the
                // next test expects to see on its own.
                Assert.Equal("+142", s.Text(Banner + "Lbl_ZhanDouLiUp"));
            }
        }

        [Fact]
        public void AfterThePowerRiseTheNextChangeShowsOnlyItself()
        {
            using (GameSession s = new GameSession())
            {
                const string Banner = "UI Root/GUI_ZHANLIUP/";
                // the power rise from 0 to the new warrior's 92; then 40 strength, sent with the next level: 142
                RoleState role = GrowthStatesJobTests.NewRole(s, "Booster");
                s.Click(Main + "RTopBtn_TiSheng");
                Assert.Equal("+92", s.Text(Banner + "Lbl_ZhanDouLiUp"));
                // The strength set on the server reaches the client with the next level change,
                // which SetLevel triggers.
                role.Strength = 40;
                GrowthStatesJobTests.SetLevel(s, "升级到等级", 2);
                Assert.True(s.RunUntil(() => 142 == Global.Data.roleData.CombatForce));
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng));
                // The banner shows the change since the last power shown: 142 - 92 = +50, not the
                // whole +142.
                Assert.Equal("+50", s.Text(Banner + "Lbl_ZhanDouLiUp"));
            }
        }

        [Fact]
        public void TheSecretStoreShowsOpensListsSellsUnpaidAndRefusesAClaimUnbought()
        {
            using (GameSession s = new GameSession())
            {
                const string Store = "UI Root/GUI_NEWSECRETSTORE/";
                Assert.True(s.Login("shopper"));
                Assert.True(s.CreateRole("Shopper", 0));
                RoleState role = s.Servers.World.FindRoleByName("Shopper");
                Assert.True(s.RunUntil(() => MainScreenJobTests.Shown("RTopBtnSecretStore")));
                s.Click(Main + "RTopBtnSecretStore");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_NewSecretStore));
                Assert.Equal("神秘商人礼包", s.Text(Store + "ItemName"));
                Assert.Equal("18", s.Text(Store + "Price"));
                Assert.Equal(GoodsManager.GetGoodsNameByID(1401), s.Text(Store + "Goods"));

                // bought: the order is made, the payment stand-in leaves it unpaid and the client drops it
                int orders = MidasMPplugin.orders.Count;
                s.Click(Store + "BuyBtn");
                Assert.True(s.RunUntil(() => MidasMPplugin.orders.Count == orders + 1));
                Assert.Equal("7", MidasMPplugin.orders[orders]);
                // The order is left unpaid, so the server's PayOrders list for the role empties
                // again once the client drops it.
                Assert.True(s.RunUntil(() => 0 == role.PayOrders.Count));

                // nothing bought: nothing to claim
                s.Click(Store + "GetBtn");
                // With nothing bought, GetBtn raises the hint from the server and leaves the store
                // screen open.
                Assert.True(s.RunUntil(() => s.Hints().Contains("没有购买不能领取")));
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_NewSecretStore));
            }
        }
    }
}
