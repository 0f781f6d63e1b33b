using AldaRix.GameEngine;
using AldaRix.UIEngine;

/// <summary>
/// 物品提示服务: the goods tip window (GoodIconTip) seen from the game, without opening it.
/// </summary>
public static class GTipServiceEx
{
    private static GoodIconTip TipWindow
    {
        get
        {
            return GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodIconTip) as GoodIconTip;
        }
    }

    /// <summary>
    /// 物品提示的部件, 提示窗口没有时为null
    /// </summary>
    public static GGoodTips GGoodTipsWindow
    {
        get
        {
            GoodIconTip tip = TipWindow;
            return null != tip ? tip.GoodTipsPart : null;
        }
    }

    /// <summary>
    /// 正在等服务器发来链接的物品
    /// </summary>
    public static bool IsWaitting
    {
        get
        {
            GoodIconTip tip = TipWindow;
            return null != tip && tip.IsWaitting;
        }
        set
        {
            GoodIconTip tip = TipWindow;
            if (null != tip)
            {
                tip.IsWaitting = value;
            }
        }
    }

    public static void CloseEquipsTipWindow()
    {
        GoodIconTip tip = TipWindow;
        if (null != tip && tip.isOpen())
        {
            tip.CloseEquipsTipWindow();
        }
    }

    public static void CloseGoodsTipWindow()
    {
        GoodIconTip tip = TipWindow;
        if (null != tip && tip.isOpen())
        {
            tip.CloseGoodsTipWindow();
        }
    }

    /// <summary>
    /// 关掉提示窗口和它上面的子窗口, 不再等链接的物品
    /// </summary>
    public static void ClearChildWindow()
    {
        GoodIconTip tip = TipWindow;
        if (null == tip)
        {
            return;
        }
        tip.IsWaitting = false;
        if (tip.isOpen())
        {
            tip.Close();
        }
    }
}
