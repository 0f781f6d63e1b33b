using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Welfare's re-sign (可补签N次, the daily sign-in page's BtnBuQian once today is signed): its box's OK makes
    /// up the month's first missed day for SystemParams' BuQian diamonds (placeholder 10) with that day's award
    /// (FuLiMeiRi.xml); short of diamonds the page shows their guide and the server refuses (-1), as it does with
    /// no day missed (-2).
    /// </summary>
    public class ReSignJobTests
    {
        private const string MeiRi = "UI Root/GUI_FULIMeiRi/";
        private const string Diamonds = "UI Root/GUI_F1TESTCODE/Panel2/list2_2/钻石/";

        [Fact]
        public void ReSignMakesUpTheMissedDayForItsDiamondsAndIsRefusedShortOfThemOrWithNoDayMissed()
        {
            using (GameSession s = new GameSession())
            {
                // signed earlier this month from the 2nd on, the 1st missed; 5 diamonds
                DateTime today = DateTime.Now.Date;
                RoleState role = WelfareJobTests.Warrior(s, "ReSigner", r =>
                {
                    r.Data.UserMoney = 5;
                    for (int day = 2; day < today.Day; day++)
                    {
                        r.FetchedAwards.Add(today.Year * 10000 + today.Month * 100 + day);
                    }
                });
                s.Click(GameSession.FunctionButtons + "RightBot_BtnFuLi");
                s.Click(MeiRi + "BtnSign");
                Assert.True(s.RunUntil(() => s.Hints().Contains("签到成功")));
                if (today.Day == 1)
                {
                    // no day before the 1st to make up
                    Assert.Null(GameObject.Find(MeiRi + "BtnBuQian"));
                    return;
                }
                Assert.True(s.RunUntil(() => s.Text(MeiRi + "buqian") == "可补签1次"));

                // short of diamonds: their guide, and the server's refusal
                s.Click(MeiRi + "BtnBuQian");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaodianGuide));
                GameInstance.Game.SendBuQian();
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败(-1)")));
                Assert.DoesNotContain(today.Year * 10000 + today.Month * 100 + 1, role.FetchedAwards);

                // 5 more from the test panel: the box's OK makes up the 1st, its award 小瓶红药水 (1001)
                TestPanelJobTests.OpenPageTwo(s);
                s.Type(Diamonds + "Input", "5");
                s.Click(Diamonds + "btn");
                Assert.True(s.RunUntil(() => 10 == Global.Data.roleData.UserMoney));
                int potions = WelfareJobTests.ServerCount(role, 1001);
                s.Click(MeiRi + "BtnBuQian");
                Assert.Equal("10", s.Text("UI Root/GUI_CommonMessageTMNew/Cost/HuoBiNum"));
                s.Click("UI Root/GUI_CommonMessageTMNew/OK");
                Assert.True(s.RunUntil(() => s.Hints().Contains("领取成功") && s.Text(MeiRi + "buqian") == "可补签0次"));
                Assert.Equal(0, role.Data.UserMoney);
                Assert.Equal(potions + 1, WelfareJobTests.ServerCount(role, 1001));
                Assert.Contains(today.Year * 10000 + today.Month * 100 + 1, role.FetchedAwards);
                Assert.Null(GameObject.Find(MeiRi + "BtnBuQian"));

                // no day left to make up
                GameInstance.Game.SendBuQian();
                Assert.True(s.RunUntil(() => s.Hints().Contains("操作失败(-2)")));
            }
        }
    }
}
