using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The abyss contest (深渊争霸) from the cross-server activities' list: its map of territories, the one a guild may
    /// fight for entered from its window, and the contest's info panel there with the scene's numbers and the flag the
    /// servers' stand-in gives to the guild of whoever knocks it down.
    /// </summary>
    public class ContestJobTests
    {
        private const string Main = "UI Root/GUI_ShenYuanZhengBaMain/CastleWarUILeft/";
        private const string Fight = "UI Root/GUI_ShenYuanZhengBaRequestFight/";
        private const string Info = "UI Root/GUI_SHENYUANZHENGBAINFO/";

        [Fact]
        public void AGuildsMemberEntersTheOpenTerritoryAndItsPanelShowsTheSceneAndTheFlagTaken()
        {
            using (GameSession s = new GameSession())
            using (SocialJobTests.Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);

                // the territories (ShenYuanZhengBa.xml): the C-level one vacant, the A-level one locked and refused
                KuaFuActivityJobTests.OpenCard(s, 4401);
                Assert.True(s.RunUntil(() => null != UnityEngine.GameObject.Find(Main + "1")
                    && TMLocalization.Get("STR_XUWEIYIDAI543") == s.Text(Main + "1/serverName")));
                Assert.Null(UnityEngine.GameObject.Find(Main + "1/lock"));
                Assert.Null(UnityEngine.GameObject.Find("UI Root/GUI_ShenYuanZhengBaMain/LingDiCell"));
                Assert.True(s.Find(Main + "2/lock").activeSelf);
                s.Click(Main + "2");
                Assert.True(s.RunUntil(() => s.Hints().Contains(TMLocalization.Get("STR_GAILINGDIZHENGBAYI534"))));

                // the open one: nobody in it, no flag taken; entered
                s.Click(Main + "1");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_RequestFightUI)));
                Assert.Equal("0/50", s.Text(Fight + "currentPlaySizeValue"));
                Assert.Equal(TMLocalization.Get("STR_ZANWUZHANMENG24"), s.Text(Fight + "teamNameValue"));
                s.Click(Fight + "BtnFight");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2025 && alice.InMap));

                // the panel: the role alone, of its guild, the flag where the map has it, not taken yet
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_InfoUI) && "1/50" == s.Text(Info + "RoleNum")));
                Assert.Equal("深渊荒原", s.Text(Info + "LingDiName"));
                Assert.Equal("1", s.Text(Info + "MyNum"));
                Assert.Equal(TMLocalization.Get("STR_ZANWUZHANMENG24"), s.Text(Info + "BangHuiName"));
                Assert.Equal("500,400", s.Text(Info + "QiZhiPos"));

                // the flag knocked down by auto-fight: the guild holds it
                s.Click("UI Root/GUI_MainUI/TightBotBtnGuajiIcon");
                Assert.True(s.RunUntil(() => "Knights" == s.Text(Info + "BangHuiName"), 3000));
            }
        }
    }
}
