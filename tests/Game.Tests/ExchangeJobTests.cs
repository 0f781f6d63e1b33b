using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Trade between two players face to face (goods exchange, 171): Alice (the session's client, by clicks) asks
    /// Bob (a second player) from the chat's role menu; refused once, accepted the second time, each puts in what
    /// he gives (her sword from the trade's bag, his gold), both confirm and the goods change hands.
    /// </summary>
    public class ExchangeJobTests
    {
        private const string Chat = "UI Root/GUI_CHATUI/";
        private const string Trade = "UI Root/GUI_P2PTRADE/";

        /// <summary>Bob's last trade message of a type (the fields: result, actor, other, type).</summary>
        private static string[] Told(GameSession s, Peer bob, string type)
        {
            return bob.WaitFor(s, 171, e => e.fields[3] == type).fields;
        }

        /// <summary>Alice taps Bob's head in the chat and asks him to trade.</summary>
        private static void AskToTrade(GameSession s, Peer bob)
        {
            s.Click(Chat + "TextList/" + bob.RoleID + "/Icon");
            s.Click(Chat + "JiaoYiBtn");
        }

        [Fact]
        public void BothPutInAndConfirmAndTheSwordAndTheGoldChangeHandsAfterARefusal()
        {
            using (GameSession s = new GameSession())
            {
                // Alice with a sword, Bob with 1000 gold, on the same map; Bob says hello on the map channel
                Assert.True(s.Login("alice"));
                Assert.True(s.CreateRole("Alice", 0));
                RoleState alice = s.Servers.World.FindRoleByName("Alice");
                using (Peer bob = Peer.Enter(s, "bob", "Bobo"))
                {
                    RoleState b = s.Servers.World.GetRole(bob.RoleID);
                    b.Data.Money1 = 1000;
                    s.StopClient();
                    alice.Data.GoodsDataList.Add(new GoodsData() { Id = 9002, GoodsID = 1105, GCount = 1, BagIndex = 11, nIdentified = 1, Props = string.Empty, Jewellist = string.Empty });
                    SocialJobTests.Reenter(s, "alice", alice.RoleID);
                    long gold = Global.Data.roleData.Money1;
                    Assert.True(s.RunUntil(() => Global.Data.OtherRoles.ContainsKey(bob.RoleID)));
                    s.Click("UI Root/GUI_MainUI/ChatBox");
                    bob.Game.SpriteSendChat((int)ENUM_ChatChannel.Map, "Bobo", string.Empty, "hello");
                    Assert.True(s.RunUntil(() => null != GameObject.Find(Chat + "TextList/" + bob.RoleID)));

                    // asked and refused
                    AskToTrade(s, bob);
                    string first = Told(s, bob, "1")[0];
                    bob.Game.SpriteGoodsExchange(alice.RoleID, 2, int.Parse(first));
                    Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_DUIFANGJUJUEHENI4230"))));
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_P2PTrade));

                    // asked again and accepted: the trade opens on Bob
                    AskToTrade(s, bob);
                    int id = int.Parse(bob.WaitFor(s, 171, e => e.fields[3] == "1" && e.fields[0] != first).fields[0]);
                    bob.Game.SpriteGoodsExchange(alice.RoleID, 3, id);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_P2PTrade)));
                    Assert.Contains("Bobo", s.Text(Trade + "OtherName"));

                    // her sword from the trade's bag, his 500 gold
                    UICamera.Notify(EquipJobTests.Icon(s, Trade + "GUI_COMMONBACKPACK/GoodsGrid", 1105).gameObject, "OnClick", null);
                    string putIn = "UI Root/GUI_GOODICONTIPNEW/GEquipTipsPart(Clone)/Menus/FangruIcon";
                    Assert.True(s.RunUntil(() => null != GameObject.Find(putIn)));
                    s.Click(putIn);
                    Assert.True(s.RunUntil(() => null != PetJobTests.IconUnder(s, Trade + "MyGoodsGrid")));
                    Assert.Equal(1105, PetJobTests.IconUnder(s, Trade + "MyGoodsGrid").goodsData.GoodsID);
                    Assert.Null(GoodsManager.GetGoodsDataByDbID(9002));
                    bob.Game.SpriteGoodsExchange(alice.RoleID, 7, id, 500);
                    Assert.True(s.RunUntil(() => "500" == s.Text(Trade + "OtherMoney")));

                    // both confirm: the trade closes, the sword is Bob's, the gold Alice's
                    s.Click(Trade + "SureBtn");
                    Assert.True(s.RunUntil(() => s.Find(Trade + "MyDone").activeSelf));
                    bob.Game.SpriteGoodsExchange(alice.RoleID, 9, id);
                    Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_P2PTrade) && gold + 500 == Global.Data.roleData.Money1));
                    Assert.Contains(TMLocalization.Get("STR_WANCHENGJIAOYI4217"), s.Hints());
                    Assert.Equal("0", Told(s, bob, "11")[0]);
                    Assert.Null(alice.Data.GoodsDataList.Find(g => g.Id == 9002));
                    Assert.NotNull(b.Data.GoodsDataList.Find(g => g.Id == 9002));
                    Assert.Equal(500, b.Data.Money1);
                    Assert.Equal(gold + 500, alice.Data.Money1);
                }
            }
        }

        [Fact]
        public void ATradeFailingOnTheAskersGoldShowsHerHintAndEndsTheTrade()
        {
            using (GameSession s = new GameSession())
            {
                // Alice with 1000 gold asks Bob, he accepts; she puts in 500
                Assert.True(s.Login("alice"));
                Assert.True(s.CreateRole("Alice", 0));
                RoleState alice = s.Servers.World.FindRoleByName("Alice");
                using (Peer bob = Peer.Enter(s, "bob", "Bobo"))
                {
                    s.StopClient();
                    alice.Data.Money1 = 1000;
                    SocialJobTests.Reenter(s, "alice", alice.RoleID);
                    Assert.True(s.RunUntil(() => Global.Data.OtherRoles.ContainsKey(bob.RoleID)));
                    s.Click("UI Root/GUI_MainUI/ChatBox");
                    bob.Game.SpriteSendChat((int)ENUM_ChatChannel.Map, "Bobo", string.Empty, "hello");
                    Assert.True(s.RunUntil(() => null != GameObject.Find(Chat + "TextList/" + bob.RoleID)));
                    AskToTrade(s, bob);
                    int id = int.Parse(Told(s, bob, "1")[0]);
                    bob.Game.SpriteGoodsExchange(alice.RoleID, 3, id);
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_P2PTrade)));
                    s.Type(Trade + "MoneyInput", "500");
                    Assert.True(s.RunUntil(() => 500 == Global.Data.ExchangeDataItem.RequestMoney));

                    // she spends gold before both confirm: the trade fails on her gold (-2)
                    alice.Data.Money1 = 100;
                    s.Click(Trade + "SureBtn");
                    Assert.True(s.RunUntil(() => s.Find(Trade + "MyDone").activeSelf));
                    bob.Game.SpriteGoodsExchange(alice.RoleID, 9, id);
                    Assert.Equal("-2", Told(s, bob, "11")[0]);
                    Assert.True(s.RunUntil(() => !s.IsOpen(E_UIWindows_Type.E_UIWindows_P2PTrade)));
                    Assert.Contains(TMLocalization.Get("STR_JIAOYISHIBAININDE4223"), s.Hints());
                    Assert.DoesNotContain(TMLocalization.Get("STR_DUIFANGMUQIANYOUJIAO4205"), s.Hints());
                    Assert.Equal(-1, Global.Data.ExchangeID);
                    Assert.Equal(100, alice.Data.Money1);
                }
            }
        }
    }
}
