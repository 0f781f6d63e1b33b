using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using Peer = Game.Tests.SocialJobTests.Peer;

namespace Game.Tests
{
    /// <summary>
    /// The friend screens behind the entrance's 好友 (the friends' board with the tabs 好友, 宿敌, 屏蔽), the
    /// friend request's hint and list, and the name search, between the session's player and a second player
    /// against the servers' stand-in.
    /// </summary>
    public class FriendJobTests
    {
        private const string RequestUI = "UI Root/GUI_FriendsRequestList";
        private const string EnemyUI = "UI Root/GUI_FriendsEnemys/FriendsPartPage";
        private const string SearchUI = "UI Root/GUI_FriendsSearch/";
        private const string ResultUI = "UI Root/GUI_FriendsSearchResult/FriendRecommendUI/";

        private static List<string> Names(GameSession s, string list, string label)
        {
            List<string> names = new List<string>();
            foreach (Transform row in SocialJobTests.Rows(s, list))
            {
                names.Add(row.Find(label).GetComponent<UILabel>().text);
            }
            return names;
        }

        [Fact]
        public void TheEntrancesBoardShowsNoTemplateGoesForEachTabAndTheBarsCloseLeavesNothing()
        {
            using (GameSession s = new GameSession())
            {
                const string board = "UI Root/GUI_QINPENG";
                Assert.True(s.Login("q5"));
                Assert.True(s.CreateRole("Alice", 0));
                for (int i = 0; i < 2; i++)
                {
                    // the entrance's 好友: the 亲朋 board without its row template
                    s.OpenEntrance();
                    s.Click(SocialJobTests.Entrance + "CenterBtn_HaoYou");
                    Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_QinPeng));
                    Assert.Null(GameObject.Find(board + "/QinPengItem"));
                    // each tab opens in the board's place
                    foreach (E_UIWindows_Type tab in new E_UIWindows_Type[] { E_UIWindows_Type.E_UIWindows_FriendUIFriends,
                        E_UIWindows_Type.E_UIWindows_FriendUIEnemy, E_UIWindows_Type.E_UIWindows_FriendUIShield })
                    {
                        s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)tab);
                        Assert.True(s.IsOpen(tab));
                        Assert.Null(GameObject.Find(board));
                    }
                    // the bar's close: no bar, tabs or friends' screen left
                    s.Click("UI Root/GUI_PUBLICTOP/CloseBtn");
                    Assert.True(s.RunUntil(() => null == GameObject.Find("UI Root/GUI_PUBLICTOP")));
                    Assert.Null(GameObject.Find("UI Root/GUI_PUBLICNEWLEFT"));
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_FriendUIShield));
                    Assert.Null(GameObject.Find(board));
                }
            }
        }

        [Fact]
        public void TheOthersFriendRequestHintsAndIsAcceptedFromItsList()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("q1"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "q2", "Bobo"))
                {
                    // the other one asks (as his search result's add button does): the hint queue shows the request
                    bob.Game.SpriteAddFriend(aliceID, "Alice", 0);
                    // (the player clicks the hint once it shows: the hint queue fills it over frames)
                    Assert.True(s.RunUntil(() =>
                    {
                        if (null != GameObject.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_2"))
                        {
                            s.Click("UI Root/GUI_HINTQUEUE/BotActivityBtn_2");
                        }
                        return s.IsOpen(E_UIWindows_Type.E_UIWindows_FriendUIRequestList);
                    }));
                    Assert.True(s.RunUntil(() => Names(s, RequestUI + "/listBox", "lblRoleName").Count == 1));
                    Assert.Equal("Bobo", Names(s, RequestUI + "/listBox", "lblRoleName")[0]);
                    // the row template stands hidden: the one row shown is the request's
                    Assert.Single(GameObject.Find(RequestUI).GetComponentsInChildren<FriendRequestItem>());
                    Assert.Null(GameObject.Find("UI Root/GUI_HINTQUEUE/BotActivityBtn_2"));

                    // the request comes selected: accepting makes them friends on both sides
                    s.Click(RequestUI + "/BtnApply");
                    bob.WaitFor(s, 1516, e => string.Join(":", e.fields) == "1:Alice");
                    Assert.True(s.RunUntil(() => FriendsManager.isFriend(bob.RoleID)));
                    Assert.True(s.RunUntil(() => Names(s, RequestUI + "/listBox", "lblRoleName").Count == 0));
                    Assert.Empty(s.Servers.World.GetRole(aliceID).FriendApplies);

                    SocialJobTests.OpenFriends(s, E_UIWindows_Type.E_UIWindows_FriendUIFriends);
                    Assert.Equal(new List<string>() { "Bobo" }, Names(s, "UI Root/GUI_FRIENDSUI_FRIENDS/FriendsPartPage/Grid", "Name"));
                }
            }
        }

        [Fact]
        public void TheEnemyTabsSearchFindsTheRoleAgainAfterItsResultClosedAddsHimAndHintsForNoOneForHimAgainAndForTheSearcher()
        {
            using (GameSession s = new GameSession())
            {
                Assert.True(s.Login("q3"));
                Assert.True(s.CreateRole("Alice", 0));
                int aliceID = Global.Data.roleData.RoleID;
                using (Peer bob = Peer.Enter(s, "q4", "Bobo"))
                {
                    SocialJobTests.OpenFriends(s, E_UIWindows_Type.E_UIWindows_FriendUIEnemy);
                    s.Click(EnemyUI + "/SearchBtn");

                    // a name no role has: a hint, nothing found
                    s.Type(SearchUI + "InputUserName", "Nobody");
                    s.Click(SearchUI + "btnSearch");
                    Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_MEIYOUSOUSUODAOGAI4535"))));
                    Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_FriendUISearchResult));

                    // his name: found; the result's close button closes it, and the next search finds him again
                    for (int round = 0; round < 2; round++)
                    {
                        if (round == 1)
                        {
                            s.Click(ResultUI + "btnClose");
                            Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_FriendUISearchResult));
                            s.Click(EnemyUI + "/SearchBtn");
                        }
                        s.Type(SearchUI + "InputUserName", "Bobo");
                        s.Click(SearchUI + "btnSearch");
                        Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_FriendUISearchResult)));
                        Assert.Equal(new List<string>() { "Bobo" }, Names(s, ResultUI + "HaveFriend/ScrollView/listBox", "Name"));
                    }
                    // added to the enemies at once
                    s.Click(ResultUI + "BtnAdd");
                    Assert.True(s.RunUntil(() => Names(s, EnemyUI + "/Grid", "Name").Count == 1));
                    Assert.Equal("Bobo", Names(s, EnemyUI + "/Grid", "Name")[0]);
                    Assert.Equal(2, s.Servers.World.GetRole(aliceID).Friends[0].FriendType);
                    Assert.False(FriendsManager.isFriend(bob.RoleID));

                    // him again: already listed, not searched; the player himself: refused
                    s.Click(EnemyUI + "/SearchBtn");
                    s.Type(SearchUI + "InputUserName", "Bobo");
                    s.Click(SearchUI + "btnSearch");
                    Assert.Contains(TMLocalization.Get("STR_YIJINGZAILIEBIAOZHONG3370"), s.Hints());
                    s.Type(SearchUI + "InputUserName", "Alice");
                    s.Click(SearchUI + "btnSearch");
                    Assert.NotNull(GameObject.Find("UI Root/GUI_CommonMessageTMNew"));
                    Assert.Single(s.Servers.World.GetRole(aliceID).Friends);
                }
            }
        }
    }
}
