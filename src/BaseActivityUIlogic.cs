using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 活动
/// </summary>
public class BaseActivityUIlogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BaseActivityUIlogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic;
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
        LoadUIByPath(UIConst.UI_BASEACTIVITY_PATH);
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
    /// 打开时显示的活动页
    /// </summary>
    public ActivityPart_enum m_StartType;

    /// <summary>
    /// 指定打开的日常活动详情, 没有时为 null
    /// </summary>
    public RiChangPart_enum? m_ZhiDingPart = null;

    /// <summary>
    /// 战盟详细信息 (战盟活动页使用)
    /// </summary>
    public BangHuiDetailData m_BangHuiDetailData;

    public void ShowUI(ActivityPart_enum startType)
    {
        m_StartType = startType;
        m_ZhiDingPart = null;
    }

    public void OpenZHiDingPanel(RiChangPart_enum part)
    {
        m_ZhiDingPart = part;
    }

    public void NotifyBangHuiDetailData(BangHuiDetailData data)
    {
        m_BangHuiDetailData = data;
    }
}
