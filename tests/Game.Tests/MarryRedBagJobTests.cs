using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Flowers, marriage and red packets between the session's client and a second player online at the
    /// same time, clicked through the client's screens against the servers' stand-in.
    /// </summary>
    public class MarryRedBagJobTests
    {
        private const string Chat = "UI Root/GUI_CHATUI/";
        private const string Flower = "UI Root/GUI_FLOWER/";
        private const string Marry = "UI Root/GUI_MARRYREQUESTMARRY/";

        /// <summary>
        /// Quits Alice's client, changes her record on the server and enters the game with her again.
        /// </summary>
        internal static void Reenter(GameSession s, RoleState alice, Action<RoleState> change)
        {
            s.StopClient();
            change(alice);
            s.StartClient();
            Assert.True(s.Login("alice"));
            s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
            Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
        }

        /// <summary>
        /// Alice (the occupation button's) and Bob on 仙踪林, a common map (flowers and proposals are refused
        /// in the main city), both at the level that opens marriage; Alice's record changed while she is
        /// offline. Bob says hello on the map channel and Alice taps his head in the chat screen: its role
        /// menu is open.
        /// </summary>
        private static Peer MeetInChat(GameSession s, int occupationButton, Action<RoleState> change)
        {
            Assert.True(s.Login("alice"));
            Assert.True(s.CreateRole("Alice", occupationButton));
            Peer bob = Peer.Enter(s, "bob", "Bobo");
            s.Servers.World.GetRole(bob.RoleID).Data.Level = 60;
            bob.Game.SendData(bob.RoleID + ":0:2:0:0:0", 108);
            bob.WaitFor(s, 108);
            bob.Game.StartPlayGame();
            Reenter(s, s.Servers.World.GetRole(Global.Data.roleData.RoleID), a =>
            {
                a.Data.Level = 60;
                a.Data.MapCode = 2;
                change(a);
            });
            Assert.True(s.RunUntil(() => Global.Data.OtherRoles.ContainsKey(bob.RoleID)));

            s.Click("UI Root/GUI_MainUI/ChatBox");
            bob.Game.SpriteSendChat((int)ENUM_ChatChannel.Map, "Bobo", string.Empty, "hello");
            string item = Chat + "TextList/" + bob.RoleID;
            Assert.True(s.RunUntil(() => null != GameObject.Find(item)));
            s.Click(item + "/Icon");
            return bob;
        }

        /// <summary>Alice, the session's client, with her new role and Bob, a second player, in the game.</summary>
        private static Peer AliceAndBob(GameSession s)
        {
            Assert.True(s.Login("alice"));
            Assert.True(s.CreateRole("Alice", 0));
            return Peer.Enter(s, "bob", "Bobo");
        }

        /// <summary>
        /// Bob founds the guild Knights and Alice joins it (applying from the guild list: SocialJobTests);
        /// Alice's record changed while she is offline.
        /// </summary>
        internal static Peer InOneGuild(GameSession s, Action<RoleState> change)
        {
            Peer bob = AliceAndBob(s);
            RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
            RoleState b = s.Servers.World.GetRole(bob.RoleID);
            b.Data.Level = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedLevel", 0);
            b.Data.Gold = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedTongQian", 0);
            bob.Game.SpriteCreateBangHui("Knights", string.Empty);
            int bhid = int.Parse(bob.WaitFor(s, 296).fields[1]);
            GameInstance.Game.SpriteApplyToBHMember(bhid, "Knights");
            Assert.True(s.RunUntil(() => Global.Data.roleData.Faction == bhid));
            Reenter(s, alice, change);
            return bob;
        }

        /// <summary>
        /// Alice and Bob, married (she the husband's side by her occupation); Alice's record changed while
        /// she is offline.
        /// </summary>
        private static Peer Married(GameSession s, Action<RoleState> change)
        {
            Peer bob = AliceAndBob(s);
            RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
            RoleState b = s.Servers.World.GetRole(bob.RoleID);
            Reenter(s, alice, a =>
            {
                a.Data.Level = 60;
                a.SpouseID = b.RoleID;
                b.SpouseID = a.RoleID;
                a.Marriage = new MarriageData() { byMarrytype = 1, nRingID = 2301 };
                b.Marriage = new MarriageData() { byMarrytype = 2, nRingID = 2301 };
                change(a);
            });
            Assert.True(s.RunUntil(() => null != MarrySystemUIManager.mMarriageData && MarrySystemUIManager.mMarriageData.byMarrytype == 1));
            return bob;
        }

        /// <summary>The main screen's entrance, its 缘分 button.</summary>
        private static void OpenYuanFen(GameSession s)
        {
            s.OpenEntrance();
            s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_YuanFen");
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_YuanFenUI)));
        }

        /// <summary>The main screen's entrance, its 战盟 button: the guild hall, once the guild's details are in.</summary>
        internal static void OpenGuildHall(GameSession s)
        {
            s.OpenEntrance();
            s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_ZhanMeng");
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamHouse) && s.Text("UI Root/GUI_FightTeamHouseNew/name") == "Knights"));
        }

        private static GoodsData Goods(int id, int goodsID, int count)
        {
            GoodsData g = new GoodsData();
            g.Id = id;
            g.GoodsID = goodsID;
            g.GCount = count;
            g.BagIndex = 40 + id % 10;
            return g;
        }

        /// <summary>The goods icon of a flower (or a bundle of it) under the object at path.</summary>
        private static void ClickIcon(GameSession s, string path)
        {
            UICamera.Notify(s.Find(path).GetComponentInChildren<GoodsIcon>().gameObject, "OnClick", null);
            EngineLoop.Tick();
        }

        [Fact]
        public void FlowersFromTheChatMenuRaiseTheOthersCharmButABundleBeyondTheBagWantsDiamonds()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MeetInChat(s, 0, a => { a.Data.GoodsDataList.Add(Goods(901, 2001, 5)); a.Data.UserMoney = 0; }))
            {
                s.Click(Chat + "SendFlower");
                Assert.True(s.RunUntil(() => s.Text(Flower + "RoleNameLabel") == "Bobo"));
                Assert.Equal("0", s.Text(Flower + "MeiLiZhiLabel"));

                // the rose; its bundles of 1 and 9: nine are more than the five in the bag and Alice has no
                // diamonds for the other four
                ClickIcon(s, Flower + "RewardGrid");
                ClickIcon(s, Flower + "ChooseNumPanel/ChooseGrid/9");
                // the bundles are copies of the choice template ChooseItem, which stands hidden
                Assert.Null(GameObject.Find(Flower + "ChooseNumPanel/ChooseItem"));
                Assert.False(s.Find(Flower + "ChooseNumPanel").transform.Find("SendBtn").gameObject.activeSelf);
                Assert.Equal("40", s.Text(Flower + "ChooseNumPanel/ByZuanShiBtn/CostNumLabel"));
                s.Click(Flower + "ChooseNumPanel/ByZuanShiBtn");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                s.RunUntil(() => false, 20);
                Assert.Equal(0, s.Servers.World.GetRole(bob.RoleID).MeiLi);

                // one rose from the bag
                ClickIcon(s, Flower + "ChooseNumPanel/ChooseGrid/1");
                s.Click(Flower + "ChooseNumPanel/SendBtn");
                Assert.True(s.RunUntil(() => s.Text(Flower + "MeiLiZhiLabel") == "2"));
                Assert.Equal(4, GoodsManager.GetTotalGoodsCountByID(2001));
                FlowerSendNoticeInfo notice = Peer.Proto<FlowerSendNoticeInfo>(bob.WaitFor(s, 10246));
                Assert.Equal("Alice", notice.roleName);
                Assert.Equal(1, notice.flowerNum);
                Assert.Equal(2, s.Servers.World.GetRole(bob.RoleID).MeiLi);
            }
        }

        [Fact]
        public void ProposalFromTheChatMenuMarriesBothOnceTheOtherAgrees()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MeetInChat(s, 2, a => a.Data.GoodsDataList.Add(Goods(902, 2301, 1))))
            {
                s.Click(Chat + "QiuHunBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_RequestMarry));
                Assert.Contains("Bobo", s.Text(Marry + "NameLabel2"));
                s.Click(Marry + "RequestBtn");

                // the other side is asked and agrees
                string[] asked = bob.WaitFor(s, 1064).fields;
                Assert.Equal(new string[] { "0", Global.Data.roleData.RoleID.ToString(), "Alice", "0" }, asked);
                bob.Game.SendData(string.Format("{0}:{1}:1", bob.RoleID, Global.Data.roleData.RoleID), 1061);
                Assert.True(s.RunUntil(() => null != MarrySystemUIManager.mMarriageData && MarrySystemUIManager.mMarriageData.byMarrytype > 0));
                Assert.Equal(0, GoodsManager.GetTotalGoodsCountByID(2301));
                Assert.True(Peer.Proto<MarriageData>(bob.WaitFor(s, 1065)).byMarrytype > 0);
                Assert.Equal(bob.RoleID, s.Servers.World.GetRole(Global.Data.roleData.RoleID).SpouseID);

                // the entrance's 缘分: the married view, and its 婚戒 tab the ring at its first grade
                OpenYuanFen(s);
                Assert.True(s.Find("UI Root/GUI_YUANFEN/MarryObj").activeSelf);
                s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindows_HunJieUI);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_HunJieUI));
                string ring = "1" + TMLocalization.Get("STR_JIE5086") + "0" + TMLocalization.Get("STR_XIN428");
                Assert.True(s.RunUntil(() => s.Text("UI Root/GUI_HunJieBraranoCheng/jieshuLb") == ring));
            }
        }

        private const string ProposalsUI = "UI Root/GUI_GETREQUESTMARRYLIST/";

        /// <summary>The hint queue's button of the proposals (求婚列表) clicked once it shows: its list opens.</summary>
        private static void OpenProposals(GameSession s)
        {
            Assert.True(s.RunUntil(() =>
            {
                for (int i = 1; i <= 5 && !s.IsOpen(E_UIWindows_Type.E_UIWindows_GetRequestMarryListUI); i++)
                {
                    GameObject hint = GameObject.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_" + i);
                    if (null != hint && hint.GetComponent<TMButton>().Label.text == TMLocalization.Get("STR_QIUHUNLIEBIAO158"))
                    {
                        s.Click("UI Root/GUI_HINTQUEUE/BotActivityBtn_" + i);
                    }
                }
                return s.IsOpen(E_UIWindows_Type.E_UIWindows_GetRequestMarryListUI);
            }));
        }

        [Fact]
        public void TheOthersProposalIsListedRefusedOnceAndTakenTheSecondTime()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MeetInChat(s, 2, a => { }))
            {
                int aliceID = Global.Data.roleData.RoleID;
                s.Servers.World.GetRole(bob.RoleID).Data.GoodsDataList.Add(Goods(902, 2301, 1));
                s.Click(Chat + "Close_Button");
                // the new-mail hint shows before the proposals' in their slot: the welcome mail read, the hint goes
                RankMailJobTests.ReadMail(s, s.Servers.World.GetRole(aliceID).Mails[0].MailID);
                s.Click("UI Root/GUI_GAMEMAIL/CloseBtn");
                for (int round = 0; round < 2; round++)
                {
                    // he proposes (as his proposal screen does): the hint, the list with him in it
                    bob.Game.SendData(string.Format("{0}:{1}", bob.RoleID, aliceID), 1060);
                    Assert.Equal("1", bob.WaitFor(s, 1060, e => e.fields[0] == "1" && s.Servers.World.GetRole(aliceID).MarryApplies.Count == 1).fields[0]);
                    OpenProposals(s);
                    string row = ProposalsUI + "HaveRequest/ScrollView/listBox/" + bob.RoleID;
                    Assert.True(s.RunUntil(() => s.Text(row + "/nameLb") == "Bobo"));

                    // the row's answer: the proposal screen, refused the first time, taken the second
                    s.Click(row + "/inviteBtn");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_RequestMarry));
                    s.Click(Marry + (round == 0 ? "CancelBtn" : "AgreeBtn"));
                    if (round == 0)
                    {
                        Assert.Equal("1", bob.WaitFor(s, 1064).fields[0]);
                        Assert.Empty(s.Servers.World.GetRole(aliceID).MarryApplies);
                        Assert.False(IsMarried());
                    }
                }
                Assert.True(s.RunUntil(IsMarried));
                Assert.True(Peer.Proto<MarriageData>(bob.WaitFor(s, 1065)).byMarrytype > 0);
                Assert.Equal(bob.RoleID, s.Servers.World.GetRole(aliceID).SpouseID);
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_GetRequestMarryListUI));
            }
        }

        private static bool IsMarried()
        {
            return null != MarrySystemUIManager.mMarriageData && MarrySystemUIManager.mMarriageData.byMarrytype > 0;
        }

        [Fact]
        public void ProposalBetweenTwoOfTheSameSideIsRefusedBeforeAnythingIsSent()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MeetInChat(s, 0, a => a.Data.GoodsDataList.Add(Goods(902, 2301, 1))))
            {
                s.Click(Chat + "QiuHunBtn");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_RequestMarry));
                Assert.True(s.Hints().Contains(TMLocalization.Get("STR_QIUHUNSHUANGFANGXINGBIE481")));
                s.RunUntil(() => false, 20);
                Assert.Empty(s.Servers.World.GetRole(bob.RoleID).MarryApplies);
                Assert.Equal(1, GoodsManager.GetTotalGoodsCountByID(2301));
            }
        }

        private const string Ring = "UI Root/GUI_HunJieBraranoCheng/";

        [Fact]
        public void RingRaisedFromItsTabWithStonesAndCoinsUntilTheCoinsRunShort()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = Married(s, a => { a.Data.Money1 = 200; a.Data.GoodsDataList.Add(Goods(903, 1401, 2)); }))
            {
                OpenYuanFen(s);
                s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindows_HunJieUI);
                Assert.True(s.RunUntil(() => null != GameObject.Find(Ring + "NeedItemObj/GoodIcon(Clone)")));
                Assert.Equal("2/1", s.Text(Ring + "NeedItemObj/GoodIcon(Clone)/GoodsNum"));
                Assert.Equal("[ffffff]100[-]", s.Text(Ring + "CostGlodNum_Label"));

                // a stone and a hundred coins a time: half a heart, then the first heart
                s.Click(Ring + "UP_Button");
                Assert.True(s.RunUntil(() => s.Text(Ring + "ProgressBarNum_Label") == "50/100"));
                Assert.Null(GameObject.Find(Ring + "BaoJiSpr") ?? GameObject.Find(Ring + "ModalItem") ?? GameObject.Find(Ring + "JiaChengUI/ItemAddAttr"));
                s.RunUntil(() => false, 20);
                s.Click(Ring + "UP_Button");
                string ring = "1" + TMLocalization.Get("STR_JIE5086") + "1" + TMLocalization.Get("STR_XIN428");
                Assert.True(s.RunUntil(() => s.Text(Ring + "jieshuLb") == ring));
                Assert.Equal(0, GoodsManager.GetTotalGoodsCountByID(1401));
                Assert.Equal(0, Global.Data.roleData.Money1);

                // no coins left: the guide to gold, nothing sent
                s.RunUntil(() => false, 20);
                s.Click(Ring + "UP_Button");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                s.RunUntil(() => false, 20);
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                Assert.Equal(1, alice.RingHeart);
                Assert.Equal(0, alice.RingExp);
            }
        }

        private const string Party = "UI Root/GUI_WeddingParty/";

        /// <summary>The wedding party's tab of that name (the tabs' objects have one name).</summary>
        private static void ClickPartyTab(GameSession s, string key)
        {
            foreach (Transform tab in s.Find(Party + "tabGrid").transform)
            {
                if (tab.Find("tabName").GetComponent<UILabel>().text == TMLocalization.Get(key))
                {
                    Assert.True(HostSettings.Click(tab.Find("tabBtn").gameObject));
                    EngineLoop.Tick();
                }
            }
        }

        private static bool BookingShown(GameSession s)
        {
            return s.Find("UI Root/GUI_WeddingParty").transform.Find("rightBottomBtn").gameObject.activeSelf;
        }

        [Fact]
        public void WeddingPartyBookedFromYuanFenTakesItsCostAndTellsTheSpouseButNotOneBeyondTheDiamondsNorASecond()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = Married(s, a => a.Data.Gold = 300))
            {
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                OpenYuanFen(s);
                s.Click("UI Root/GUI_YUANFEN/JuBanWeddingPartyBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_WeddingParty));

                // the luxury one costs 520 diamonds and she has none: the guide to diamonds, nothing sent
                ClickPartyTab(s, "STR_WeddingParty_HaoHuaWeddingPartyTabName");
                Assert.True(s.RunUntil(() => s.Text(Party + "costLabel") == "520" && BookingShown(s)));
                s.Click(Party + "rightBottomBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));

                // the rich one for 200 bound diamonds, once confirmed; the spouse's marriage tells of it too
                ClickPartyTab(s, "STR_WeddingParty_FengShengWeddingPartyTabName");
                Assert.True(s.RunUntil(() => s.Text(Party + "costLabel") == "200" && BookingShown(s)));
                s.Click(Party + "rightBottomBtn");
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.RunUntil(() => !BookingShown(s)));
                Assert.Equal(100, Global.Data.roleData.Gold);
                Assert.Equal((int)WeddingPartyType.RICH, MarrySystemUIManager.mMarriageData.HunYanStartDay % 10);
                Assert.Equal(MarrySystemUIManager.mMarriageData.HunYanStartDay, Peer.Proto<MarriageData>(bob.WaitFor(s, 1065, e => 0 != Peer.Proto<MarriageData>(e).HunYanStartDay)).HunYanStartDay);

                // another one is refused before anything is sent
                ClickPartyTab(s, "STR_WeddingParty_PuTongWeddingPartyTabName");
                Assert.True(s.RunUntil(() => s.Text(Party + "costLabel") == "100000" && BookingShown(s)));
                s.Click(Party + "rightBottomBtn");
                Assert.True(s.Hints().Contains(TMLocalization.Get("STR_YIJINGYUDINGGUOHUN470")));
                Assert.Null(GameObject.Find("UI Root/GUI_CommonMessageTMNew"));

                // a guest's view, from the activity list's 豪华婚宴: the joins left today
                s.Click(Party + "closeBtn");
                s.Click("UI Root/GUI_YUANFEN/CloseBtn");
                s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
                s.Click("UI Root/GUI_ACTIVITYBASEUI/RightGrid/ActivityTab3201/ActivityContentBg");
                Assert.True(s.RunUntil(() => s.Text(Party + "canJoinNumValue") == "5"));
                Assert.Equal(TMLocalization.Get("STR_WeddingParty_TakePartName"), s.Text(Party + "weddingPartyName"));
                Assert.Equal(100, alice.Data.Gold);
            }
        }

        private const string RedBags = "UI Root/GUI_REDBAGLIST/";
        private const string RedBagSend = "UI Root/GUI_REDBAGSEND/";
        private const string RedBagItem = "UI Root/GUI_REDBAGITEM/";

        [Fact]
        public void GuildRedPacketFromTheHallIsGrabbedByTheOtherWhoseOneTheSenderGrabsButNotOneBeyondHerDiamonds()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = InOneGuild(s, a => a.Data.UserMoney = 15))
            {
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                RoleState b = s.Servers.World.GetRole(bob.RoleID);
                OpenGuildHall(s);
                s.Click("UI Root/GUI_FightTeamHouseNew/RedBagIconBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_RedBagUI));

                // the least it takes, ten diamonds, as two packets of gold coins
                s.Click(RedBags + "BtnSend");
                Assert.Equal("10", s.Text(RedBagSend + "labelNameNum"));
                Assert.Equal("10000", s.Text(RedBagSend + "labelGoldNum"));
                s.Click(RedBagSend + "AddNumBtn");
                s.Click(RedBagSend + "BtnSend");
                Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_RedBagSendUI) && null != GameObject.Find(RedBags + "RedBagGrid/1")));
                Assert.Equal(5, alice.Data.UserMoney);

                // the other one grabs half of it
                long money = b.Data.Money1;
                bob.Game.SpriteOpenHongBaoCmd(1, 2);
                Assert.Equal(5000, Peer.Proto<RedPacketPickData>(bob.WaitFor(s, 1423)).RoleMyData.PickMoneyCount);
                Assert.Equal(money + 5000, b.Data.Money1);

                // his packet: she grabs it, all of it hers
                bob.Game.SpriteChaXunJiLuCmd(new SendRedPacket() { RedPacketType = 2, MoneyType = 1, TotalMoneyCount = 20, PacketCount = 1, LuckyTxt = "Bobo" });
                Assert.Equal("0", bob.WaitFor(s, 1420).fields[0]);
                s.Click(RedBags + "BtnRefresh");
                Assert.True(s.RunUntil(() => null != GameObject.Find(RedBags + "RedBagGrid/2")));
                money = Global.Data.roleData.Money1;
                s.Click(RedBags + "RedBagGrid/2/BtnRob");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_RedBagItemUI)));
                Assert.Equal("Bobo", s.Text(RedBagItem + "ClosePanel/CloseBtnLabel"));
                s.Click(RedBagItem + "ClosePanel/BtnRob");
                Assert.True(s.RunUntil(() => null != GameObject.Find(RedBagItem + "OpenPanel")));
                Assert.Equal("20000", s.Text(RedBagItem + "OpenPanel/TotalLabel"));
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == money + 20000));

                // five diamonds left: another packet is refused before it is sent
                s.Click(RedBagItem + "OnClickClose");
                s.Click(RedBags + "BtnSend");
                s.Click(RedBagSend + "BtnSend");
                Assert.True(s.Hints().Contains(TMLocalization.Get("STR_ZUANSHIBUZU2988")));
                s.RunUntil(() => false, 20);
                Assert.Equal(5, alice.Data.UserMoney);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_RedBagSendUI));
            }
        }
    }
}
