using System.Collections.Generic;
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
    /// The guild's screens behind the guild hall (the entrance's 战盟 with a guild) and its tabs, for a member
    /// of the guild another player founded, against the servers' stand-in.
    /// </summary>
    public class GuildJobTests
    {
        private const string Hall = "UI Root/GUI_FightTeamHouseNew/";
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem";
        private const string Donate = "UI Root/GUI_FightTeamDonate/";

        /// <summary>The events listed in the hall (rows holding a text; the date lines hold none).</summary>
        private static List<string> HallEvents(GameSession s)
        {
            List<string> events = new List<string>();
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

                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_FightTeamDonate);
                Assert.True(s.RunUntil(() => s.Text(Donate + "Lbl_JuanXian_Count/0") == "0/2"));
                Assert.Equal("5000", s.Text(Donate + "Lbl_JuanXian_1"));
                Assert.Equal("1000", s.Text(Donate + "Lbl_Gift_Count_1"));

                // gold coins: the guild's funds and the first box's thousand are there
                s.Click(Donate + "Btn_JuanXian_1");
                Assert.True(s.RunUntil(() => s.Text(Donate + "Lbl_JuanXian_Count/0") == "1/2"));
                Assert.Equal(1000, alice.Data.Money1);
                bob.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);
                Assert.Equal(1000, Peer.Proto<BangHuiDetailData>(bob.WaitFor(s, 298)).TotalMoney);

                // the coins left are short of another donation: nothing is sent
                s.Click(Donate + "Btn_JuanXian_1");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"))));
                s.RunUntil(() => false, 20);
                Assert.Equal(1000, alice.Data.Money1);
                Assert.Equal("1/2", s.Text(Donate + "Lbl_JuanXian_Count/0"));

                // the first box: its potions, once
                s.Click(Donate + "Spr_Gift_1");
                Assert.True(s.RunUntil(() => !s.Find(Donate + "Spr_Gift_1").GetComponent<BoxCollider>().enabled));
                Assert.Equal(15, GoodsManager.GetTotalGoodsCountByID(1001));

                // the hall lists the donation too
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindows_FightTeamHouse);
                Assert.True(s.RunUntil(() => HallEvents(s).Count == 3));
            }
        }

        private const string HuZhu = "UI Root/GUI_FightHuZhu/";
        private const string ChangeYunShi = "UI Root/GUI_FightChangeYunShi/";

        [Fact]
        public void FortuneChangedFromTheSharingTabRisesOnceADayAndTheOtherMemberSeesIt()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                MarryRedBagJobTests.OpenGuildHall(s);
                s.Click(Tabs + (int)E_UIWindows_Type.E_UIWindow_FightTeamHuZhu);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FightTeamHuZhu));
                Assert.Contains("平", s.Text(HuZhu + "lblLeft/0"));
                Assert.Equal("0/3", s.Text(HuZhu + "lblRight/0"));

                // the first change is free
                s.Click(HuZhu + "Btn_change");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FightTeamChangeYunShi));
                Assert.Equal("平", s.Text(ChangeYunShi + "name"));
                s.Click(ChangeYunShi + "BtnApply");
                Assert.True(s.RunUntil(() => s.Text(ChangeYunShi + "name") == "小吉"));
                Assert.Contains("小吉", s.Text(HuZhu + "lblLeft/0"));
                bob.Game.SpriteGetBangHuiYunShiShareData();
                List<BangHuiRoleLuckShareData> fortunes = Peer.Proto<List<BangHuiRoleLuckShareData>>(bob.WaitFor(s, 1462));
                Assert.Equal(1, fortunes.Find(f => f.RoleName == "Alice").YunShi);

                // one change a day: a second is refused before the window opens
                s.Click(ChangeYunShi + "btnClose");
                s.Click(HuZhu + "Btn_change");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_FightTeamChangeYunShi));
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_JINRIGENGGAIYUNSHI5913"))));
            }
        }
    }
}
