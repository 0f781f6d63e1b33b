using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 勇者试炼
/// </summary>
public class ActivityWarriorTestUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ActivityWarriorTestUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_YongZheShiLian;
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
        LoadUIByPath(UIConst.UI_ACTIVITYWARRIORTEST_PATH);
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
    /// 重置勇者试炼
    /// </summary>
    public static void OnBtnResetClick(GameObject go)
    {
        YongZheShiLianManager.RequestReset();
    }

    /// <summary>
    /// 刷新 (after the server's round data)
    /// </summary>
    public void RefreshUI()
    {
        UILabel label = GetLabel("InfoLabel");
        if (label != null)
        {
            label.text = TMLocalization.Get("STR_HUODONG21");
        }
    }
}
