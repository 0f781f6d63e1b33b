/*
 * Turns the inherited gem-merge window into the fruit-merge window by overriding only three
 * answers: its window type, its prefab path and the merge kind RongHe_GUOSHI.
 */
using AldaRix.UIEngine;

/// <summary>
/// 果实合成: 宝石合成的界面, 列出合成表里果实合成的各行
/// </summary>
public class HeChengGuoShiLogic : HeChengBaoShiLogic
{
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeCheng_GuoShi;
    }

    protected override string UIPath()
    {
        return UIConst.UI_HECHENGGUOSHI_PATH;
    }

    protected override HeChengLogic.RongHeLogic Kind()
    {
        return HeChengLogic.RongHeLogic.RongHe_GUOSHI;
    }
}
