using AldaRix.GameEngine;
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 激活商城
/// </summary>
public class BinFenActiveShopLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BinFenActiveShopLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BinFen_ActiveShop;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_BINFENACTIVESHOP_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    private ColorfulGiftShopLimitRes m_LimitData;

    /// <summary>
    /// 商店静态内容 (after the shop table arrived): the personal buy limits are asked for.
    /// </summary>
    public void InitStatic()
    {
        GameInstance.Game.GetDuiHuanDataInfo();
    }

    /// <summary>
    /// 个人购买次数
    /// </summary>
    public void RecInfoData(ColorfulGiftShopLimitRes data)
    {
        m_LimitData = data;
    }

    /// <summary>
    /// 购买成功
    /// </summary>
    public void BuySuccess(ColorfulGiftBGRes data)
    {
        Super.HintMainText(TMLocalization.Get("STR_LINGQUCHENGGONG3138"), 0, MainHintLogic.HintIconType.Goods);
        InitStatic();
    }
}
