/*
 * Drives the ranking and mail screens by clicks and checks both what the screens show and what the
 * server's role records. The helpers read a list as its active child rows, flatten a rank row into
 * one string, and count a goods id across the client's bag. OpenRanking sets up two roles whose
 * level and fighting power are set on the server, and opens the ranking as the second role.
 * ReadMail opens a mail from the new-mail hint. The mail tests compare money and goods before and
 * after fetching, and check refusals by running fixed rounds and asserting that nothing changed.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using GameServer;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The ranking and mail jobs, clicked through the client's screens against the servers' stand-in.
    /// </summary>
    public class RankMailJobTests
    {
        private const string MailUI = "UI Root/GUI_GAMEMAIL";
        private const string RankUI = "UI Root/GUI_RANK";

        /// <summary>The rows of a list: the active children of the object at path.</summary>
        private static List<Transform> Rows(GameSession s, string path)
        {
            List<Transform> rows = new List<Transform>();
            Transform list = s.Find(path).transform;
            for (int i = 0; i < list.childCount; i++)
            {
                // Inactive children are skipped, so a list's hidden rows aren't counted.
                if (list.GetChild(i).gameObject.activeSelf)
                {
                    rows.Add(list.GetChild(i));
                }
            }
            return rows;
        }

        private static string Text(Transform row, string path)
        {
            return row.Find(path).GetComponent<UILabel>().text;
        }

        private static int Count(int goodsID)
        {
            // Sums GCount over every stack of the id in the client's goods, so split stacks count
            // in full. An id not held gives 0.
            int n = 0;
            foreach (GoodsData g in Global.Data.roleData.GoodsDataList)
            {
                if (g.GoodsID == goodsID)
                {
                    n += g.GCount;
                }
            }
            return n;
        }

        /// <summary>Opens the mail screen from the new mail hint and reads the mail in the row mailID.</summary>
        internal static void ReadMail(GameSession s, int mailID)
        {
            // the player clicks the new mail hint once it shows (the hint queue fills it over frames)
            Assert.True(s.RunUntil(() =>
            {
                // The click is made inside the predicate on each round the hint is there, and the
                // wait ends only once the mail window is open.
                if (null != GameObject.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_1"))
                {
                    s.Click("UI Root/GUI_HINTQUEUE/BotActivityBtn_1");
                }
                return s.IsOpen(E_UIWindows_Type.E_UIWindows_MailUI);
            }));
            // Mail rows are named by their mail id.
            Assert.True(s.RunUntil(() => null != GameObject.Find(MailUI + "/MailGrid/" + mailID)));
            s.Click(MailUI + "/MailGrid/" + mailID);
            Assert.True(s.RunUntil(() => s.Find(MailUI).transform.Find("MailInfo").gameObject.activeSelf));
        }

        /// <summary>The rank screen's rows as "rank icon name title value", and whether the player's own row is marked.</summary>
        private static string RankRows(GameSession s)
        {
            List<string> texts = new List<string>();
            foreach (Transform row in Rows(s, RankUI + "/Grid"))
            {
                // A row's values are joined with spaces, ending in me or - for the own-row mark,
                // and rows are joined with " | ". Callers use the result both for exact comparison
                // and for Contains checks.
                texts.Add(string.Join(" ", row.Find("rankicon").GetComponent<UISprite>().spriteName, Text(row, "playername"),
                    Text(row, "WrapLabel/lb1"), Text(row, "WrapLabel/lb2"), Text(row, "zhanMengLb"), row.Find("isme").gameObject.activeSelf ? "me" : "-"));
            }
            return string.Join(" | ", texts);
        }

        /// <summary>
        /// Two roles: Alpha (level 50, fighting power 50) offline, and the player's Beta (level 20, where the
        /// ranking opens, fighting power 88 from its attributes), whose entrance's 排行榜 opens the ranking on fighting power.
        /// </summary>
        private static GameServer.RoleState OpenRanking(GameSession s, string prefix)
        {
            Assert.True(s.Login(prefix + "1"));
            Assert.True(s.CreateRole("Alpha", 0));
            // Alpha's level and power are set on the server while no client is in, then a new
            // client logs into the second account.
            s.StopClient();
            GameServer.RoleState alpha = s.Servers.World.FindRoleByName("Alpha");
            alpha.Data.Level = 50;
            alpha.Data.CombatForce = 50;
            s.StartClient();
            Assert.True(s.Login(prefix + "2"));
            Assert.True(s.CreateRole("Beta", 1));
            GameServer.RoleState beta = s.Servers.World.FindRoleByName("Beta");
            // Beta's level is raised on the server, and the client re-enters to play with it.
            beta.Data.Level = 20;
            SocialJobTests.Reenter(s, prefix + "2", beta.RoleID);
            s.OpenEntrance();
            s.Click(SocialJobTests.Entrance + "CenterBtn_PangHangBang");
            // The wait ends only once the fighting power window is open and both roles are rows.
            Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Rank_Fight) && Rows(s, RankUI + "/Grid").Count == 2));
            return alpha;
        }

        [Fact]
        public void TheRankingListsTheRolesByFightingPowerAndByLevelWithThePlayersOwnRank()
        {
            using (GameSession s = new GameSession())
            {
                // the ranking opens on fighting power: Beta first, the player's own rank 1
                OpenRanking(s, "r");
                // Beta's 88 beats Alpha's 50, so Beta comes first and is marked as the player's
                // own row.
                Assert.Equal("PaiHang_MingCi_01 Beta 战力 88 战盟：无 me | PaiHang_MingCi_02 Alpha 战力 50 战盟：无 -", RankRows(s));
                Assert.Equal("1", s.Find(RankUI + "/myrank").GetComponent<UILabel>().text);

                // the level tab: Alpha (level 50) before Beta (level 20), the player's own rank 2
                string levelTab = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindows_Rank_Level;
                Assert.Equal("等级", s.Find(levelTab + "/BtnLabel").GetComponent<UILabel>().text);
                // Opening the level tab closes the fighting power window, and the wait on 级 makes
                // sure the rows shown are the level ones.
                s.Click(levelTab);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Rank_Level) && RankRows(s).Contains("级")));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_Rank_Fight));
                Assert.Equal("PaiHang_MingCi_01 Alpha 等级 50级 战盟：无 - | PaiHang_MingCi_02 Beta 等级 20级 战盟：无 me", RankRows(s));
                Assert.Equal("2", s.Find(RankUI + "/myrank").GetComponent<UILabel>().text);
                // norank stays hidden because the player has a rank.
                Assert.False(s.Find(RankUI).transform.Find("norank").gameObject.activeSelf);
            }
        }

        [Fact]
        public void EveryTabListsTheRolesAndAWorshipCountsOnceForTheOtherNotForOneself()
        {
            using (GameSession s = new GameSession())
            {
                GameServer.RoleState alpha = OpenRanking(s, "w");
                GameServer.RoleState beta = s.Servers.World.FindRoleByName("Beta");
                // the arena's ranking lists those who entered the arena, in its order
                s.Servers.World.JingJiRanks.Add(alpha.RoleID);
                s.Servers.World.JingJiRanks.Add(beta.RoleID);
                alpha.RankValues[(int)ITopListUI.RankType.ShengWang] = 7;

                // Ten tab buttons are expected, and each is clicked in turn.
                Assert.Equal(10, Rows(s, "UI Root/GUI_PUBLICNEWLEFT/BtnGrid").Count);
                foreach (Transform tab in Rows(s, "UI Root/GUI_PUBLICNEWLEFT/BtnGrid"))
                {
                    string label = Text(tab, "BtnLabel");
                    UICamera.Notify(tab.gameObject, "OnClick", null);
                    // (the screen the tab left goes at the end of the frame)
                    s.RunUntil(() => false, 2);
                    // The tab's name must end with the window type RankUILogic shows, and both
                    // roles must be listed. The label serves as the failure message, naming the
                    // tab that failed.
                    Assert.True(s.RunUntil(() => tab.name == "BtnItem" + (int)RankUILogic.Inst.UIWinowsType()
                        && RankRows(s).Contains("Alpha") && RankRows(s).Contains("Beta")), label);
                    if ("竞技场" == label || "圣徽" == label)
                    {
                        // the arena's first, the prestige's highest
                        Assert.StartsWith("PaiHang_MingCi_01 Alpha", RankRows(s));
                    }
                }

                // worshipping Alpha on the fighting power tab (row 2): marked, counted on both sides
                s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindows_Rank_Fight);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_Rank_Fight) && Rows(s, RankUI + "/Grid").Count == 2));
                // On the fighting power tab Beta (88) is row 0, so row 1 is Alpha.
                s.Click(RankUI + "/Grid/1/chongbaiBtn");
                Assert.True(s.RunUntil(() => s.Find(RankUI + "/Grid/1").transform.Find("hasChongBai").gameObject.activeSelf));
                // The player's own count reads 1 out of RankUILogic.MAX_CHONGBAI. The server
                // counts one admiration for Alpha and one adoration by Beta.
                Assert.Equal("1/" + RankUILogic.MAX_CHONGBAI, s.Text(RankUI + "/ChongBaiPart/MinePart/chongbaiMine"));
                Assert.Equal(1, alpha.AdmiredCount);
                Assert.Equal(1, beta.Data.AdorationCount);

                // worshipping oneself is refused
                s.Click(RankUI + "/Grid/0/chongbaiBtn");
                // The refusal leaves both of Beta's counts as they were, 1 and 0.
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_WUFACHONGBAIGAIJIAO150"))));
                Assert.Equal(1, beta.Data.AdorationCount);
                Assert.Equal(0, beta.AdmiredCount);
            }
        }

        [Fact]
        public void TheWelcomeMailIsReadAndItsAwardTaken()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("m1"));
                Assert.True(s.CreateRole("Mailer", 0));
                GameServer.RoleState role = s.Servers.World.FindRoleByName("Mailer");
                // A new role already has a mail waiting, the first in its server-side list.
                MailItem mail = role.Mails[0];
                // Money and the count of item 1001 are read before the mail is opened, so the
                // award is checked as a difference.
                long money = Global.Data.roleData.Money1;
                int potions = Count(1001);

                ReadMail(s, mail.MailID);
                Transform row = Assert.Single(Rows(s, MailUI + "/MailGrid"));
                Assert.Equal(mail.MailID.ToString(), row.name);
                Assert.Equal("欢迎来到Test", Text(row, "Title"));
                Assert.Equal("送你一些药水和金币", s.Find(MailUI + "/MailInfo/Content").GetComponent<UILabel>().text);
                Assert.Equal("1000", s.Find(MailUI + "/MailInfo/Money").GetComponent<UILabel>().text);
                // Reading the mail marks it read on the server and hides its new flag.
                Assert.True(mail.Read);
                Assert.False(row.Find("NewFlag").gameObject.activeSelf);

                s.Click(MailUI + "/MailInfo/FetchBtn");
                Assert.True(s.RunUntil(() => row.Find("FetchedFlag").gameObject.activeSelf));
                Assert.False(s.Find(MailUI + "/MailInfo/FetchBtn").GetComponent<TMButton>().isEnabled);
                // The award reaches the client as 1000 money and 5 of item 1001, and the server's
                // money matches.
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == money + 1000 && Count(1001) == potions + 5));
                Assert.True(mail.Fetched);
                Assert.Equal(money + 1000, role.Data.Money1);
            }
        }

        [Fact]
        public void AMailsAwardIsRefusedWhenTheBagIsFullOrItWasTakenBefore()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("m2"));
                Assert.True(s.CreateRole("Mailer", 0));
                GameServer.RoleState role = s.Servers.World.FindRoleByName("Mailer");
                // A mail carrying one of item 1102 and 500 money is added straight to the role's
                // server-side mails.
                MailItem mail = new MailItem();
                mail.MailID = 99;
                mail.Sender = "系统";
                mail.Title = "补偿";
                mail.Content = "一把弓";
                mail.GoodsID = 1102;
                mail.GoodsCount = 1;
                mail.Money = 500;
                mail.SendTime = DateTime.Now;
                role.Mails.Add(mail);
                ReadMail(s, mail.MailID);
                Assert.Equal("新手之弓 x1", s.Find(MailUI + "/MailInfo/Goods").GetComponent<UILabel>().text);

                // a full bag: nothing is taken, the mail stays unfetched
                int bagNum = role.Data.BagNum;
                // BagNum is set to the number of goods not in use, so every bag slot counts as
                // taken and the award can't fit.
                role.Data.BagNum = 0;
                foreach (GoodsData g in role.Data.GoodsDataList)
                {
                    role.Data.BagNum += g.Using <= 0 ? 1 : 0;
                }
                long money = role.Data.Money1;
                s.Click(MailUI + "/MailInfo/FetchBtn");
                // Twenty rounds run with no stopping condition. After them nothing may have
                // changed, and the button is still enabled.
                s.RunUntil(() => false, 20);
                Assert.False(mail.Fetched);
                Assert.Equal(money, role.Data.Money1);
                Assert.True(s.Find(MailUI + "/MailInfo/FetchBtn").GetComponent<TMButton>().isEnabled);

                // With the old BagNum back, the same button succeeds: 500 more money and one of
                // item 1102.
                role.Data.BagNum = bagNum;
                s.Click(MailUI + "/MailInfo/FetchBtn");
                Assert.True(s.RunUntil(() => Global.Data.roleData.Money1 == money + 500 && Count(1102) == 1));
                Assert.True(mail.Fetched);

                // taken again (the request a second click would send): refused, nothing more arrives
                GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, mail.MailID), 366);
                s.RunUntil(() => false, 20);
                Assert.Equal(money + 500, role.Data.Money1);
                Assert.Equal(1, Count(1102));
            }
        }
    }
}
