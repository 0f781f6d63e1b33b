using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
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
        private const string PartyList = "UI Root/GUI_WEDDINGPARTYLIST/";

        [Fact]
        public void TheWeddingNpcListsTodaysPartyOfTheOthersAndTakesTheGuestOncePerParty()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("w1"));
                Assert.True(s.CreateRole("Alice", 0));
                using (Peer bob = Peer.Enter(s, "w2", "Bobo"))
                using (Peer carol = Peer.Enter(s, "w3", "Carol"))
                {
                    // Bobo and Carol, married, book today's plain party
                    RoleState b = s.Servers.World.GetRole(bob.RoleID);
                    RoleState c = s.Servers.World.GetRole(carol.RoleID);
                    b.SpouseID = c.RoleID;
                    c.SpouseID = b.RoleID;
                    b.Marriage = new MarriageData() { byMarrytype = 1, nRingID = 2301 };
                    c.Marriage = new MarriageData() { byMarrytype = 2, nRingID = 2301 };
                    b.Data.Money1 = 100000;
                    bob.Game.SendData("1", 1055);
                    Assert.Equal("1", bob.WaitFor(s, 1055).fields[0]);

                    // a tap on the party's NPC: the list of today's parties
                    GSprite npc = null;
                    Assert.True(s.RunUntil(() => null != (npc = ObjectsManager.FindSprite(World.NPCRoleIDBase + 5))));
                    s.Click("SceneObjects/NPC" + npc.RoleID);
                    string row = PartyList + "PartyGrid/" + bob.RoleID + "/";
                    Assert.True(s.RunUntil(() => s.Text(row + "ManName_Lbl") == "Bobo"));
                    Assert.Equal("Carol", s.Text(row + "WoManName_Lbl"));
                    Assert.Equal(WeddingPartyManager.GetWeddingTypeName(1), s.Text(row + "Type_Lbl"));
                    Assert.Equal("0/1", s.Text(row + "MyJoin_Lbl"));
                    Assert.Equal("0/50", s.Text(row + "PartyJoin_Lbl"));
                    Assert.Equal("0/5", s.Text(PartyList + "JoinCount_Lbl"));

                    // she joins: counted for her and the party
                    s.Click(row + "JoinBtn");
                    Assert.True(s.RunUntil(() => s.Text(PartyList + "JoinCount_Lbl") == "1/5"));
                    Assert.Equal("1/1", s.Text(row + "MyJoin_Lbl"));
                    Assert.Equal("1/50", s.Text(row + "PartyJoin_Lbl"));

                    // once a party
                    s.Click(row + "JoinBtn");
                    Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_WeddingParty_ErrorTip_ZeroPartyJoinCount"))));
                    Assert.Equal("1/5", s.Text(PartyList + "JoinCount_Lbl"));
                }
            }
        }
    }
}
