/*
 * Opens a closable window at the guide level, not full screen, loading its layout fresh on every
 * Open. InitializeComponent connects the close button, when found, to Close. SetUnVisible only
 * clears the visibility flag.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 玩法引导
/// </summary>
public class PlayGameGuideUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public PlayGameGuideUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_PlayGameGuide;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_Guide;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // An open window is closed first, so every Open starts from a closed state before it loads
        // again.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_PLAYGAMEGUIDE_PATH);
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
    /// 隐藏游戏指引
    /// </summary>
    public void SetUnVisible()
    {
        bSetVisible = false;
    }
}
