using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 合服活动-累计充值
/// </summary>
public class HeFuRecordUpChargeUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public HeFuRecordUpChargeUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeFuHuoDong_TotalCharge;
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
        LoadUIByPath(UIConst.UI_HEFURECORDUPCHARGE_PATH);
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

    public ResHFActivityData m_ActivityData;
    public ResHFActivityAwardData m_AwardData;

    public void RefreshActivityInfo(ResHFActivityData data)
    {
        m_ActivityData = data;
    }

    public void RefreshAwardResult(ResHFActivityAwardData data)
    {
        m_AwardData = data;
    }
}
