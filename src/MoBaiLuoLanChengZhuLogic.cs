/*
 * Concrete window for the LuoLanChengZhu variant; it only supplies the window type that
 * MoBaiLogic.Open stores.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

public class MoBaiLuoLanChengZhuLogic : MoBaiLogic
{
    public MoBaiLuoLanChengZhuLogic() { }
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MobaiLuoLanChengZhu;
    }
}
