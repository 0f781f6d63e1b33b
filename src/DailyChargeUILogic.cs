using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 每日充值
/// </summary>
public class DailyChargeUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public DailyChargeUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_DailyCharge;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_DAILYCHARGE_PATH);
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
        Close();
    }

    /// <summary>
    /// 最近一次收到的每日累计充值活动数据
    /// </summary>
    public MsgMActivityRsp m_ActivityData;

    public void ResponseActivityData_DownMsg(MsgMActivityRsp data)
    {
        m_ActivityData = data;
    }
}
