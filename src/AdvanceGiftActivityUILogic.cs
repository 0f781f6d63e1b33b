using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 奇迹豪礼
/// </summary>
public class AdvanceGiftActivityUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public AdvanceGiftActivityUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_AdvancedGiftActivity;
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
        LoadUIByPath(UIConst.UI_ADVANCEGIFTACTIVITY_PATH);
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
    /// 最近一次收到的进阶礼包活动数据
    /// </summary>
    public MsgMActivityRsp m_ActivityData;

    /// <summary>
    /// 活动次数已达上限 (服务器返回错误)
    /// </summary>
    public bool m_IsActivityLimit = false;

    public void ReceiveData(MsgMActivityRsp data)
    {
        m_ActivityData = data;
        m_IsActivityLimit = false;
    }

    public void SetActivityLimit(bool isLimit)
    {
        m_IsActivityLimit = isLimit;
        if (isLimit)
        {
            Super.HintMainText(TMLocalization.Get("STR_BENRICISHUYIYONG5221"));
        }
    }
}
