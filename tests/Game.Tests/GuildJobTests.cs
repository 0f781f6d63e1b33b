/*
 * Drives the guild screens through a GameSession in which the local player and a second member
 * share one guild. UI paths are built from the Hall, Tabs and Donate prefixes, and each tab button
 * is named by the numeric value of an E_UIWindows_Type. Each test opens the hall through
 * MarryRedBagJobTests.OpenGuildHall, moves between tabs and waits with RunUntil until the screen
 * shows the server's reply before it asserts anything. Server-side effects are checked on the
 * RoleState taken from s.Servers.World, or by having the peer send a query and waiting for the
 * reply by its command number. The HallEvents, SharingRow and Tap helpers read or act on rows that
 * the screens build at run time.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;
using World = GameServer.World;

namespace Game.Tests
{
    /// <summary>
    /// The guild's screens behind the guild hall (the entrance's 战盟 with a guild) and its tabs, for a member
    /// of the guild another player founded, against the servers' stand-in.
    /// </summary>
    public class GuildJobTests
    {
        /// <summary>
        /// Object path prefixes. Tabs is completed with the number of an E_UIWindows_Type, so a
        /// tab's button is BtnItem followed by that number.
        /// </summary>
        private const string Hall = "UI Root/GUI_FightTeamHouseNew/";
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";
        private const string Donate = "UI Root/GUI_FightTeamDonate/";

        /// <summary>The events listed in the hall (rows holding a text; the date lines hold none).</summary>
        private static List<string> HallEvents(GameSession s)
        {
            List<string> events = new List<string>();
            // Only direct children of each row named content are read. A row without one adds
            // nothing, and the result follows the table's child order.
            foreach (Transform row in s.Find(Hall + "Left/EventTable").transform)
            {
                foreach (Transform content in row)
                {
                    if (content.name == "content")
                    {
                        events.Add(content.GetComponent<UILabel>().text);
                    }
                }
            }
            return events;
        }

        [Fact]
        public void DonationFromTheHallsTabCountsForTheGuildAndItsFirstBoxButNotBeyondTheCoins()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => a.Data.Money1 = 6000))
            {
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                MarryRedBagJobTests.OpenGuildHall(s);
                // the founding and the joining
                Assert.True(s.RunUntil(() => HallEvents(s).Count == 2));
                Assert.Null(GameObject.Find(Hall + "Left/InfoItem"));
                Assert.Null(GameObject.Find(Hall + "Left/TimeLabel"));

                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_FightTeamDonate);
                // Waiting for 0/2 on the count label's first child makes sure the tab has its data
                // before the price and gift labels are read.
                Assert.True(s.RunUntil(() => s.Text(Donate + "Lbl_JuanXian_Count/0") == "0/2"));
                Assert.Equal("5000", s.Text(Donate + "Lbl_JuanXian_1"));
                Assert.Equal("1000", s.Text(Donate + "Lbl_Gift_Count_1"));

                // gold coins: the guild's funds and the first box's thousand are there
                s.Click(Donate + "Btn_JuanXian_1");
                Assert.True(s.RunUntil(() => s.Text(Donate + "Lbl_JuanXian_Count/0") == "1/2"));
                // 6000 - 5000 = 1000 left on the local role's server record.
                Assert.Equal(1000, alice.Data.Money1);
                bob.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);
                // The peer asks for the guild's detail and decodes the reply with command 298. A
                // TotalMoney of 1000 matches the gift count label read before the donation.
                Assert.Equal(1000, Peer.Proto<BangHuiDetailData>(bob.WaitFor(s, 298)).TotalMoney);

                // the coins left are short of another donation: nothing is sent
                s.Click(Donate + "Btn_JuanXian_1");
                // 1000 coins are below the 5000 price, so the client shows the not-enough hint.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"))));
                // A condition that never holds lets the session run up to its limit of 20. Any
                // request sent anyway would have time to change the money or the count checked
                // next.
                s.RunUntil(() => false, 20);
                Assert.Equal(1000, alice.Data.Money1);
                Assert.Equal("1/2", s.Text(Donate + "Lbl_JuanXian_Count/0"));

                // the first box: its potions, once
                s.Click(Donate + "Spr_Gift_1");
                // The box's collider turns off once the claim is done. Only after that is the
                // total of goods 1001 read, which should be 15.
                Assert.True(s.RunUntil(() => !s.Find(Donate + "Spr_Gift_1").GetComponent<BoxCollider>().enabled));
                Assert.Equal(15, GoodsManager.GetTotalGoodsCountByID(1001));

                // the hall lists the donation too
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_FightTeamHouse);
                // Back on the hall tab, the donation appears as the third event.
                Assert.True(s.RunUntil(() => HallEvents(s).Count == 3));
            }
        }

        [Fact]
        public void TheFirstBoxReachedByADonationShowsItsOwnClaimableImage()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => a.Data.Money1 = 6000))
            {
                MarryRedBagJobTests.OpenGuildHall(s);
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_FightTeamDonate);
                // The donation tab must have loaded before the donate button is clicked.
                Assert.True(s.RunUntil(() => s.Text(Donate + "Lbl_JuanXian_Count/0") == "0/2"));
                s.Click(Donate + "Btn_JuanXian_1");
                Assert.True(s.RunUntil(() => s.Text(Donate + "Lbl_JuanXian_Count/0") == "1/2"));
                // After one donation the first box shows JiangLI1_DailingQu, while the third box,
                // not reached yet, keeps JiangLI3_WeiJieSuo.
                Assert.Equal("JiangLI1_DailingQu", s.Find(Donate + "Spr_Gift_1").GetComponent<UISprite>().spriteName);
                Assert.Equal("JiangLI3_WeiJieSuo", s.Find(Donate + "Spr_Gift_3").GetComponent<UISprite>().spriteName);
            }
        }

        [Fact]
        public void EachOfTheFiveTabsHasTheTopBarWhoseCloseLeavesToTheMainScreen()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                // Every guild tab shares this top bar, so its title and close button are checked
                // the same way for each tab.
                const string top = "UI Root/GUI_PUBLICTOP";
                // The tabs are listed in the order the loop walks them. Tab j is clicked only
                // after tab j-1 has opened.
                E_UIWindows_Type[] tabs = { E_UIWindows_Type.E_UIWindows_FightTeamHouse, E_UIWindows_Type.E_UIWindows_FightTeamManager,
                    E_UIWindows_Type.E_UIWindows_FightTeamDonate, E_UIWindows_Type.E_UIWindow_FightTeamHuZhu, E_UIWindows_Type.E_UiWindows_FightTeamBoss };
                // For each i the hall is reopened and tabs 1..i are clicked in turn. With i = 0
                // only the hall is checked; with i = 4 all five are walked.
                for (int i = 0; i < tabs.Length; i++)
                {
                    // the hall, then tab after tab to the i-th: each in the place of the one before, one bar and the tabs
                    MarryRedBagJobTests.OpenGuildHall(s);
                    for (int j = 1; j <= i; j++)
                    {
                        s.Click(Tabs + (int)tabs[j]);
                        // Each click must open the next tab and close the one before it, so only
                        // one guild window is ever open.
                        Assert.True(s.RunUntil(() => s.IsOpen(tabs[j]) && !s.IsOpen(tabs[j - 1])));
                    }
                    // The title stays ZhanMeng on every tab.
                    Assert.Equal("ZhanMeng", s.Text(top + "/TitleLabel"));
                    // The i-th tab's button shows its BtnSelect marker.
                    Assert.True(s.Find(Tabs + (int)tabs[i] + "/BtnSelect").activeSelf);

                    // its close: nothing of the guild's left on the main screen
                    s.Click(top + "/CloseBtn");
                    // Closing through the top bar must remove the tab, the bar and the left tab
                    // column. This way the next iteration starts again from the main screen.
                    Assert.True(s.RunUntil(() => !s.IsOpen(tabs[i])));
                    Assert.Null(GameObject.Find(top));
                    Assert.Null(GameObject.Find("UI Root/GUI_PUBLICNEWLEFT"));
                }
            }
        }

        private const string HuZhu = "UI Root/GUI_FightHuZhu/";
        private const string ChangeYunShi = "UI Root/GUI_FightChangeYunShi/";

        /// <summary>The sharing list's row of the member of that name, once it shows that fortune.</summary>
        private static Transform SharingRow(GameSession s, string name, string fortune)
        {
            // The condition scans the whole grid on every poll, and found keeps the last matching
            // row. A row matches only when the name is equal and the fortune text contains the
            // given string, so the helper also waits for the list to refresh after a change.
            Transform found = null;
            Assert.True(s.RunUntil(() =>
            {
                foreach (Transform row in s.Find(HuZhu + "TeamRolesUI/RolesGrid").transform)
                {
                    if (row.Find("Lbl_PlayerName").GetComponent<UILabel>().text == name && row.Find("yunShi").GetComponent<UILabel>().text.Contains(fortune))
                    {
                        found = row;
                    }
                }
                return null != found;
            }), "no row " + name);
            // its buttons are hooked in its first frame
            EngineLoop.Tick();
            return found;
        }

        private static void Tap(Transform row, string button)
        {
            // HostSettings.Click must report the click as handled. The tick after it lets the
            // click's effects run before the caller goes on.
            Assert.True(HostSettings.Click(row.Find(button).gameObject));
            EngineLoop.Tick();
        }

        [Fact]
        public void FortuneSharedFromTheSharingListRaisesTheOthersButNotOnceHisSharesAreFull()
        {
            // The setup lambda puts 2 in the local role's fortune slot at World.YunShiIndex. Its
            // row then shows 中吉, while the other member's row shows 平.
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => a.Data.RoleCommonUseIntPamams[World.YunShiIndex] = 2))
            {
                // one share short of his day's shares
                s.Servers.World.GetRole(bob.RoleID).ShareLuckTimes = s.Servers.World.Tables.GetParamInt("YunShiShareTimes", 0) - 1;
                MarryRedBagJobTests.OpenGuildHall(s);
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindow_FightTeamHuZhu);
                Transform row = SharingRow(s, "Bobo", "平");
                // The local player's own row is marked by its active IsMe child.
                Assert.True(SharingRow(s, "Alice", "中吉").Find("IsMe").gameObject.activeSelf);

                // asked, he is told
                Tap(row, "AskShare");
                // Asking makes the server send the other member a command 1465, whose data carries
                // the local player's name as the asker.
                Assert.Equal("Alice", Peer.Proto<BangHuiRoleLuckShareData>(bob.WaitFor(s, 1465)).RoleName);

                // shared, his fortune is hers; the list again: his shares are full, no more asking
                Tap(row, "ShareToHim");
                // The first child of lblRight counts the local player's shares: 0/3 before this
                // share and 1/3 after it.
                Assert.True(s.RunUntil(() => s.Text(HuZhu + "lblRight/0") == "1/3"));
                s.Click(HuZhu + "Btn_TeamList");
                // The reopened list must show the other member's row with the fortune that was
                // shared to him.
                row = SharingRow(s, "Bobo", "中吉");
                Assert.True(row.Find("AskShareLabel").gameObject.activeSelf);

                // sharing again is refused
                Tap(row, "ShareToHim");
                // The server's refusal comes back as the STR_JINRIJUANXIANCISHU5718 hint. After
                // the extra run the count must still be 1/3.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_JINRIJUANXIANCISHU5718"))));
                s.RunUntil(() => false, 20);
                Assert.Equal("1/3", s.Text(HuZhu + "lblRight/0"));
            }
        }

        [Fact]
        public void FortuneChangedFromTheSharingTabRisesOnceADayAndTheOtherMemberSeesIt()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                MarryRedBagJobTests.OpenGuildHall(s);
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindow_FightTeamHuZhu);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FightTeamHuZhu));
                // With an empty setup, the role starts at 平 with 0/3 shares.
                Assert.Contains("平", s.Text(HuZhu + "lblLeft/0"));
                Assert.Equal("0/3", s.Text(HuZhu + "lblRight/0"));

                // the first change is free
                s.Click(HuZhu + "Btn_change");
                // The change window opens at once on the click, before any reply from the server.
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FightTeamChangeYunShi));
                Assert.Equal("平", s.Text(ChangeYunShi + "name"));
                s.Click(ChangeYunShi + "BtnApply");
                // The free change moves the fortune to 小吉, and both the change window and the
                // sharing tab show it.
                Assert.True(s.RunUntil(() => s.Text(ChangeYunShi + "name") == "小吉"));
                Assert.Contains("小吉", s.Text(HuZhu + "lblLeft/0"));
                bob.Game.SpriteGetBangHuiYunShiShareData();
                // The peer fetches the guild's fortune list (reply 1462). The local role's entry
                // must now hold YunShi 1, so the change is stored on the server.
                List<BangHuiRoleLuckShareData> fortunes = Peer.Proto<List<BangHuiRoleLuckShareData>>(bob.WaitFor(s, 1462));
                Assert.Equal(1, fortunes.Find(f => f.RoleName == "Alice").YunShi);

                // one change a day: a second is refused before the window opens
                s.Click(ChangeYunShi + "btnClose");
                s.Click(HuZhu + "Btn_change");
                // The second click is refused on the client: the change window stays closed and
                // the once-a-day hint appears instead.
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_FightTeamChangeYunShi));
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_JINRIGENGGAIYUNSHI5913"))));
            }
        }
    }
}
