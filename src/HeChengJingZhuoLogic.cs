/*
 * Follows the same pattern as the fruit window: it inherits the gem-merge window and overrides
 * only the window type, the prefab path and the merge kind, here RongHe_BAOSHISIJI.
 */
using AldaRix.UIEngine;

/// <summary>
/// 宝石精琢: 宝石合成的界面, 列出合成表里宝石精琢的各行
/// </summary>
public class HeChengJingZhuoLogic : HeChengBaoShiLogic
{
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeCheng_JingZhuoBaoShi;
    }

    protected override string UIPath()
    {
        return UIConst.UI_HECHENGJINGZHUO_PATH;
    }

    protected override HeChengLogic.RongHeLogic Kind()
    {
        return HeChengLogic.RongHeLogic.RongHe_BAOSHISIJI;
    }
}
