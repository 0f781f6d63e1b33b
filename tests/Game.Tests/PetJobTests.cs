using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The pets' screens from the entrance's pet button: the pet system's 羁绊 tab (PetGroupProperty.xml's
    /// combinations) against the pets the role has sent to fight, which the client asks of the server on entry.
    /// </summary>
    public class PetJobTests
    {
        [Fact]
        public void BondTabShowsTheCombinationsActiveWhoseEveryPetIsOut()
        {
            using (GameSession s = new GameSession())
            {
                // one pet out (3001): combination 2 needs it alone, combination 1 also 3002
                EntranceScreensBTests.Warrior(s, "Petter", role => role.EquipPets.Add(new GoodsData { Id = 900001, GoodsID = 3001, GCount = 1, Site = 5000 }));
                Assert.True(s.RunUntil(() => null != Global.Data.equipPet && 1 == Global.Data.equipPet.Count));

                s.OpenEntrance();
                s.Click("UI Root/GUI_UIENTRANCENEW/CenterBtn_JingLing");
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindows_JingLin_Main)));
                Assert.Equal("羁绊", s.Text("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindow_JingLin_ZuHe + "/BtnLabel"));
                s.Click("UI Root/GUI_PUBLICNEWLEFT/BtnGrid/BtnItem" + (int)E_UIWindows_Type.E_UIWindow_JingLin_ZuHe);
                Assert.True(s.IsOpen(E_UIWindows_Type.E_UIWindow_JingLin_ZuHe));
                Assert.False(s.IsOpen(E_UIWindows_Type.E_UIWindows_JingLin_Main));

                Transform grid = s.Find("UI Root/GUI_JINGLINGPETZUHE/Grid").transform;
                Assert.True(s.RunUntil(() => 2 == grid.childCount));
                Dictionary<int, bool> shown = new Dictionary<int, bool>();
                for (int i = 0; i < grid.childCount; i++)
                {
                    PetShowItem item = grid.GetChild(i).GetComponent<PetShowItem>();
                    shown[item.groupProperty.ID] = item.zhuZhanEffect.activeSelf && !item.inactiveMask.activeSelf;
                }
                Assert.True(shown[2]);
                Assert.False(shown[1]);
            }
        }
    }
}
