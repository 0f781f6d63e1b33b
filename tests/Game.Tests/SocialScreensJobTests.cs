/*
 * These tests drive the client's social, guild and trade screens by clicking, typing and polling,
 * while other players act through Peer objects that send raw commands to the same servers and wait
 * for replies by command number. Each test logs in its own player or gets one from
 * MarryRedBagJobTests.InOneGuild, brings in peers, and often sets server-side role data directly
 * through s.Servers.World.GetRole to skip the flows that would earn it. The checks find labels by
 * UI paths built from the path constants plus a role, guild, lot or record ID that names each row.
 * Peers are declared in using blocks nested inside the session's, so they are disposed before the
 * session. FoundGuild, OpenMarket and KeepersDialog are the shared steps that several tests reuse.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using GameServer;
using Server.Data;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The social, guild and trade screens that show what the servers send them: the wedding parties' list,
    /// duel invites, reporting a role, the red packets' record, asks to buy, the guild's skill, shared tasks,
    /// guild list and auction; each between the session's player and others against the servers' stand-in.
    /// </summary>
    public class SocialScreensJobTests
    {
        /// <summary>
        /// Rows under PartyGrid are named by the role ID of the partner who booked the party, so a
        /// row path ends in bob.RoleID.
        /// </summary>
        private const string PartyList = "UI Root/GUI_WEDDINGPARTYLIST/";

        [Fact]
        public void TheWeddingNpcListsTodaysPartyOfTheOthersAndTakesTheGuestOncePerParty()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("w1"));
                Assert.True(s.CreateRole("Alice", 0));
                // Peer.Enter logs a second account into the same session's servers and gives it a
                // role, and the using blocks dispose it before the session.
                using (Peer bob = Peer.Enter(s, "w2", "Bobo"))
                using (Peer carol = Peer.Enter(s, "w3", "Carol"))
                {
                    // Bobo and Carol, married, book today's plain party
                    RoleState b = s.Servers.World.GetRole(bob.RoleID);
                    // The marriage is written straight into both server roles, so no wedding has
                    // to be played through first.
                    RoleState c = s.Servers.World.GetRole(carol.RoleID);
                    b.SpouseID = c.RoleID;
                    c.SpouseID = b.RoleID;
                    // The sides differ only in byMarrytype; the list shows the byMarrytype 1 role
                    // under ManName_Lbl and the other under WoManName_Lbl.
                    b.Marriage = new MarriageData() { byMarrytype = 1, nRingID = 2301 };
                    c.Marriage = new MarriageData() { byMarrytype = 2, nRingID = 2301 };
                    b.Data.Money1 = 100000;
                    // The booking goes out as command 1055 with payload "1", and Money1 is set
                    // just before it so his funds are in place when the booking is sent.
                    bob.Game.SendData("1", 1055);
                    // WaitFor blocks until Bobo's client gets the 1055 reply; its first field must
                    // be "1" before the NPC is tapped.
                    Assert.Equal("1", bob.WaitFor(s, 1055).fields[0]);

                    // a tap on the party's NPC: the list of today's parties
                    GSprite npc = null;
                    // The lambda assigns npc as it polls, so the sprite found for NPCRoleIDBase +
                    // 5 is available to the click on the next line.
                    Assert.True(s.RunUntil(() => null != (npc = ObjectsManager.FindSprite(World.NPCRoleIDBase + 5))));
                    s.Click("SceneObjects/NPC" + npc.RoleID);
                    string row = PartyList + "PartyGrid/" + bob.RoleID + "/";
                    // The click only asks for the list, so the test polls until the server's
                    // answer has filled Bobo's row.
                    Assert.True(s.RunUntil(() => s.Text(row + "ManName_Lbl") == "Bobo"));
                    Assert.Equal("Carol", s.Text(row + "WoManName_Lbl"));
                    Assert.Equal(WeddingPartyManager.GetWeddingTypeName(1), s.Text(row + "Type_Lbl"));
                    // Three limits show up here: her joins for this party (0 of 1), the party's
                    // guests (0 of 50), and her total for the day (0 of 5).
                    Assert.Equal("0/1", s.Text(row + "MyJoin_Lbl"));
                    Assert.Equal("0/50", s.Text(row + "PartyJoin_Lbl"));
                    Assert.Equal("0/5", s.Text(PartyList + "JoinCount_Lbl"));

                    // she joins: counted for her and the party
                    s.Click(row + "JoinBtn");
                    // A single join raises all three counts by one: 1/5 for her day, 1/1 for this
                    // party, and 1/50 for the party's guests.
                    Assert.True(s.RunUntil(() => s.Text(PartyList + "JoinCount_Lbl") == "1/5"));
                    Assert.Equal("1/1", s.Text(row + "MyJoin_Lbl"));
                    Assert.Equal("1/50", s.Text(row + "PartyJoin_Lbl"));

                    // once a party
                    s.Click(row + "JoinBtn");
                    // The repeat is refused with a hint, and the day's count below stays at 1/5,
                    // showing that nothing was charged for the refused join.
                    Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_WeddingParty_ErrorTip_ZeroPartyJoinCount"))));
                    Assert.Equal("1/5", s.Text(PartyList + "JoinCount_Lbl"));
                }
            }
        }

        /// <summary>
        /// Rows in the invite grid are named by the inviter's role ID.
        /// </summary>
        private const string QieCuo = "UI Root/GUI_QIECUO/InviteGrid/";

        [Fact]
        public void TwoDuelInvitesAreListedOneRefusedOneTakenAndTheRefusedOneCannotAskAgainAtOnce()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("q1"));
                Assert.True(s.CreateRole("Alice", 0));
                // Her own role ID, taken from the client's data, is the target both peers send
                // their invites to.
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "q2", "Bobo"))
                using (Peer carol = Peer.Enter(s, "q3", "Carol"))
                {
                    // both invite her (as their role info's 切磋 does): the invites' screen lists them
                    bob.Game.SendQieCuoRequest(aliceID, false, -1, -1);
                    carol.Game.SendQieCuoRequest(aliceID, false, -1, -1);
                    // Only Bobo's 1822 reply is awaited, and the wait for two rows then covers
                    // Carol's invite arriving too.
                    Assert.Equal("0", bob.WaitFor(s, 1822).fields[0]);
                    Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, QieCuo).Count == 2));
                    Assert.Equal("Bobo", s.Text(QieCuo + bob.RoleID + "/Name_Lbl"));
                    Assert.Equal("Carol", s.Text(QieCuo + carol.RoleID + "/Name_Lbl"));
                    // Time_Lbl holds a whole number of seconds, and the range allows one second
                    // above QieCuoVO.GetCDTime(1).
                    Assert.InRange(int.Parse(s.Text(QieCuo + bob.RoleID + "/Time_Lbl")), 1, QieCuoVO.GetCDTime(1) + 1);

                    // she refuses him and takes her: each is told, the screen closes
                    s.Click(QieCuo + bob.RoleID + "/RefuseBtn");
                    // Both answers come back as command 1825; the second field is "0" for the
                    // refusal and "1" for the acceptance.
                    Assert.Equal(new string[] { "0", "0" }, bob.WaitFor(s, 1825).fields);
                    s.Click(QieCuo + carol.RoleID + "/AgreeBtn");
                    Assert.Equal(new string[] { "0", "1" }, carol.WaitFor(s, 1825).fields);
                    // The screen closes once both invites have been answered.
                    Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_QieCuoUI)));

                    // he asks again at once: too soon
                    bob.Game.SendQieCuoRequest(aliceID, false, -1, -1);
                    // The filter skips 1822 replies whose first field is "0", so the earlier
                    // success reply is not matched by mistake; the refusal comes back as "-9".
                    Assert.Equal("-9", bob.WaitFor(s, 1822, e => e.fields[0] != "0").fields[0]);
                }
            }
        }

        private const string RoleInfo = "UI Root/GUI_ChaKanOtherRoleInfo/";

        [Fact]
        public void HerDuelInviteGoesFromHisRoleInfoOnTheMapAndHisAnswerShows()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("q4"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "q5", "Bobo"))
                {
                    // he steps aside from the born point; her tap on him: his role info, its photo the menu
                    AldaRix.Drawing.Point aside = new AldaRix.Drawing.Point(Global.Data.GameScene.Leader.Coordinate.X + 400, Global.Data.GameScene.Leader.Coordinate.Y);
                    bob.Game.SpriteAction(0, 0, aside, aside, 0, aside);
                    // Waiting until the client's copy of his sprite reaches the new X confirms the
                    // move was broadcast before his sprite is tapped.
                    Assert.True(s.RunUntil(() => ObjectsManager.FindSprite(bob.RoleID).Coordinate.X == aside.X));
                    s.Click("SceneObjects/Role" + bob.RoleID);
                    Assert.True(s.RunUntil(() => null != GameObject.Find(RoleInfo + "OtherRoleLabel")));
                    Assert.Equal("Bobo", s.Text(RoleInfo + "OtherRoleLabel"));
                    // The 切磋 button lives in the menu that a tap on the photo opens, so that tap
                    // must come before QieCuoBtn.
                    s.Click(RoleInfo + "Photo");

                    // 切磋: he is asked, she is told; his yes shows
                    s.Click(RoleInfo + "QieCuoBtn");
                    // Bobo receives the invite as command 1823, decoded as ChallengeInviteData,
                    // and its roleName names the inviter.
                    Assert.Equal("Alice", Peer.Proto<ChallengeInviteData>(bob.WaitFor(s, 1823)).roleName);
                    Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_QINGQIUFASONGCHENGGONG4680"))));
                    // His answer of 1 goes back to her, and the expected hint is built with
                    // TMTools.GetString from three localized pieces.
                    bob.Game.SpriteQieCuoResponse(aliceID, 1);
                    string yes = TMTools.GetString(TMLocalization.Get("STR_DUIFANG4229"), TMLocalization.Get("STR_TONGYI803"), TMLocalization.Get("STR_QIECUOQINGQIU4681"));
                    Assert.True(s.RunUntil(() => s.Hints().Contains(yes)));
                }
            }
        }

        private const string Chat = "UI Root/GUI_CHATUI/";
        private const string JuBao = "UI Root/GUI_JUBAO/";

        [Fact]
        public void ARoleReportedFromTheChatsRoleMenuIsRecordedButNotASecondReportBeforeTheCooldown()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("j1"));
                Assert.True(s.CreateRole("Alice", 0));
                using (Peer bob = Peer.Enter(s, "j2", "Bobo"))
                {
                    // he says hello on the map; her chat's menu on his head: 举报
                    s.Click("UI Root/GUI_MainUI/ChatBox");
                    bob.Game.SpriteSendChat((int)ENUM_ChatChannel.Map, "Bobo", string.Empty, "hello");
                    // Chat lines are named by the sender's role ID, which is how his line and its
                    // Icon are found.
                    Assert.True(s.RunUntil(() => null != GameObject.Find(Chat + "TextList/" + bob.RoleID)));
                    s.Click(Chat + "TextList/" + bob.RoleID + "/Icon");
                    s.Click(Chat + "TipOff");
                    // The report window is asserted open without polling, so opening it needs no
                    // reply from the server.
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_JuBaoUI));
                    Assert.Equal("Bobo", s.Text(JuBao + "Name_Lbl"));

                    // the report: recorded, the screen closes
                    s.Type(JuBao + "ContentInput", "spam");
                    s.Click(JuBao + "SubmitBtn");
                    Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_JuBaoUI)));
                    Assert.Contains(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"), s.Hints());
                    // The server keeps reports in World.JuBaoReports; the first entry must name
                    // Bobo and hold the typed text.
                    Assert.Equal(bob.RoleID, s.Servers.World.JuBaoReports[0].TargetID);
                    Assert.Equal("spam", s.Servers.World.JuBaoReports[0].Content);

                    // a second one at once waits the rest of the cooldown
                    s.Click(Chat + "TextList/" + bob.RoleID + "/Icon");
                    s.Click(Chat + "TipOff");
                    s.Click(JuBao + "SubmitBtn");
                    // The hint shows the cooldown left, either all of World.JuBaoCD or one second
                    // less when a second passes between the two reports.
                    Assert.True(s.RunUntil(() => s.Hints().Exists(h => h == UIHelper.FormatSecs(World.JuBaoCD) || h == UIHelper.FormatSecs(World.JuBaoCD - 1))));
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_JuBaoUI));
                    // The refused report leaves the window open and adds nothing to the server's
                    // list.
                    Assert.Single(s.Servers.World.JuBaoReports);
                }
            }
        }

        private const string RedBags = "UI Root/GUI_REDBAGLIST/";
        private const string RedBagRecord = "UI Root/GUI_REDBAGRECORD/";

        [Fact]
        public void TheRedPacketsRecordCountsHerGuildPacketAndTheOthersSheGrabbed()
        {
            // InOneGuild puts her and Bobo in one guild, and its lambda sets her server role's
            // UserMoney to 10 before play, the ten her packet is made of.
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => a.Data.UserMoney = 10))
            {
                // her packet of ten diamonds from the hall's red packets; his, grabbed by her
                MarryRedBagJobTests.OpenGuildHall(s);
                s.Click("UI Root/GUI_FightTeamHouseNew/RedBagIconBtn");
                s.Click(RedBags + "BtnSend");
                s.Click("UI Root/GUI_REDBAGSEND/BtnSend");
                // Her own packet appears as row 1 of RedBagGrid.
                Assert.True(s.RunUntil(() => null != GameObject.Find(RedBags + "RedBagGrid/1")));
                // His packet has RedPacketType 2, MoneyType 1, a total of 20 and a single share,
                // so the one who grabs it gets all of it.
                bob.Game.SpriteChaXunJiLuCmd(new SendRedPacket() { RedPacketType = 2, MoneyType = 1, TotalMoneyCount = 20, PacketCount = 1, LuckyTxt = "Bobo" });
                Assert.Equal("0", bob.WaitFor(s, 1420).fields[0]);
                // The open list does not show his packet until Refresh asks for it again and row 2
                // appears.
                s.Click(RedBags + "BtnRefresh");
                Assert.True(s.RunUntil(() => null != GameObject.Find(RedBags + "RedBagGrid/2")));
                // Rows live under RedBagGrid, and no RedBagItem may be left directly under the
                // window.
                Assert.Null(GameObject.Find(RedBags + "RedBagItem"));
                s.Click(RedBags + "RedBagGrid/2/BtnRob");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RedBagItemUI)));
                // The grab button sits in the item window's ClosePanel; after a grab the
                // OpenPanel's ItemGrid shows what was taken.
                s.Click("UI Root/GUI_REDBAGITEM/ClosePanel/BtnRob");
                Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_REDBAGITEM/OpenPanel/ItemGrid/RedBagItem")));
                Assert.Null(GameObject.Find("UI Root/GUI_REDBAGITEM/RedBagItem"));
                s.Click("UI Root/GUI_REDBAGITEM/OnClickClose");

                // the record of the guild's packets
                s.Click(RedBags + "BtnHistory");
                // The guild tab counts one packet sent (her 10 diamonds) and one picked (Bobo's),
                // and shows his packet as 20000 in PickMoney_Lbl.
                Assert.True(s.RunUntil(() => s.Text(RedBagRecord + "PickCount_Lbl") == "1"));
                Assert.Equal("1", s.Text(RedBagRecord + "SendCount_Lbl"));
                Assert.Equal("10", s.Text(RedBagRecord + "SendZuanShi_Lbl"));
                Assert.Equal("Bobo", s.Text(RedBagRecord + "PickGrid/0/Name_Lbl"));
                Assert.Equal("20000", s.Text(RedBagRecord + "PickMoney_Lbl"));

                // the world's: none
                s.Click(RedBagRecord + "Tab1");
                // Tab1 switches to the world's record, where neither of them has sent or picked
                // anything.
                Assert.True(s.RunUntil(() => s.Text(RedBagRecord + "PickCount_Lbl") == "0"));
                Assert.Equal("0", s.Text(RedBagRecord + "SendCount_Lbl"));
            }
        }

        /// <summary>
        /// A tab button's path is this prefix followed by its window type's integer value.
        /// </summary>
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";
        private const string GuildList = "UI Root/GUI_FIGHTTEAMLIST/";

        /// <summary>The other founds a guild of that name.</summary>
        internal static int FoundGuild(GameSession s, Peer founder, string name)
        {
            RoleState r = s.Servers.World.GetRole(founder.RoleID);
            r.Data.Level = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedLevel", 0);
            r.Data.Gold = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedTongQian", 0);
            founder.Game.SpriteCreateBangHui(name, string.Empty);
            return int.Parse(founder.WaitFor(s, 296).fields[1]);
        }

        [Fact]
        public void TheGuildListFromTheMembersScreenShowsTheGuildsAndFindsThemByName()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            using (Peer carol = Peer.Enter(s, "carol", "Carol"))
            {
                // Her Faction holds the ID of the guild InOneGuild put her in, and guild rows are
                // named by that ID.
                int knights = Global.Data.roleData.Faction;
                int lions = FoundGuild(s, carol, "Lions");
                MarryRedBagJobTests.OpenGuildHall(s);
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_FightTeamManager);
                s.Click("UI Root/FightTeamRolesUI/Btn_TeamList");
                // The list holds her guild and the one Carol founded, two rows in all.
                Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, GuildList + "TeamGrid").Count == 2));
                Assert.Equal("Knights", s.Text(GuildList + "TeamGrid/" + knights + "/Name_Lbl"));
                // Her guild has two members, her and Bobo, with Bobo shown as its leader.
                Assert.Equal("2", s.Text(GuildList + "TeamGrid/" + knights + "/Member_Lbl"));
                Assert.Equal("Bobo", s.Text(GuildList + "TeamGrid/" + knights + "/Leader_Lbl"));
                Assert.Equal("Carol", s.Text(GuildList + "TeamGrid/" + lions + "/Leader_Lbl"));

                // by name
                s.Type(GuildList + "SearchInput", "Lio");
                s.Click(GuildList + "SearchBtn");
                Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, GuildList + "TeamGrid").Count == 1));
                Assert.Equal("Lions", s.Text(GuildList + "TeamGrid/" + lions + "/Name_Lbl"));
                s.Type(GuildList + "SearchInput", "Wolves");
                s.Click(GuildList + "SearchBtn");
                // A name that matches nothing gives a hint and clears the grid.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_WEIZHAODAOGAIZHANMENG4605"))));
                Assert.Empty(SocialJobTests.Rows(s, GuildList + "TeamGrid"));
            }
        }

        private const string Auction = "UI Root/GUI_FIGHTTEAMAUCTION/";

        [Fact]
        public void TheGuildAuctionFromTheHallTakesHerBidAndSharesTheOthersBuyOutAsDividends()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => a.Data.UserMoney = 100))
            {
                // The server's role is kept to read her diamonds as the server counts them.
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                // The console command puts up lot 1 of five of goods 1001 at a starting price of
                // 10 with a buyout of 50, matching the row's "x5", "10" and "50".
                Assert.StartsWith("lot 1", s.Servers.World.Command("paimai Bobo 1001 5 10 50"));
                MarryRedBagJobTests.OpenGuildHall(s);
                s.Click("UI Root/GUI_FightTeamHouseNew/zhanmengpaimai");
                string lot = Auction + "ItemGrid/1/";
                Assert.True(s.RunUntil(() => s.Text(lot + "Name_Lbl") == "小瓶红药水x5"));
                Assert.Equal("10", s.Text(lot + "Price_Lbl"));
                // The bid button shows the next bid, the current price plus one: 10 + 1 = 11.
                Assert.Equal("11", s.Text(lot + "BidBtn"));
                Assert.Equal("50", s.Text(lot + "BuyBtn"));
                Assert.Equal("0", s.Text(Auction + "FenHong_Lbl"));

                // her bid
                s.Click(lot + "BidBtn");
                Assert.True(s.RunUntil(() => s.Text(lot + "Bidder_Lbl") == "Alice"));
                Assert.Equal("11", s.Text(lot + "Price_Lbl"));
                // The bid is taken at once, so 100 - 11 = 89 remains.
                Assert.Equal(89, alice.Data.UserMoney);

                // he buys it outright: her bid back, the price shared by the two members
                s.Servers.World.GetRole(bob.RoleID).Data.UserMoney = 50;
                // Command 1471 carries his role ID and the lot number 1, and Ret 1 in the reply
                // marks the buyout as accepted.
                bob.Game.SendData(bob.RoleID + ":1", 1471);
                Assert.Equal(1, Peer.Proto<BangHuiPaiMaiBuyRes>(bob.WaitFor(s, 1471)).Ret);
                // The 50 is shared between the guild's two members, so each dividend is 25.
                Assert.True(s.RunUntil(() => s.Text(Auction + "FenHong_Lbl") == "25"));
                // Her outbid 11 comes back, bringing her to 89 + 11 = 100.
                Assert.Equal(100, alice.Data.UserMoney);
                s.Click(Auction + "TakeBtn");
                // Taking the dividend adds 25 to the client's own count, giving 125, and resets
                // the dividend label to 0.
                Assert.True(s.RunUntil(() => s.Text(Auction + "FenHong_Lbl") == "0" && Global.Data.roleData.UserMoney == 125));

                // a bid on the sold lot: gone, the list asked again
                s.Click(lot + "BidBtn");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_WUPINBUCUNZAI4152"))));
                // After the failed bid the list is fetched again and no longer holds the sold lot.
                Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, Auction + "ItemGrid").Count == 0));
            }
        }

        private const string GoodTip = "UI Root/GUI_GOODICONTIPNEW/GGoodTipsPart(Clone)/Menus/";
        private const string AskToBuy = "UI Root/GUI_ASKTOBUY/AskGrid/";
        private const string MyAskToBuy = "UI Root/GUI_MYASKTOBUY/";
        private const string SellTips = "UI Root/GUI_SELLGOODTIPS/";

        /// <summary>The market, as the player reaches it: the bag, a red potion's tip, 上架.</summary>
        private static void OpenMarket(GameSession s)
        {
            s.Click(GameSession.FunctionButtons + "RightBot_BtnBeiBao");
            UICamera.Notify(EquipJobTests.Icon(s, "UI Root/GUI_NEWBACKPACK/GUI_COMMONBACKPACK/GoodsGrid", 1001).gameObject, "OnClick", null);
            Assert.True(s.RunUntil(() => null != GameObject.Find(GoodTip + "m_BtnShangJia")));
            s.Click(GoodTip + "m_BtnShangJia");
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_PutOnSale)));
        }

        [Fact]
        public void TheOthersAskToBuyIsListedInTheMarketAndHerPotionsSoldToItForHisDiamonds()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("a1"));
                Assert.True(s.CreateRole("Alice", 0));
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                using (Peer bob = Peer.Enter(s, "a2", "Bobo"))
                {
                    // he asks for 12 red potions at 2 diamonds each
                    RoleState b = s.Servers.World.GetRole(bob.RoleID);
                    b.Data.UserMoney = 30;
                    // Command 1901's payload is his role ID, goods 1001, a count of 12 and a price
                    // of 2.
                    bob.Game.SendData(bob.RoleID + ":1001:12:2", 1901);
                    RequestBuyGood ask = Peer.Proto<CMD_SPR_REQUESTBUY_ADDGOOD_S2C>(bob.WaitFor(s, 1901)).requestBuyGood;
                    // The ask is paid when it is made: 30 - 12 × 2 = 6.
                    Assert.Equal(6, b.Data.UserMoney);

                    // the market's 求购 tab lists it
                    OpenMarket(s);
                    s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_Trade_AskToBuy);
                    // Ask rows are named by the ask's nDBID from the 1901 reply.
                    string row = AskToBuy + ask.nDBID + "/";
                    Assert.True(s.RunUntil(() => s.Text(row + "Name_Lbl") == "小瓶红药水"));
                    Assert.Equal("Bobo", s.Text(row + "Role_Lbl"));
                    // Num_Lbl shows how many have been sold against how many were asked, here 0 of
                    // 12.
                    Assert.Equal("0/12", s.Text(row + "Num_Lbl"));
                    Assert.Equal("2", s.Text(row + "Price_Lbl"));

                    // its sell dialog: the goods, the count, the price
                    int diamonds = alice.Data.UserMoney;
                    s.Click(row + "SellBtn");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Trade_SellGoodsTips)));
                    Assert.Equal("小瓶红药水", s.Text(SellTips + "Name_Lbl"));
                    Assert.Equal("0/12", s.Text(SellTips + "Num_Lbl"));
                    Assert.Equal("2", s.Text(SellTips + "Price_Lbl"));

                    // her ten potions sold to it: his, her diamonds; two still asked
                    s.Click(SellTips + "SellBtn");
                    // All ten of her potions go at once, so the row moves to 10/12 and she earns
                    // 10 × 2 = 20 diamonds.
                    Assert.True(s.RunUntil(() => s.Text(row + "Num_Lbl") == "10/12"));
                    Assert.Equal(diamonds + 20, alice.Data.UserMoney);
                    Assert.Equal(0, GoodsManager.GetTotalGoodsCountByID(1001));
                    int his = 0;
                    // His potions may be spread over several stacks, so they are added up across
                    // every GoodsData entry with GoodsID 1001.
                    foreach (GoodsData g in b.Data.GoodsDataList.FindAll(g => g.GoodsID == 1001))
                    {
                        his += g.GCount;
                    }
                    // He ends with 20: her ten on top of the ten of goods 1001 he held before, as
                    // she did.
                    Assert.Equal(20, his);

                    // none left to sell
                    s.Click(row + "SellBtn");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Trade_SellGoodsTips)));
                    s.Click(SellTips + "SellBtn");
                    // The hint is checked without polling, so the client refuses the sale itself
                    // when she has none left.
                    Assert.Contains(TMLocalization.Get("STR_SUOXUWUPINSHULIANG4635"), s.Hints());
                }
            }
        }

        [Fact]
        public void TheSellDialogsAskIsRefusedOnceAnotherSoldToItMeanwhileAndWhenItIsTakenBack()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("a5"));
                Assert.True(s.CreateRole("Alice", 0));
                using (Peer bob = Peer.Enter(s, "a6", "Bobo"))
                using (Peer carol = Peer.Enter(s, "a7", "Carol"))
                {
                    s.Servers.World.GetRole(bob.RoleID).Data.UserMoney = 30;
                    bob.Game.SendData(bob.RoleID + ":1001:12:2", 1901);
                    RequestBuyGood ask = Peer.Proto<CMD_SPR_REQUESTBUY_ADDGOOD_S2C>(bob.WaitFor(s, 1901)).requestBuyGood;
                    OpenMarket(s);
                    s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_Trade_AskToBuy);
                    string row = AskToBuy + ask.nDBID + "/";
                    // The row must read 0/12 before Carol sells, so the dialog opened next shows
                    // the ask as it was at that moment.
                    Assert.True(s.RunUntil(() => s.Text(row + "Num_Lbl") == "0/12"));
                    s.Click(row + "SellBtn");
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Trade_SellGoodsTips)));

                    // she sells ten where only nine are still asked
                    carol.Game.SendData(carol.RoleID + ":" + ask.nDBID + ":3", 1902);
                    carol.WaitFor(s, 1902);
                    s.Click(SellTips + "SellBtn");
                    Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_QIUGOU_ERR_PARAM"))));
                    // The refused sale leaves all ten of her potions with her.
                    Assert.Equal(10, GoodsManager.GetTotalGoodsCountByID(1001));

                    // taken back: no dialog
                    bob.Game.SendData(bob.RoleID + ":" + ask.nDBID, 1903);
                    bob.WaitFor(s, 1903);
                    s.Click(row + "SellBtn");
                    Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_QIUGOU_ERR_NOGOODS"))));
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_Trade_SellGoodsTips));
                }
            }
        }

        [Fact]
        public void HerOwnAskToBuyIsPaidUpFrontRefusedBeyondHerDiamondsAndRefundedWhenTakenBack()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("a3"));
                Assert.True(s.CreateRole("Alice", 0));
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                // The client is stopped before her diamonds are changed and logged in again
                // afterwards, so it reads 10 at login.
                s.StopClient();
                alice.Data.UserMoney = 10;
                SocialJobTests.Reenter(s, "a3", alice.RoleID);
                OpenMarket(s);
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_JiaoYiHang_Mine);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_JiaoYiHang_Mine));

                // three blue potions at 5: more than her diamonds
                s.Type(MyAskToBuy + "GoodsInput", "小瓶蓝药水");
                s.Type(MyAskToBuy + "NumInput", "3");
                s.Type(MyAskToBuy + "PriceInput", "5");
                s.Click(MyAskToBuy + "AddBtn");
                // Three at 5 would cost 15, more than her 10, so the server refuses and nothing is
                // listed.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_QIUGOU_ERR_MONEY"))));
                Assert.Empty(SocialJobTests.Rows(s, MyAskToBuy + "AskGrid"));

                // at 3: paid, listed
                s.Type(MyAskToBuy + "PriceInput", "3");
                s.Click(MyAskToBuy + "AddBtn");
                // Three at 3 costs 9, which is taken up front and leaves 10 - 9 = 1.
                Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, MyAskToBuy + "AskGrid").Count == 1));
                Transform row = SocialJobTests.Rows(s, MyAskToBuy + "AskGrid")[0];
                Assert.Equal("小瓶蓝药水", row.Find("Name_Lbl").GetComponent<UILabel>().text);
                Assert.Equal("0/3", row.Find("Num_Lbl").GetComponent<UILabel>().text);
                Assert.Equal(1, alice.Data.UserMoney);

                // taken back: refunded
                s.Click(MyAskToBuy + "AskGrid/" + row.name + "/RemoveBtn");
                Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, MyAskToBuy + "AskGrid").Count == 0));
                // Taking the ask back returns the full 9, bringing her back to 10.
                Assert.Equal(10, alice.Data.UserMoney);
            }
        }

        private const string Donate = "UI Root/GUI_FightTeamDonate/";
        private const string GuildSkill = "UI Root/GUI_FIGHTTEAMSKILL/SkillGrid/";
        private const string SkillDetail = "UI Root/GUI_FIGHTTEAMSKILLDETAIL/";

        [Fact]
        public void AGuildSkillLearnedFromItsDetailForTheDaysDonatedMeritUpToTheGuildsLevel()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                // the day's two donations of gold coins: their merit
                MarryRedBagJobTests.OpenGuildHall(s);
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_FightTeamDonate);
                // The first count label reads donations made out of the two the day allows.
                Assert.True(s.RunUntil(() => s.Text(Donate + "Lbl_JuanXian_Count/0") == "0/2"));
                s.Click(Donate + "Btn_JuanXian_1");
                Assert.True(s.RunUntil(() => s.Text(Donate + "Lbl_JuanXian_Count/0") == "1/2"));
                s.Click(Donate + "Btn_JuanXian_1");
                Assert.True(s.RunUntil(() => s.Text(Donate + "Lbl_JuanXian_Count/0") == "2/2"));

                // The tab at E_UiWindows_FightTeamBoss shows the guild skill grid; rows are named
                // by skill number.
                s.Click(Tabs + (int)E_UIWindows_Type.E_UiWindows_FightTeamBoss);
                Assert.Equal("战盟攻击", s.Text(GuildSkill + "1/Name_Lbl"));
                Assert.Equal("0", s.Text(GuildSkill + "1/Level_Lbl"));
                s.Click(GuildSkill + "1");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamSkillDetailUI));
                Assert.Equal("战盟攻击", s.Text(SkillDetail + "Name_Lbl"));
                // The skill's cost of 20 matches the 20 merit from the two donations.
                Assert.Equal("20", s.Text(SkillDetail + "Cost_Lbl"));
                Assert.Equal("20", s.Text(SkillDetail + "ZhanGong_Lbl"));

                // learnt for its merit
                s.Click(SkillDetail + "UpgradeBtn");
                Assert.True(s.RunUntil(() => s.Text(SkillDetail + "Level_Lbl") == "1"));
                Assert.Equal("0", s.Text(SkillDetail + "ZhanGong_Lbl"));
                // Learning uses all 20 merit and raises the next level's cost to 40.
                Assert.Equal("40", s.Text(SkillDetail + "Cost_Lbl"));

                // the guild's level reached
                s.Click(SkillDetail + "UpgradeBtn");
                // The second upgrade is refused with a hint because the skill level would go past
                // the guild's level, and it stays at 1.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_SHENGJISHIBAICHAOGUO239"))));
                Assert.Equal("1", s.Text(SkillDetail + "Level_Lbl"));

                // the other skill: short of merit, the guide to it
                s.Click(SkillDetail + "CloseBtn");
                s.Click(GuildSkill + "2");
                s.Click(SkillDetail + "UpgradeBtn");
                // With no merit left, the other skill's upgrade opens the guide window instead of
                // sending a request.
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide)));
                Assert.Equal(0, Global.Data.roleData.BangGong);
            }
        }

        private const string TaskShareHint = "UI Root/GUI_HINTQUEUE/BotActivityBtn_3";
        private const string TaskShares = "UI Root/GUI_ZHANMENGFENXIANGTASK/";
        private const string ShareButton = "MainGame/NewStage/GUI_MAINLEFTBOX/ZMRCFXSpr";
        /// <summary>
        /// The keeper is NPC 232, and his sprite's role ID is offset by World.NPCRoleIDBase.
        /// </summary>
        private const int Keeper = World.NPCRoleIDBase + 232;

        /// <summary>
        /// The guild dailies' keeper's (NPC 232) dialog (the minimap's area map walks her to him, beside him a tap on him opens it):
        /// its lines' titles, Grid/0 … in order.
        /// </summary>
        private static List<string> KeepersDialog(GameSession s, bool beside)
        {
            if (beside)
            {
                s.Click("SceneObjects/NPC" + Keeper);
            }
            else
            {
                s.Click("UI Root/GUI_MainUI/RTopMapNetImage");
                s.Click("UI Root/GUI_AREANAVIGATION/NpcGrid/232");
            }
            Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_NPCDIALOG/Name_Lbl") && s.Text("UI Root/GUI_NPCDIALOG/Name_Lbl") == "战盟管理员", 1200));
            List<string> titles = new List<string>();
            foreach (Transform line in SocialJobTests.Rows(s, "UI Root/GUI_NPCDIALOG/Grid"))
            {
                titles.Add(line.Find("Title_Lbl").GetComponent<UILabel>().text);
            }
            return titles;
        }

        [Fact]
        public void HerGuildDailyFromTheKeeperIsSharedFromTheTaskBoxAndHandedInThereUpToTheDaysCount()
        {
            using (GameSession s = new GameSession())
            {
                // her day's guild dailies all but one done
                int times = s.Servers.World.Tables.GetParamInt("ZhanMengRiChangTimes", 0) - 1;
                using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => a.Data.RoleCommonUseIntPamams[44] = times))
                {
                    // the keeper's guild daily, elite: the task box's share tells him
                    s.Click("UI Root/GUI_NPCDIALOG/Grid/" + KeepersDialog(s, false).IndexOf("战盟日常"));
                    // The share button shows in the task box only while she holds the guild daily.
                    Assert.True(s.RunUntil(() => null != GameObject.Find(ShareButton)));
                    s.Click(ShareButton);
                    Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_RENWUFENXIANGCHENGGONG4780"))));
                    // Sharing removes the button, so a task can be shared only once.
                    Assert.Null(GameObject.Find(ShareButton));
                    // Bobo receives the share as command 1436, a list whose first entry names her
                    // and task 2101.
                    BangHuiDailyTaskShareData share = Peer.Proto<List<BangHuiDailyTaskShareData>>(bob.WaitFor(s, 1436))[0];
                    Assert.Equal("Alice", share.RoleName);
                    Assert.Equal(2101, share.TaskID);

                    // handed in there: the day's last one, the keeper offers no more
                    s.Click("UI Root/GUI_NPCDIALOG/Grid/" + KeepersDialog(s, true).IndexOf("战盟日常"));
                    // Handing in the task removes 2101 from her tasks and brings parameter 44 up
                    // to the day's limit, so the keeper offers no more.
                    Assert.True(s.RunUntil(() => null == Super.GetTaskDataByTaskID(2101)));
                    Assert.True(s.RunUntil(() => Global.GetRoleCommonUseParamsValue(44) == times + 1));
                    Assert.DoesNotContain("战盟日常", KeepersDialog(s, true));
                }
            }
        }

        [Fact]
        public void AGuildTaskSharedByTheOtherIsTakenFromItsHintButASecondOneNotWhileSheHasOne()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                // his guild daily from the keeper, shared (his task box's share)
                bob.Game.SpriteNewTask(Keeper, 2101);
                int his = Peer.Proto<TaskData>(bob.WaitFor(s, 110)).DbID;
                bob.Game.FenXiangZhanMengTask(his);
                Assert.Equal("0", bob.WaitFor(s, 1435).fields[0]);

                // her hint opens the shares: taken, the task is hers
                Assert.True(s.RunUntil(() => null != GameObject.Find(TaskShareHint)));
                s.Click(TaskShareHint);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FenXiangZMTask));
                // The first row of the share grid is his shared task, and its name is used to
                // reach its LingQuBtn.
                Transform share = SocialJobTests.Rows(s, TaskShares + "TaskGrid")[0];
                Assert.Equal("战盟日常", share.Find("Title_Lbl").GetComponent<UILabel>().text);
                Assert.Equal("Bobo", share.Find("Role_Lbl").GetComponent<UILabel>().text);
                s.Click(TaskShares + "TaskGrid/" + share.name + "/LingQuBtn");
                Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindow_FenXiangZMTask)));
                // Taking the share gives her task 2101 as her own.
                Assert.True(s.RunUntil(() => null != Super.GetTaskDataByTaskID(2101)));

                // his next one (the first handed in): refused while she has one; cleared, the hint goes
                bob.Game.SpriteCompleteTask(Keeper, 2101, his);
                bob.Game.SpriteNewTask(Keeper, 2101);
                // The filter skips the 110 reply for his first task, so the DbID read is the new
                // task's.
                his = Peer.Proto<TaskData>(bob.WaitFor(s, 110, e => Peer.Proto<TaskData>(e).DbID != his)).DbID;
                bob.Game.FenXiangZhanMengTask(his);
                Assert.True(s.RunUntil(() => null != GameObject.Find(TaskShareHint)));
                s.Click(TaskShareHint);
                share = SocialJobTests.Rows(s, TaskShares + "TaskGrid")[0];
                s.Click(TaskShares + "TaskGrid/" + share.name + "/LingQuBtn");
                // Holding one shared task, she is refused a second one; the hint shows and the
                // shares window stays open.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_YIYOUZHANMENGRENWU4779"))));
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FenXiangZMTask));
                s.Click(TaskShares + "ClearBtn");
                // Clearing the shares closes the window and removes the hint that opened it.
                Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindow_FenXiangZMTask) && null == GameObject.Find(TaskShareHint)));
            }
        }
    }
}
