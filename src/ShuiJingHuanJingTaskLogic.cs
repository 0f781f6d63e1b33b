/*
 * Task panel for ShuiJingHuanJing. Open closes any open instance, loads the prefab and opens it as
 * a non-full-screen window, and the close button calls Close. After loading, m_InfoPanel is looked
 * up by name.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 水晶幻境任务面板
/// </summary>
public class ShuiJingHuanJingTaskLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShuiJingHuanJingTaskLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_XinChenTask;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_SHUIJINGHUANJINGTASK_PATH);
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
    /// 任务信息面板(任务框展开时藏起来)
    /// </summary>
    public GameObject m_InfoPanel;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_InfoPanel = GetGameObject("InfoPanel");
        // Falls back to the panel's own GameObject when the prefab has no InfoPanel child, so
        // m_InfoPanel is non-null whenever aTmUIPanel exists.
        if (m_InfoPanel == null && aTmUIPanel != null)
        {
            m_InfoPanel = aTmUIPanel.gameObject;
        }
    }
}
