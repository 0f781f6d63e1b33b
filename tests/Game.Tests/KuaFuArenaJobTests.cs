using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The merged servers' events (their tabs from MergeActivityTab.xml, refused before the merge; after it the Roland
    /// contest's award for the castle's lord and the login gift of each day since the merge, each taken once), the
    /// cross-server abyss's window (entered while the play is open), the guild arena's matching (signed up, made ready,
    /// the fight's result), all opened from the main screen's task box, and
    /// the arena against the servers' stand-in, from the main screen's entrance: the role's rank and the rivals it
    /// may challenge, a challenge taking it to the arena's map, the stand-in's console command ending the fight, the
    /// result with both players and the new ranks, back to the city; the rank's daily award; refused once the day's free
    /// challenges are used.
    /// </summary>
    public class KuaFuArenaJobTests
    {
        private const string Arena = "UI Root/GUI_JINGJICHANG/";
        private const string JieSuan = "UI Root/GUI_COPYJIESUAN/";
        private const string Award = "UI Root/GUI_JINGJICHANGAWARD/";
        private const string KuaFu = "UI Root/GUI_KUAFUMAINUI/";
        private const string Match = "UI Root/GUI_FightTeamMatchUI/";
        private const string HeFu = "UI Root/GUI_HeFuHuoDongMainUI/BtnGrid/BtnItem";
        private const string HeFuPage = "UI Root/GUI_HEFUHUODONGDENGLUANDLUOLAN/ItemGrid";
        /// <summary>The first row's claim button (the rows are copies of one named row).</summary>
        private const string HeFuFirstClaim = HeFuPage + "/ItemRewardPrefab/GetRewardBtn";

        private static int Count(RoleState role, int goodsID)
        {
            int count = 0;
            foreach (Server.Data.GoodsData gd in role.Data.GoodsDataList)
            {
                count += gd.GoodsID == goodsID ? gd.GCount : 0;
            }
            return count;
        }

        /// <summary>A new role at level 30 (the arena's), set on the server while offline, back in the game.</summary>
        internal static RoleState Fighter(GameSession s, string name)
        {
            Assert.True(s.Login(name));
            Assert.True(s.CreateRole(name, 0));
            RoleState role = s.Servers.World.FindRoleByName(name);
            s.StopClient();
            role.Data.Level = 30;
            s.StartClient();
            Assert.True(s.Login(name));
            s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
            Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
            return role;
        }

        internal static void OpenArena(GameSession s)
        {
            s.OpenEntrance();
            s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JingJi");
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_JingJiChang) && null != UnityEngine.GameObject.Find(Arena + "ChallengeNum")));
        }

        [Fact]
        public void TheAbyssIsEnteredFromItsWindowOnlyWhileTheCrossServerPlayIsOpen()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("diver"));
                Assert.True(s.CreateRole("Diver", 0));

                // closed by the operators: the task box's abyss task opens the window, entering is refused
                s.Servers.World.KuaFuOpen = false;
                s.ClickBranchTask(3);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_KuaFuMain) && null != KuaFuMainUILogic.kuaFuCondition && !KuaFuMainUILogic.kuaFuCondition.OperationsKuaFuIsOpen));
                s.Click(KuaFu + "KuaFuZhanTipsBtnEnter");
                Assert.Contains(TMLocalization.Get("STR_WEIMIANPENGZHUANGTIAOJIAN2015"), s.Hints());
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_DeepMineMap));
                s.Click(KuaFu + "KuaFuZhanTipsClose");

                // open today: the window names the abyss's servers, entering opens the abyss's map
                s.Servers.World.KuaFuOpen = true;
                s.ClickBranchTask(3);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_KuaFuMain) && KuaFuMainUILogic.kuaFuCondition.OperationsKuaFuIsOpen));
                s.Click(KuaFu + "KuaFuZhanTipsBtnEnter");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_DeepMineMap)));
            }
        }

        [Fact]
        public void TheGuildArenaMatchesTheSignedUpRoleWhoseReadinessTakesItToTheFightAndItsResult()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("leaguer"));
                Assert.True(s.CreateRole("Leaguer", 2));
                RoleState role = s.Servers.World.FindRoleByName("Leaguer");

                // signed up from the task box's guild-arena task: matched at once, both sides to make ready
                s.ClickBranchTask(4);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamArenaUI)));
                s.Click("UI Root/GUI_FIGHTTEAMARENA/SignBtn");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_MatchFight)));
                Assert.Equal("Leaguer", s.Text(Match + "BlueGrid/" + role.RoleID + "/NameLabel"));
                Assert.Equal(GameServer.World.LeagueRivalName, s.Text(Match + "RedGrid/" + (-role.RoleID) + "/NameLabel"));
                Assert.Null(UnityEngine.GameObject.Find(Match + "Head"));

                // ready: into the guild arena's field; the stand-in's command ends the fight, its result shows the win
                s.Click(Match + "Ready");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == GameServer.World.LeagueArenaMapCode && role.InMap));
                Assert.Equal("ended", s.Servers.World.Command("end Leaguer win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FightTeamPKResultUI)));
                Assert.Equal("1", s.Text("UI Root/GUI_FightTeamPKResultUI/MyRank"));
                Assert.True(s.Find("UI Root/GUI_FightTeamPKResultUI/shengli1").activeSelf);
                Assert.Null(UnityEngine.GameObject.Find("UI Root/GUI_FightTeamPKResultUI/shibai1"));

                // leaving takes the role back to the city; a later battle in the abyss's temple leaves back to the abyss
                s.Click("UI Root/GUI_FightTeamPKResultUI/CopyButton1");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                KuaFuActivityJobTests.ToAbyss(s, role);
                KuaFuActivityJobTests.OpenCard(s, 3801);
                s.Click("UI Root/GUI_ACTIVITYHUANYINGSIYUAN/BtnEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2019 && role.InMap));
                Assert.Equal("ended", s.Servers.World.Command("end Leaguer win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TieXueJieSuanUI)));
                s.Click("UI Root/GUI_TieXueJieSuanUI/ExitBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2018 && role.InMap));
            }
        }

        [Fact]
        public void ARivalIsChallengedInTheArenaAndTheWinTakesItsRank()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("holder"));
                Assert.True(s.CreateRole("Holder", 1));
                RoleState holder = s.Servers.World.FindRoleByName("Holder");
                s.Servers.World.JingJiRanks.Add(holder.RoleID);
                s.StopClient();
                s.StartClient();
                RoleState role = Fighter(s, "Climber");

                // second on the list, the holder of the first place to challenge, five free challenges
                OpenArena(s);
                Assert.Equal("2", s.Text(Arena + "MyRank"));
                Assert.Equal("5/5", s.Text(Arena + "ChallengeNum"));
                Assert.Equal("Holder", s.Text(Arena + "Challenger0/Name"));
                Assert.Equal("1", s.Text(Arena + "Challenger0/Rank"));
                s.Click(Arena + "Challenger0/BtnChallenge");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == GameServer.World.ArenaMapCode && role.InMap));
                // the start's countdown, then the fight's panel
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JingJiChangInfo), 1200));
                Assert.Equal(1, role.JingJiUsedNum);

                // won: the result names both sides with their new ranks, leaving goes back to the city's arena
                Assert.Equal("ended", s.Servers.World.Command("end Climber win"));
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic), 1200));
                Assert.Equal("Climber", s.Text(JieSuan + "PlayerOne/Name_Lbl"));
                Assert.Equal("1", s.Text(JieSuan + "PlayerOne/Rank_Lbl"));
                Assert.Equal("Holder", s.Text(JieSuan + "PlayerTwo/Name_Lbl"));
                Assert.Equal("2", s.Text(JieSuan + "PlayerTwo/Rank_Lbl"));
                Assert.Equal("+1", s.Text(JieSuan + "RankChange_Lbl"));
                s.Click(JieSuan + "CenterBtn");
                Assert.True(s.RunUntil(() => null != MsgBoxUILogic.Current && MsgBoxUILogic.Current.isOpen()));
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                Assert.Equal(new[] { role.RoleID, holder.RoleID }, s.Servers.World.JingJiRanks.ToArray());

                // the award of the first place (JingJi.xml), taken once a day
                OpenArena(s);
                Assert.Equal("1", s.Text(Arena + "MyRank"));
                s.Click(Arena + "BtnAward");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_JingJiChangAward) && "1" == s.Text(Award + "MyRank")));
                int potions = Count(role, 1001);
                s.Click(Award + "Btn_Submint");
                Assert.True(s.RunUntil(() => Count(role, 1001) == potions + 5 && !s.Find(Award + "Btn_Submint").GetComponent<TMButton>().isEnabled));
                s.Click(Award + "CloseBtn");

                // the day's free challenges used: refused, the role stays
                role.JingJiUsedNum = GameServer.World.JingJiFreeNum;
                s.Servers.World.JingJiRanks.Reverse();
                OpenArena(s);
                s.Click(Arena + "Challenger0/BtnChallenge");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_MIANFEICISHUBUZU4620"))));
                Assert.Equal("0/5", s.Text(Arena + "ChallengeNum"));
                Assert.Equal(1, role.Data.MapCode);
            }
        }

        /// <summary>The claim button of the page's row index.</summary>
        private static TMButton Claim(GameSession s, int index)
        {
            return s.Find(HeFuPage).transform.GetChild(index).Find("GetRewardBtn").GetComponent<TMButton>();
        }

        [Fact]
        public void TheMergedServersEventsGiveTheirAwardsOnceEachAfterTheMerge()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("merger"));
                Assert.True(s.CreateRole("Merger", 0));
                RoleState role = s.Servers.World.FindRoleByName("Merger");

                // not merged: the events' window opens on its first tab, whose page is refused
                s.ClickBranchTask(2);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_MainUI)));
                Assert.Equal("罗兰争霸", s.Text(HeFu + (int)E_UIWindows_Type.E_UIWindows_HeFuHuoDong_LuoLanZhengBa + "/BtnLabel"));
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_LuoLanZhengBa));
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_BUZAIHUODONGSHIJIAN518"))));

                // merged today, the role the lord of the castle: its award once
                Assert.Equal("merged", s.Servers.World.Command("merge"));
                s.Servers.World.LuoLanChengZhu = role.RoleID;
                s.Click(HeFu + (int)E_UIWindows_Type.E_UIWindows_HeFuHuoDong_LuoLanZhengBa);
                Assert.True(s.RunUntil(() => Claim(s, 0).isEnabled));
                int potions = Count(role, 1001);
                s.Click(HeFuFirstClaim);
                Assert.True(s.RunUntil(() => Count(role, 1001) == potions + 10 && !Claim(s, 0).gameObject.activeSelf));

                // the login gift: the first day's, not yet the second's
                s.Click(HeFu + (int)E_UIWindows_Type.E_UIWindows_HeFuHuoDong_DengLuLiBao);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_DengLuLiBao) && Claim(s, 0).isEnabled));
                Assert.False(Claim(s, 1).isEnabled);
                s.Click(HeFuFirstClaim);
                Assert.True(s.RunUntil(() => Count(role, 1001) == potions + 11 && !Claim(s, 0).gameObject.activeSelf));
                Assert.Equal(1, role.HeFuLoginTaken);

                // the guild event's page tells its dates
                s.Click(HeFu + (int)E_UIWindows_Type.E_UIWindows_HeFuHuoDong_MengGongUI);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_HeFuHuoDong_MengGongUI));
            }
        }
    }
}
