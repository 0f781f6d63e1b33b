using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using GameServer;
using Server.Data;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// The screens behind the main screen's entrance buttons 角色 (the role's attributes), 成就, 称号, 图鉴
    /// (wings), 饰品 and 美兰, clicked as a player does against the servers' stand-in.
    /// </summary>
    public class EntranceScreensATests
    {
        private const string Entrance = "UI Root/GUI_UIENTRANCENEW/";
        private const string Role = "UI Root/GUI_NEWROLEUI/RightAnchor/ShuXingPanel/";

        private static T Open<T>(GameSession s, string button, E_UIWindows_Type type) where T : TMUIBase
        {
            s.OpenEntrance();
            s.Click(Entrance + button);
            Assert.True(s.RunUntil(() => s.IsOpen(type)), button);
            return s.Screen<T>(type);
        }

        [Fact]
        public void EntranceButtonsOpenTheirScreensWithTheRoleOwnData()
        {
            using (GameSession s = new GameSession())
            {
                // a warrior whose record the server changed while he was offline
                Assert.True(s.Login("entrant"));
                Assert.True(s.CreateRole("Entrant", 0));
                RoleState role = s.Servers.World.FindRoleByName("Entrant");
                s.StopClient();
                role.Data.Level = 3;
                role.Strength = 26;
                role.Data.TitleDatas = new List<TitleData> { new TitleData { ID = 5, IsUse = 1 } };
                role.Data.MyWingData = new WingData { WingID = 2, ForgeLevel = 4, Using = 1 };
                role.Data.OrnamentHoleInfoList = new List<Ornament_HoleMiniInfo> { new Ornament_HoleMiniInfo { nHoleIndex = 1, nOpenState = 1, nGoodsID = 7001, nGoodsDBID = 77 } };
                s.StartClient();
                Assert.True(s.Login("entrant"));
                s.Click("UI Root/GUI_SELECTROLE/EnterBtn");
                Assert.True(s.RunUntil(() => null != PlayZone.GetInstance() && Global.Data.PlayGame && null != Global.Data.CurrentPropData));

                // 角色: name and level, experience, the four attributes the server sent, life
                Open<RoleUILogic>(s, "CenterBtn_JueSe", E_UIWindows_Type.E_UIWindows_RoleUI);
                Assert.Equal("Entrant     3级", s.Text("UI Root/GUI_NEWROLEUI/Name_Label"));
                Assert.Equal("3级", s.Text(Role + "LevelValue"));
                Assert.Equal("力量", s.Text(Role + "Up/120/ShuXingStatic"));
                Assert.Equal("26", s.Text(Role + "Up/120/ShuXingValue"));
                Assert.Equal("智力", s.Text(Role + "Up/121/ShuXingStatic"));
                Assert.Equal("20", s.Text(Role + "Up/121/ShuXingValue"));
                Assert.Equal("生命上限", s.Text(Role + "Down/13/ShuXingStatic"));
                Assert.Equal("1000/1000", s.Text(Role + "Down/13/ShuXingValue"));
                // PointToShuXing.xml, warrior: a strength point 1 to 1.5 attack, an agility point 0.5 to 1 defence;
                // the worn novice sword adds 12-18 attack, the cloth 8-12 defence
                Assert.Equal("物理攻击", s.Text(Role + "Down/50/ShuXingStatic"));
                Assert.Equal("38-57", s.Text(Role + "Down/50/ShuXingValue"));
                Assert.Equal("18-32", s.Text(Role + "Down/52/ShuXingValue"));

                // 成就: the achievement screen opens (it holds no more than its frame)
                Open<NewChengJiuUILogicYouLi>(s, "CenterBtn_ChengJiu", E_UIWindows_Type.E_UIWindow_ChengJiuUiYouLi);

                // 称号: the role's titles
                ChengHaoLogic titles = Open<ChengHaoLogic>(s, "CenterBtn_ChengHao", E_UIWindows_Type.E_UIWindows_ChengHao);
                Assert.Equal(5, Assert.Single(titles.m_TitleDatas).ID);

                // 图鉴: the wings screen with the role's wing stage and star
                Open<ChiBangUILogic>(s, "CenterBtn_TuJian", E_UIWindows_Type.E_UIWindows_ChiBangUI);
                Assert.Equal("2", s.Text("UI Root/GUI_CHIBANG/LevelLabel"));
                Assert.Equal("4", s.Text("UI Root/GUI_CHIBANG/StarLabel"));

                // 饰品: the screen asks for the role's ornament holes and gets them
                ShiPinZhuangPeiUILogic jewels = Open<ShiPinZhuangPeiUILogic>(s, "CenterBtn_ShiPin", E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei);
                Assert.True(s.RunUntil(() => null != jewels.EquipInfo));
                SOrnamentSys_HoleInfo hole = Assert.Single(jewels.EquipInfo.listHoleInfo);
                Assert.Equal(1, hole.nIndex);
                Assert.Equal(7001, hole.ItemInfo.nGoodsID);

                // 美兰: the book opens in place of the entrance
                s.OpenEntrance();
                s.Click(Entrance + "CenterBtn_MeiLan");
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_UIEntrance));
            }
        }
    }
}
