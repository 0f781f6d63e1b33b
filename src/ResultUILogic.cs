/*
 * Win or lose result window with a close callback. ShowUI shows WinObj or LoseObj and stores the
 * callback. Close runs base.Close first and then the stored callback, at most once.
 */
using System;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 结果
/// </summary>
public class ResultUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ResultUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Result;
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
        LoadUIByPath(UIConst.UI_RESULT_PATH);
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
    /// 结果 (胜负) 和关闭时的回调
    /// </summary>
    public bool m_IsSuccess;
    private Action<object> m_OnClose;

    public void ShowUI(bool isSuccess, Action<object> onClose)
    {
        m_IsSuccess = isSuccess;
        m_OnClose = onClose;
        GetGameObject("WinObj").SetActive(isSuccess);
        GetGameObject("LoseObj").SetActive(!isSuccess);
    }

    public override void Close()
    {
        // The callback is taken and cleared before base.Close, so a Close reached again, from the
        // callback or from Open's close-before-reopen, cannot run it twice.
        Action<object> onClose = m_OnClose;
        m_OnClose = null;
        base.Close();
        if (onClose != null)
        {
            // The window itself is passed as the callback's argument.
            onClose(this);
        }
    }
}
