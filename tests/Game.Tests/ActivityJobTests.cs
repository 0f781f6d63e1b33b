/*
 * Drives a GameSession end to end against its in-process servers: it logs in, creates a role,
 * clicks UI object paths and runs the session until a condition holds. Every test reaches an
 * activity's screen through OpenCard. The table-driven tests keep each case as a row of an
 * object[,], whose columns the loop casts back to their types. Entry is checked on both sides: the
 * client's Global.Data.roleData.MapCode and the server's role.InMap. Results are forced through
 * the servers' World, either with EndActivity or with an "end" command.
 */
using System;
using System.IO;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using RoleState = GameServer.RoleState;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The activity list (the main screen's activity button): each activity's card opens its screen, the screen
    /// enters the activity through the servers' stand-in, and its end shows the result; clicked through the
    /// client's screens.
    /// </summary>
    public class ActivityJobTests
    {
        /// <summary>
        /// Path of the activity list window under the UI root. OpenCard appends a grid name and a
        /// card name to it.
        /// </summary>
        private const string List = "UI Root/GUI_ACTIVITYBASEUI/";

        /// <summary>From the main screen: the activity button, then the activity's card in its list.</summary>
        internal static void OpenCard(GameSession s, string grid, int id)
        {
            // Clicking the top-right activity button opens the list first, because the card's path
            // lies under the list window. For grid "RightGrid" and id 1601, the second click goes
            // to "UI Root/GUI_ACTIVITYBASEUI/RightGrid/ActivityTab1601/ActivityContentBg".
            s.Click("UI Root/GUI_MainUI/RTopBtn_HuoDong");
            s.Click(List + grid + "/ActivityTab" + id + "/ActivityContentBg");
        }

        [Fact]
        public void EachActivityOpensFromItsCardEntersAndShowsItsResult()
        {
            // The using block disposes the session even when an assertion throws partway through
            // the rows.
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("act1"));
                Assert.True(s.CreateRole("Actor", 0));
                // This is the server-side state of the role. Its InMap is checked alongside the
                // client's map code, so that an entry counts only once both sides agree.
                RoleState role = s.Servers.World.FindRoleByName("Actor");

                Func<E_UIWindows_Type, bool> opens = (window) => s.IsOpen(window);
                // Checks for null first, so Text is never read from an object that does not exist.
                // EndsWith lets a label carry a prefix: a label ending in "100[-]" passes.
                Func<string, string, bool> shows = (label, text) => null != GameObject.Find("UI Root/" + label) && s.Text("UI Root/" + label).EndsWith(text);
                // a field boss's screen, opened again from the list where it is closed: whether the object there is shown
                Func<string, int, E_UIWindows_Type, string, bool> onScreen = (grid, id, screen, path) =>
                {
                    // When leaving the activity closed the screen, the card reopens it. The result
                    // is only whether the object at path exists, so these rows need no leave
                    // clicks.
                    if (!s.IsOpen(screen))
                    {
                        OpenCard(s, grid, id);
                    }
                    return null != GameObject.Find("UI Root/" + path);
                };

                // the card (grid, ID), the screen it opens, its enter button, the activity's map, what shows the result
                // (not there before the end) and the clicks that leave
                object[,] activities =
                {
                    { "RightGrid", 2401, E_UIWindows_Type.E_UIWindows_YongZheZhiLu, "GUI_ACTIVITYBLOODCASTLEUI/BtnEnter", 2001,
                        (Func<bool>)(() => shows("GUI_ACTIVITYEMOINFO/Lbl_Info4", "100[-]")), "GUI_ACTIVITYEMOINFO/Btn_Leave" },
                    // the devil square's waves: Demon.xml's row of its map (one wave)
                    { "RightGrid", 2501, E_UIWindows_Type.E_UIWindows_EMoGuangChang, "GUI_ACTIVITYEMOGUANGCHANG/BtnEnter", 2002,
                        (Func<bool>)(() => shows("GUI_ACTIVITYEMOINFO/Lbl_Info4", "100[-]") && shows("GUI_ACTIVITYEMOINFO/title", "1/1" + TMLocalization.Get("STR_BO5065") + "10/10)")),
                        "GUI_ACTIVITYEMOINFO/Btn_Leave" },
                    // the lost tower's result hides the joystick
                    { "RightGrid", 1601, E_UIWindows_Type.E_UIWindows_LostTower, "GUI_ACTIVITYLOSTTOWER/ActivityPanel/SingleEnter", 2003,
                        (Func<bool>)(() => shows("GUI_ACTIVITYLOSTTOWERRESULT/MyExp", "1000") && null == GameObject.Find("UI Root/GUI_JOYSTICK")),
                        "GUI_ACTIVITYLOSTTOWERRESULT/CopyButton1" },
                    // the angel temple's result: won
                    { "RightGrid", 5001, E_UIWindows_Type.E_UIWindows_AngelPalaceUI, "GUI_AngelPalace/BtnEnter", 2005,
                        (Func<bool>)(() => opens(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) && null == GameObject.Find("UI Root/GUI_COPYJIESUAN/LoseObj")
                            && null != GameObject.Find("UI Root/GUI_COPYJIESUAN/WinObj")), "GUI_COPYJIESUAN/CenterBtn" },
                    { "RightGrid", 1701, E_UIWindows_Type.E_UIWindow_LostCity, "GUI_ACTIVITYLOSTCITY/ActivityPanel/SingleEnter", 2004,
                        (Func<bool>)(() => shows("GUI_ACTIVITYLOSTCITYINFO/LblState", TMLocalization.Get("STR_HUODONGJIESHU5313"))),
                        "GUI_ACTIVITYLOSTCITYINFO/Btn_Leave" },
                    { "LeftBottomGrid", 6002, E_UIWindows_Type.E_UIWindows_DragonBattle, "GUI_ACTIVITYBINGHUO/BtnEnter", 2007,
                        (Func<bool>)(() => opens(E_UIWindows_Type.E_UIWindows_TieXueJieSuanUI)), "GUI_DRAGONBATTLEINFO/Btn_Leave" },
                    // the battle's end hides its countdown
                    { "LeftBottomGrid", 1101, E_UIWindows_Type.E_UIWindows_WangZheXiaGu, "GUI_ACTIVITYBINGHUO/BtnEnter", 2008,
                        (Func<bool>)(() => null == GameObject.Find("UI Root/GUI_WANGZHEXIAGUINFO/LblTimeTic")),
                        "GUI_WANGZHEXIAGUINFO/Btn_Leave|GUI_CommonMessageTMNew/OK" },
                    // the field bosses: the screen marks the boss the role defeated (the last stay on the boss's map)
                    { "RightGrid", 701, E_UIWindows_Type.E_UIWindows_WorldBoss, "GUI_WORLDBOSS/BtnEnter", 2016,
                        (Func<bool>)(() => onScreen("RightGrid", 701, E_UIWindows_Type.E_UIWindows_WorldBoss, "GUI_WORLDBOSS/ActivityPanel/Grid/0/die")), null },
                    { "LeftTopGrid", 2601, E_UIWindows_Type.E_UIWindows_ActivityLieMoHunter, "GUI_HUNTERRARITY/BtnEnter", 2017,
                        (Func<bool>)(() => !onScreen("LeftTopGrid", 2601, E_UIWindows_Type.E_UIWindows_ActivityLieMoHunter, "GUI_HUNTERRARITY/ActivityPanel/Grid/0/tip")), null },
                    // the fortress's own window, open on its map, gives the result (won) its way out (to the hunt's map it came from)
                    { "LeftBottomGrid", 1401, E_UIWindows_Type.E_UIWindows_ChiSeYaoSai, "GUI_CHISEYAOSAIACTIVITY/BtnEnter", 2010,
                        (Func<bool>)(() => opens(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) && null != GameObject.Find("UI Root/GUI_COPYJIESUAN/WinObj")
                            && null == GameObject.Find("UI Root/GUI_COPYJIESUAN/LoseObj")), "GUI_COPYJIESUAN/RightBtn" },
                };
                // Row columns: 0 is the grid and 1 the card id, which OpenCard takes. 2 is the
                // expected window, whose enum name doubles as the assertion message. 3 is the
                // enter button and 4 the map code entry must reach. 5 is the result check. 6 holds
                // the leave clicks, separated by '|', or null.
                for (int i = 0; i < activities.GetLength(0); i++)
                {
                    string name = activities[i, 2].ToString();
                    int map = (int)activities[i, 4];
                    Func<bool> result = (Func<bool>)activities[i, 5];
                    OpenCard(s, (string)activities[i, 0], (int)activities[i, 1]);
                    Assert.True(s.IsOpen((E_UIWindows_Type)activities[i, 2]), name);
                    // The condition never holds, so the session runs its full count of 10 and lets
                    // the screen settle before the enter click.
                    s.RunUntil(() => false, 10);
                    // The map before entering. The leave clicks must bring the role back to this
                    // same map.
                    int from = Global.Data.roleData.MapCode;
                    s.Click("UI Root/" + activities[i, 3]);
                    // Fails with the row's name when the client never reports the activity's map
                    // code or the server role is not yet in a map.
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == map && role.InMap), name + " not entered");

                    s.RunUntil(() => false, 10);
                    // The result must be false before the end is forced. Otherwise a result shown
                    // on entry would pass the check below without the end causing it.
                    Assert.False(result(), name);
                    Assert.True(s.Servers.World.EndActivity(role, true), name);
                    Assert.True(s.RunUntil(result), name + " shows no result");
                    // The field boss rows have no way out, so the role stays on the boss's map.
                    // The next row's from is then that map, not the starting one.
                    if (null == activities[i, 6])
                    {
                        continue;
                    }
                    // "GUI_WANGZHEXIAGUINFO/Btn_Leave|GUI_CommonMessageTMNew/OK" splits into two
                    // clicks in order: the leave button, then the OK of the message box it raises.
                    foreach (string leave in ((string)activities[i, 6]).Split('|'))
                    {
                        s.Click("UI Root/" + leave);
                    }
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == from && role.InMap), name + " not left");
                }
            }
        }

        [Fact]
        public void TheLostTowerRefusesEntryOutOfHoursOutsideItsLevelsAndPastTodaysCount()
        {
            const string Enter = "UI Root/GUI_ACTIVITYLOSTTOWER/ActivityPanel/SingleEnter";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("act3"));
                Assert.True(s.CreateRole("Climber", 0));
                RoleState role = s.Servers.World.FindRoleByName("Climber");
                // vo is the config instance the lost tower screen reads (id 1601). Editing it
                // changes what the screen checks on the enter click, which is why finally puts it
                // back.
                ActivityAllVO vo = ConfigVO<ActivityAllVO>.Instance.GetData(1601);
                string openTime = vo.OpenTime;
                try
                {
                    // each refusal: the row as the screen reads it, the hint; nothing is sent
                    object[,] refusals =
                    {
                        { "00:00-00:00:01", 1, 400, "STR_DANGQIANBUSHIHUODONG5077" },
                        { openTime, 30, 400, "STR_DENGJIBUZUWUFA5268" },
                        { openTime, 1, 0, "STR_DENGJITAIGAOWUFA5269" },
                    };
                    for (int i = 0; i < refusals.GetLength(0); i++)
                    {
                        vo.OpenTime = (string)refusals[i, 0];
                        vo.MinLevel = (int)refusals[i, 1];
                        vo.MaxLevel = (int)refusals[i, 2];
                        OpenCard(s, "RightGrid", 1601);
                        s.Click(Enter);
                        Assert.Contains(TMLocalization.Get((string)refusals[i, 3]), s.Hints());
                        // Closing the screen lets the next row reopen it through the card, so the
                        // screen reads the edited row again.
                        s.Click("UI Root/GUI_ACTIVITYLOSTTOWER/BtnClose");
                    }
                }
                finally
                {
                    // OpenTime gets its saved value back. The levels are set to 1 and 400, the
                    // range the entries below are made in.
                    vo.OpenTime = openTime;
                    vo.MinLevel = 1;
                    vo.MaxLevel = 400;
                }
                // Nothing was sent, so after 20 runs the server still has the role on map 1.
                s.RunUntil(() => false, 20);
                Assert.Equal(1, role.Data.MapCode);

                // today's two entries, then once too many: the screen counts them and sends nothing
                for (int i = 0; i < 2; i++)
                {
                    OpenCard(s, "RightGrid", 1601);
                    s.Click(Enter);
                    // 2003 is the lost tower's map, as in the table of the first test. Each pass
                    // ends the round and leaves through CopyButton1 back to map 1.
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2003 && role.InMap));
                    Assert.True(s.Servers.World.EndActivity(role, true));
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_LostTowerJieSuan)));
                    s.Click("UI Root/GUI_ACTIVITYLOSTTOWERRESULT/CopyButton1");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                }
                OpenCard(s, "RightGrid", 1601);
                // After two entries the screen's count label reads 2/2, used against allowed. The
                // enter click that follows must only raise the count hint.
                Assert.Equal("进入次数:2/2", s.Text("UI Root/GUI_ACTIVITYLOSTTOWER/InfoGrid/Info3/InfoLb"));
                s.Click(Enter);
                Assert.Contains(TMLocalization.Get("STR_JINRUCISHUBUZU5271"), s.Hints());
                // Checks again that no request was sent: after 20 runs the role is still on map 1.
                s.RunUntil(() => false, 20);
                Assert.Equal(1, role.Data.MapCode);
            }
        }

        [Fact]
        public void TheLostTowersLostRoundShowsItsResultAndLeaves()
        {
            const string Result = "UI Root/GUI_ACTIVITYLOSTTOWERRESULT/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("act5"));
                Assert.True(s.CreateRole("Loser", 0));
                RoleState role = s.Servers.World.FindRoleByName("Loser");
                OpenCard(s, "RightGrid", 1601);
                s.Click("UI Root/GUI_ACTIVITYLOSTTOWER/ActivityPanel/SingleEnter");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2003 && role.InMap));

                // lost: no goods, the result shows its experience and gold, which the role gets, and the way out
                long gold = role.Data.Money1;
                double exp = role.Data.Experience;
                Assert.Equal("ended", s.Servers.World.Command("end Loser lose"));
                // A lost round shows 100 experience, where the won round in the table shows 1000.
                Assert.True(s.RunUntil(() => "100" == s.Text(Result + "MyExp")));
                // The gold gained must equal the label: with 1000 gold before and a label of 50,
                // Money1 must read 1050.
                Assert.Equal(gold + int.Parse(s.Text(Result + "MyGold")), role.Data.Money1);
                Assert.Equal(exp + 100, role.Data.Experience);
                // The result's button is labelled with the leave string, and clicking it returns
                // the role to map 1.
                Assert.Equal(TMLocalization.Get("STR_LIKAI86"), s.Find(Result + "CopyButton1").GetComponent<TMButton>().Label.text);
                s.Click(Result + "CopyButton1");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
            }
        }

        [Fact]
        public void TheIronBloodBattleIsFoughtUpToTodaysCountThenRefused()
        {
            const string Screen = "UI Root/GUI_ACTIVITYBINGHUO/";
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("act4"));
                Assert.True(s.CreateRole("Iron", 0));
                RoleState role = s.Servers.World.FindRoleByName("Iron");
                for (int run = 1; run <= 3; run++)
                {
                    // Card 100901 in the left bottom grid opens the TieXueLuJing window.
                    OpenCard(s, "LeftBottomGrid", 100901);
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_TieXueLuJing));
                    // the screen asks the battles left today
                    Assert.True(s.RunUntil(() => TieXueLuJingManager.LastTime == 3 - run));
                    s.Click(Screen + "BtnEnter");
                    // On the third run the servers refuse. Cancelling the box must not move the
                    // role: after 20 runs it is still on map 1.
                    if (run == 3)
                    {
                        // the day's two battles fought: the stand-in refuses, the box offers to sign up all the same
                        Assert.True(s.RunUntil(() => null != MsgBoxUILogic.Current && MsgBoxUILogic.Current.isOpen()));
                        Assert.Equal(TMLocalization.Get("STR_JINRIYIDAZUIDA5049"), s.Text("UI Root/GUI_CommonMessageTMNew/Content"));
                        s.Click("UI Root/GUI_CommonMessageTMNew/Cancel");
                        s.RunUntil(() => false, 20);
                        Assert.Equal(1, role.Data.MapCode);
                        break;
                    }
                    // signed up, matched at once: the battle's map, its end and result (the role's side won), back
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2009 && role.InMap));
                    Assert.Equal("ended", s.Servers.World.Command("end Iron win"));
                    Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_TieXueJieSuanUI)));
                    Assert.True(s.Find("UI Root/GUI_TieXueJieSuanUI/zhandoushengli").activeSelf);
                    // The won result shows zhandoushengli, and no object is found at DuiWuItem.
                    Assert.Null(GameObject.Find("UI Root/GUI_TieXueJieSuanUI/DuiWuItem"));
                    // the role's own row on the ice side, under its name
                    Assert.Contains(s.Find("UI Root/GUI_TieXueJieSuanUI/BingList").GetComponentsInChildren<UILabel>(), l => l.text == "Iron");
                    s.Click("UI Root/GUI_TieXueJieSuanUI/ExitBtn");
                    Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 1 && role.InMap));
                }
            }
        }

        [Fact]
        public void TheOtherActivitiesCardsOpenTheirScreens()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("act2"));
                Assert.True(s.CreateRole("Viewer", 0));

                // the card's grid and ID, the screen it opens (without an error on the way; the list closes it again)
                // and the click that leaves it
                object[,] cards =
                {
                    { "RightGrid", 2701, E_UIWindows_Type.E_UIWindow_CastleWarUI, null },
                    { "RightGrid", 2801, E_UIWindows_Type.E_UIWindow_CastleWarEatUI, null },
                    { "RightGrid", 901, E_UIWindows_Type.E_UIWindows_ActivityAnswer, null },
                    { "RightGrid", 3001, E_UIWindows_Type.E_UIWindows_ActivityFire, null },
                    { "RightGrid", 2901, E_UIWindows_Type.E_UIWindows_ActivityFightTeamFightUI, null },
                    { "RightGrid", 3201, E_UIWindows_Type.E_UIWindows_WeddingParty, null },
                    { "LeftTopGrid", 4201, E_UIWindows_Type.E_UIWindows_CityHolyUI, "GUI_CITYHOLY/CloseBtn" },
                    { "LeftTopGrid", 6001, E_UIWindows_Type.E_UIWindows_GuaiWuGongChengActivityUI, "GUI_GuaiWuGongChengActivityUI/CloseBtn" },
                };
                for (int i = 0; i < cards.GetLength(0); i++)
                {
                    E_UIWindows_Type screen = (E_UIWindows_Type)cards[i, 2];
                    // Console.Error is redirected into log only while the card opens. finally puts
                    // the old writer back, so a failing open does not leave the error stream
                    // redirected for later code.
                    StringWriter log = new StringWriter();
                    TextWriter errors = Console.Error;
                    Console.SetError(log);
                    try
                    {
                        OpenCard(s, (string)cards[i, 0], (int)cards[i, 1]);
                        s.RunUntil(() => false, 10);
                    }
                    finally
                    {
                        Console.SetError(errors);
                    }
                    Assert.True(s.IsOpen(screen), screen.ToString());
                    // Any text containing "Exception" written to the error stream during the open
                    // fails the row, even when the window did open.
                    Assert.DoesNotContain("Exception", log.ToString());
                    // Rows with a null close path are left open; the next OpenCard goes through
                    // the list again.
                    if (null != cards[i, 3])
                    {
                        s.Click("UI Root/" + cards[i, 3]);
                        Assert.False(s.IsOpen(screen), screen + " not left");
                    }
                }
            }
        }

        [Fact]
        public void TheMonstersSiegeCardShowsItsDatesAndRules()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("act3"));
                Assert.True(s.CreateRole("Sieger", 0));

                // the servers' activity table's item for the screen: from today for a week, its rules
                OpenCard(s, "LeftTopGrid", 6001);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_GuaiWuGongChengActivityUI)));
                // The item is looked up by the window type's int value, which serves as its ID in
                // the activity table.
                Server.Data.MActivityTabItem item = ActivityTabData.GetDataByID((int)E_UIWindows_Type.E_UIWindows_GuaiWuGongChengActivityUI);
                Assert.NotNull(item);
                // Midnight today plus 7 days minus one second falls on the last second of the
                // sixth day after today, so the label must read today's date and the date six days
                // later, both as yyyy.MM.dd.
                DateTime from = DateTime.Now.Date;
                Assert.Equal(from.ToString("yyyy.MM.dd") + "-" + from.AddDays(7).AddSeconds(-1).ToString("yyyy.MM.dd"),
                    s.Text("UI Root/GUI_GuaiWuGongChengActivityUI/activityTimeLabelValue"));
                // StringParam must not be empty, or the comparison below would pass against an
                // empty label.
                Assert.NotEmpty(item.StringParam);
                Assert.Equal(item.StringParam, s.Text("UI Root/GUI_GuaiWuGongChengActivityUI/guizeLabelDes"));

                // Closing the siege screen goes back to the activity base window, not to the main
                // screen.
                s.Click("UI Root/GUI_GuaiWuGongChengActivityUI/CloseBtn");
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic));
            }
        }
    }
}
