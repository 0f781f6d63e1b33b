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
    /// The mail job, clicked through the client's screens against the servers' stand-in.
    /// </summary>
    public class RankMailJobTests
    {
        private const string MailUI = "UI Root/GUI_GAMEMAIL";

        /// <summary>The rows of a list: the active children of the object at path.</summary>
        private static List<Transform> Rows(GameSession s, string path)
        {
            List<Transform> rows = new List<Transform>();
            Transform list = s.Find(path).transform;
            for (int i = 0; i < list.childCount; i++)
            {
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
        private static void ReadMail(GameSession s, int mailID)
        {
            s.Click("UI Root/GUI_HINTQUEUE/BotActivityBtn_1");
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_MailUI));
            Assert.True(s.RunUntil(() => null != GameObject.Find(MailUI + "/MailGrid/" + mailID)));
            s.Click(MailUI + "/MailGrid/" + mailID);
            Assert.True(s.RunUntil(() => s.Find(MailUI).transform.Find("MailInfo").gameObject.activeSelf));
        }

        [Fact]
        public void TheWelcomeMailIsReadAndItsAwardTaken()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("m1"));
                Assert.True(s.CreateRole("Mailer", 0));
                GameServer.RoleState role = s.Servers.World.FindRoleByName("Mailer");
                MailItem mail = role.Mails[0];
                long money = Global.Data.roleData.Money1;
                int potions = Count(1001);

                ReadMail(s, mail.MailID);
                Transform row = Assert.Single(Rows(s, MailUI + "/MailGrid"));
                Assert.Equal(mail.MailID.ToString(), row.name);
                Assert.Equal("欢迎来到Test", Text(row, "Title"));
                Assert.Equal("送你一些药水和金币", s.Find(MailUI + "/MailInfo/Content").GetComponent<UILabel>().text);
                Assert.Equal("1000", s.Find(MailUI + "/MailInfo/Money").GetComponent<UILabel>().text);
                Assert.True(mail.Read);
                Assert.False(row.Find("NewFlag").gameObject.activeSelf);

                s.Click(MailUI + "/MailInfo/FetchBtn");
                Assert.True(s.RunUntil(() => row.Find("FetchedFlag").gameObject.activeSelf));
                Assert.False(s.Find(MailUI + "/MailInfo/FetchBtn").GetComponent<TMButton>().isEnabled);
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
                role.Data.BagNum = 0;
                foreach (GoodsData g in role.Data.GoodsDataList)
                {
                    role.Data.BagNum += g.Using <= 0 ? 1 : 0;
                }
                long money = role.Data.Money1;
                s.Click(MailUI + "/MailInfo/FetchBtn");
                s.RunUntil(() => false, 20);
                Assert.False(mail.Fetched);
                Assert.Equal(money, role.Data.Money1);
                Assert.True(s.Find(MailUI + "/MailInfo/FetchBtn").GetComponent<TMButton>().isEnabled);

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
