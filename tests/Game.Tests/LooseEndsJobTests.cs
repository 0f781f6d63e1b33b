using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// Loose ends of several screens: the titles' 转职 tab.
    /// </summary>
    public class LooseEndsJobTests
    {
        private const string Tabs = "UI Root/GUI_PUBLICNEWLEFT/BtnGrid/";

        [Fact]
        public void TheTitlesTransferTabOpensTheTransferScreen()
        {
            using (GameSession s = new GameSession())
            {
                WelfareJobTests.Warrior(s, "Tabbed", r => r.Data.Level = 150);
                CharacterJobTests.ClickEntrance(s, "CenterBtn_ChengHao", E_UIWindows_Type.E_UIWindows_ChengHao);
                string tab = Tabs + "BtnItem" + (int)E_UIWindows_Type.E_UIWindows_MenPai;
                Assert.Equal("转职", s.Text(tab + "/BtnLabel"));
                s.Click(tab);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_ZhuanZhiFuWen)));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_ChengHao));
                Assert.Equal("一转", s.Text("UI Root/GUI_ZHUANZHI_FUWEN/NextName_Lbl"));
                Assert.Equal("150", s.Text("UI Root/GUI_ZHUANZHI_FUWEN/NeedLevel_Lbl"));
            }
        }
    }
}
