/*
 * Concrete window for the ZuiQiangZhanLi variant, supplying only the window type MoBaiLogic reads.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic; 

public class MoBaiPKZhiWangLogic : MoBaiLogic
{
    public MoBaiPKZhiWangLogic() { }
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MobaiZuiQiangZhanLi;
    }
}
