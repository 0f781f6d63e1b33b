using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The welfare screen (PlayZone.ShowUI(ChuanQiUI.FuLi) → FuLiPartLogic with its tabs from FuLiTab.xml):
    /// the daily sign-in page shows today's award (FuLiMeiRi.xml) and the month's state from the server,
    /// signs in once a day with the goods arriving; the level-award page (FuLiLevel.xml) gives an award the
    /// role's level reaches and refuses one above it.
    /// </summary>
    public class WelfareJobTests
    {
        private const string FuLi = "UI Root/GUI_FULI/";
        private const string MeiRi = "UI Root/GUI_FULIMeiRi/";
        private const string Level = "UI Root/GUI_FULIItemLevel/";

        private static int ServerCount(RoleState role, int goodsID)
        {
            return Count(role.Data.GoodsDataList, goodsID);
        }

        private static int Count(List<GoodsData> list, int goodsID)
        {
            int count = 0;
            foreach (GoodsData gd in list)
            {
                if (gd.GoodsID == goodsID)
                {
                    count += gd.GCount;
                }
            }
            return count;
        }

        /// <summary>
        /// A new warrior at level 7 (set on the server while he is offline), entering the game again from
        /// the role screen.
        /// </summary>
        private static RoleState Warrior(GameSession s, string name)
        {
            Assert.True(s.Login(name));
            Assert.True(s.CreateRole(name, 0));
            RoleState role = s.Servers.World.FindRoleByName(name);
            s.StopClient();
            role.Data.Level = 7;
            s.StartClient();
            Assert.True(s.Login(name));
            s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
            Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame));
            return role;
        }

        private static void OpenWelfare(GameSession s)
        {
            PlayZone.GetInstance().ShowUI(ChuanQiUI.FuLi, 0);
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiLogic));
            Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiMeiRi));
        }

        [Fact]
        public void WelfareScreenSignsInForTodaysAwardAndGivesTheLevelAwardTheRoleReaches()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Warrior(s, "Welfarer");
                OpenWelfare(s);
                Assert.Equal("每日签到", s.Text(FuLi + "BtnGrid/BtnItem45/BtnLabel"));
                Assert.Equal("等级礼包", s.Text(FuLi + "BtnGrid/BtnItem41/BtnLabel"));

                // today's cell shows today's award from FuLiMeiRi.xml: odd days 小瓶红药水 (1001), even days
                // 小瓶蓝药水 (1002), one more for each ten days
                int day = DateTime.Now.Day;
                int goodsID = day % 2 == 1 ? 1001 : 1002;
                int count = day / 10 + 1;
                FuLiPartEveryDayLogic page = s.Screen<FuLiPartEveryDayLogic>(E_UIWindows_Type.E_UIWindow_FuLiMeiRi);
                if (day <= 30)
                {
                    GoodsIcon cell = page.dailySignItem[day - 1].transform.Find("GoodsIcon").GetComponent<GoodsIcon>();
                    Assert.Equal(goodsID, cell.goodsData.GoodsID);
                    Assert.Equal(count, cell.goodsData.GCount);
                }
                Assert.True(s.RunUntil(() => s.Text(MeiRi + "leijiqiandao") == "累计签到0次"));
                GameObject sign = s.Find(MeiRi + "BtnSign");
                Assert.True(sign.GetComponent<TMButton>().isEnabled);

                int before = ServerCount(role, goodsID);
                s.Click(MeiRi + "BtnSign");
                Assert.True(s.RunUntil(() => s.Text(MeiRi + "leijiqiandao") == "累计签到1次"));
                Assert.Contains("签到成功", s.Hints());
                Assert.Equal(day > 30 ? before : before + count, ServerCount(role, goodsID));
                Assert.True(s.RunUntil(() => Count(Global.Data.roleData.GoodsDataList, goodsID) == ServerCount(role, goodsID)));
                Assert.Equal(1, role.SignDays);
                Assert.Equal(DateTime.Now.Date, role.LastSignDay.Date);
                // signed today: the sign button is gone (or greyed when no earlier day is missed)
                Assert.False(sign.activeSelf && sign.GetComponent<TMButton>().isEnabled);

                // the level-award page: the warrior's rows (level 5 and 10) from the server's taken-award bits
                s.Click(FuLi + "BtnGrid/BtnItem41");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiItemLevel));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindow_FuLiMeiRi));
                Transform rows = s.Find(Level + "Award").transform;
                Assert.True(s.RunUntil(() => rows.GetChild(0).Find("BtnGet").GetComponent<TMButton>().isEnabled));
                // the warrior's rows, the one within reach on top
                Assert.Equal("5", rows.GetChild(0).Find("day").GetComponent<UILabel>().text);
                Assert.Equal("10", rows.GetChild(1).Find("day").GetComponent<UILabel>().text);
                Assert.False(rows.GetChild(1).Find("BtnGet").GetComponent<TMButton>().isEnabled);

                int potions = ServerCount(role, 1001);
                int scrolls = ServerCount(role, 1003);
                s.Click(Level + "Award/FuLiPartLevelItem/BtnGet");
                Assert.True(s.RunUntil(() => s.Hints().Contains("领取成功")));
                Assert.Equal(potions + 5, ServerCount(role, 1001));
                Assert.Equal(scrolls + 1, ServerCount(role, 1003));
                Assert.True(s.RunUntil(() => Count(Global.Data.roleData.GoodsDataList, 1003) == scrolls + 1));
                // taken: the row moves below the one still out of reach and shows its done mark
                Assert.Equal("10", rows.GetChild(0).Find("day").GetComponent<UILabel>().text);
                Assert.Equal("5", rows.GetChild(1).Find("day").GetComponent<UILabel>().text);
                Assert.False(rows.GetChild(1).Find("BtnGet").gameObject.activeSelf);
                Assert.True(rows.GetChild(1).Find("yiwancheng").gameObject.activeSelf);
            }
        }

        [Fact]
        public void TheServerRefusesASecondSignInTheSameDayAnotherDayAndALevelAwardAboveTheLevel()
        {
            using (GameSession s = new GameSession())
            {
                RoleState role = Warrior(s, "Greedy");
                OpenWelfare(s);
                Assert.True(s.RunUntil(() => s.Text(MeiRi + "leijiqiandao") == "累计签到0次"));
                int day = DateTime.Now.Day;

                // another day than today: 日期错误, nothing signed
                GameInstance.Game.SpriteQureyeEverydaySeriesLoginInfo(day == 1 ? 2 : day - 1);
                Assert.True(s.RunUntil(() => s.Hints().Contains("日期错误")));
                Assert.Equal(0, role.SignDays);

                GameInstance.Game.SpriteQureyeEverydaySeriesLoginInfo(day);
                Assert.True(s.RunUntil(() => s.Text(MeiRi + "leijiqiandao") == "累计签到1次"));
                int total = 0;
                role.Data.GoodsDataList.ForEach(g => total += g.GCount);

                // today again: 该日已经签过, no second award
                GameInstance.Game.SpriteQureyeEverydaySeriesLoginInfo(day);
                Assert.True(s.RunUntil(() => s.Hints().Contains("该日已经签过")));
                Assert.Equal(1, role.SignDays);
                int after = 0;
                role.Data.GoodsDataList.ForEach(g => after += g.GCount);
                Assert.Equal(total, after);

                // level awards: level 10 above the role's 7 refused (-2), the level-5 one once only (-3);
                // no goods when refused
                int potions = ServerCount(role, 1001);
                GameInstance.Game.SpriteGetUpLevelGiftFlagList(2);
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败(-2)")));
                Assert.Equal(potions, ServerCount(role, 1001));
                Assert.DoesNotContain(300002, role.FetchedAwards);
                GameInstance.Game.SpriteGetUpLevelGiftFlagList(1);
                Assert.True(s.RunUntil(() => ServerCount(role, 1001) == potions + 5));
                GameInstance.Game.SpriteGetUpLevelGiftFlagList(1);
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败(-3)")));
                Assert.Equal(potions + 5, ServerCount(role, 1001));
            }
        }
    }
}
