/*
 * Runs the joystick panel on the main-UI layer and holds a static switch that SetJoyStickState
 * flips. The switch is stored even when no window instance is found. Turning it on opens the
 * window if needed before the panel's GameObject is shown or hidden.
 */
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 摇杆
/// </summary>
public class JoystickLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public JoystickLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Joystick;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUI;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_JOYSTICK_PATH);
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
    /// 摇杆可用
    /// </summary>
    public static bool IsJoyStickEnabled = true;

    /// <summary>
    /// 打开或关闭摇杆
    /// </summary>
    public static void SetJoyStickState(bool enable)
    {
        IsJoyStickEnabled = enable;
        JoystickLogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Joystick) as JoystickLogic;
        if (ui == null)
        {
            return;
        }
        // Disabling never closes the window. It only deactivates the panel below, so enabling it
        // again just reactivates that panel.
        if (enable && !ui.isOpen())
        {
            ui.Open();
        }
        if (ui.aTmUIPanel != null)
        {
            ui.aTmUIPanel.gameObject.SetActive(enable);
        }
    }
}
