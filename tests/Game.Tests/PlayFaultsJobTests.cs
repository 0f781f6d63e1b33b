using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Faults seen in play: the power banner on a swap of swords; a guild's applications made while its
    /// leader was away, in her list when she enters; the task box's guild-daily row walking to the keeper (NPC 232).
    /// </summary>
    public class PlayFaultsJobTests
    {
        /// <summary>The player's role, given the level and bound diamonds it needs, founds a guild of that name.</summary>
        internal static void FoundOwnGuild(GameSession s, RoleState me, string name)
        {
            MarryRedBagJobTests.Reenter(s, me, a =>
            {
                a.Data.Level = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedLevel", 0);
                a.Data.Gold = s.Servers.World.Tables.GetParamInt("CreateBangHuiNeedTongQian", 0);
            });
            GameInstance.Game.SpriteCreateBangHui(name, string.Empty);
            Assert.True(s.RunUntil(() => Global.Data.roleData.Faction > 0));
        }

        [Fact]
        public void TheBannerOnASwapShowsTheChangeOfTheSwap()
        {
            using (GameSession s = new GameSession())
            {
                // 青铜剑 (1106) worn over 新手之剑 (92 -> 137), then 新手之剑 worn back: taken off, then put on
                GrowthStatesJobTests.NewRole(s, "Swapper");
                GrowthStatesJobTests.SetLevel(s, "升级到等级", 10);
                GrowthStatesJobTests.GiveGoods(s, 1106, 1);
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 1106, ComposeJobTests.Tip + "Menus/BtnPeiDai");
                Assert.True(s.RunUntil(() => 137 == Global.Data.roleData.CombatForce));
                s.Click("UI Root/GUI_NEWBACKPACK/CloseBtn");
                ComposeJobTests.ClickTip(s, ComposeJobTests.BagGrid, 1101, ComposeJobTests.Tip + "Menus/BtnPeiDai");
                Assert.True(s.RunUntil(() => 92 == Global.Data.roleData.CombatForce));
                Assert.Equal("-45", s.Text("UI Root/GUI_ZHANLIUP/Lbl_ZhanDouLiDown"));
            }
        }

        [Fact]
        public void ApplicationsMadeWhileTheLeaderWasAwayAreInHerListWhenSheEnters()
        {
            using (GameSession s = new GameSession())
            {
                // Alice founds Knights, which checks its applications; Bob applies while she is away
                Assert.True(s.Login("alice"));
                Assert.True(s.CreateRole("Alice", 0));
                using (Peer bob = Peer.Enter(s, "bob", "Bobo"))
                {
                    RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                    FoundOwnGuild(s, alice, "Knights");
                    int bhid = Global.Data.roleData.Faction;
                    MarryRedBagJobTests.Reenter(s, alice, a =>
                    {
                        s.Servers.World.GetGuild(bhid).IsVerify = 1;
                        bob.Game.SpriteApplyToBHMember(bhid, "Knights");
                        Assert.Equal(0, Peer.Proto<BangHuiApplyRet_2_client>(bob.WaitFor(s, 302)).RetCode);
                    });

                    // her hall's members, 申请名单: his row
                    MarryRedBagJobTests.OpenGuildHall(s);
                    s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindows_FightTeamManager);
                    s.Click("UI Root/FightTeamRolesUI/Btn_ApplayList");
                    List<Transform> rows = null;
                    Assert.True(s.RunUntil(() => 1 == (rows = SocialJobTests.Rows(s, "UI Root/FightTeamRolesUI/FightTeamApplyListUI/HaveApplyRequest/ScrollView/ApplyGrid")).Count));
                    Assert.Equal("Bobo", rows[0].GetComponent<FightTeamEventItem>().Lbl_MemberName.text);
                }
            }
        }

        [Fact]
        public void TheTaskBoxsGuildDailyRowWalksToTheKeeperWhoOffersIt()
        {
            using (GameSession s = new GameSession())
            using (Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                // no guild daily held: the row walks to NPC 232, the guild dailies' keeper, whose dialog offers it
                const string Row = "MainGame/NewStage/GUI_MAINLEFTBOX/C|ZhanMengRiCHangTaskInfo";
                Assert.True(s.RunUntil(() => s.Find(Row).activeInHierarchy));
                s.Click(Row);
                Assert.Equal(232, Global.Data.TargetNpcID);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_NPCDialogUI), 1200));
                Assert.Equal("战盟管理员", s.Text("UI Root/GUI_NPCDIALOG/Name_Lbl"));
                Assert.Equal("战盟日常", s.Text("UI Root/GUI_NPCDIALOG/Grid/0/Title_Lbl"));
            }
        }
    }
}
