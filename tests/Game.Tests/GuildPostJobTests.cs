using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using Guild = GameServer.Guild;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Guild posts appointed from the member list's menu (战盟管理), the appointee told his post (330).
    /// </summary>
    public class GuildPostJobTests
    {
        private const string Members = "UI Root/FightTeamRolesUI/";

        /// <summary>The member list's row of the role named name.</summary>
        private static Transform Row(GameSession s, string name)
        {
            Transform row = null;
            Assert.True(s.RunUntil(() => null != (row = SocialJobTests.Rows(s, Members + "ScrollView/RolesGrid").Find(r => r.Find("Lbl_PlayerName").GetComponent<UILabel>().text == name))));
            return row;
        }

        /// <summary>The entry's path (FightTeamManagerLogic.TipsLookType) in the menu of the member's row, after a click on the row.</summary>
        private static string Menu(GameSession s, string name, FightTeamManagerLogic.TipsLookType entry)
        {
            Assert.True(HostSettings.Click(Row(s, name).gameObject));
            return Members + "MenuUI/Grid/Item_" + (int)entry;
        }

        [Fact]
        public void TheLeaderAppointsAViceLeaderWhoGetsTheDividendSwitchAndIsOfferedTheLeadership()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a =>
            {
                // Alice leads the guild Bob founded, he is a member
                Guild g = s.Servers.World.GetGuild(a.Data.Faction);
                RoleState b = s.Servers.World.GetRole(g.LeaderRoleID);
                g.LeaderRoleID = a.RoleID;
                g.Members[a.RoleID] = a.Data.BHZhiWu = 1;
                g.Members[b.RoleID] = b.Data.BHZhiWu = 5;
            }))
            {
                int bhid = Global.Data.roleData.Faction;
                MarryRedBagJobTests.OpenGuildHall(s);
                s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindows_FightTeamManager);

                // her list shows his new post, he is told it
                s.Click(Menu(s, "Bobo", FightTeamManagerLogic.TipsLookType.RenFuMengZhu));
                Assert.Equal(bob.RoleID + ":" + bhid + ":2", string.Join(":", bob.WaitFor(s, 330).fields));
                Assert.True(s.RunUntil(() => Row(s, "Bobo").Find("Lbl_Job").GetComponent<UILabel>().text == TMLocalization.Get("STR_FUMENGZHU3232")));

                // the vice leader's menu offers the leadership; she hands it over and is told her own post
                Assert.NotNull(GameObject.Find(Menu(s, "Bobo", FightTeamManagerLogic.TipsLookType.JiangMengZhong)));
                s.Click(Members + "MenuUI/Grid/Item_" + (int)FightTeamManagerLogic.TipsLookType.ZhuanMengZhu);
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.RunUntil(() => Global.Data.roleData.BHZhiWu == 5));

                // he, now leading, makes her vice leader: her hall shows the dividend switch, no new login
                bob.Game.SpriteUpdateBHMemberZhiWu(bhid, Global.Data.roleData.RoleID, 2);
                Assert.True(s.RunUntil(() => Global.Data.roleData.BHZhiWu == 2));
                // her open member list shows her new post (its rows built again)
                Assert.True(s.RunUntil(() => SocialJobTests.Rows(s, Members + "ScrollView/RolesGrid").Exists(r => r.Find("Lbl_PlayerName").GetComponent<UILabel>().text == Global.Data.roleData.RoleName
                    && r.Find("Lbl_Job").GetComponent<UILabel>().text == TMLocalization.Get("STR_FUMENGZHU3232"))));
                MarryRedBagJobTests.OpenGuildHall(s);
                Assert.True(s.RunUntil(() => null != GameObject.Find("UI Root/GUI_FightTeamHouseNew/Right/FenHongBtn")));
            }
        }
    }
}
