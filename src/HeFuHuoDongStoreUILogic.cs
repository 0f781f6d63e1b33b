using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 合服活动-商店
/// </summary>
public class HeFuHuoDongStoreUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public HeFuHuoDongStoreUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeFuHuoDong_Store;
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
        LoadUIByPath(UIConst.UI_HEFUHUODONGSTORE_PATH);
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

    /// <summary>
    /// 合服商店的购买结果和限购信息
    /// </summary>
    public ColorfulGiftBGRes m_BuyResult;
    public ColorfulGiftShopLimitRes m_LimitInfo;

    public void BuySuccessRefresh(ColorfulGiftBGRes res)
    {
        m_BuyResult = res;
    }

    public void ReturnGetItemInfo(ColorfulGiftShopLimitRes res)
    {
        m_LimitInfo = res;
    }
}
