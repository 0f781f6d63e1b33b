/*
 * Message-box window, not full screen, that shows the server's anti-addiction notice. Open closes
 * any open instance before loading the layout, and ServerData fills in the text label.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 防沉迷
/// </summary>
public class FangChenMiMsgLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FangChenMiMsgLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FangChenMi;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FANGCHENMIMSG_PATH);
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
        // Closes directly with Close, not through CloseByPublicUI as the full-screen windows do.
        Close();
    }

    /// <summary>
    /// 服务器的防沉迷公告
    /// </summary>
    public string m_Text = string.Empty;

    public void ServerData(string text)
    {
        // A null notice is stored as an empty string. The text is kept in m_Text even when no
        // TextLabel is found.
        m_Text = text ?? string.Empty;
        UILabel label = GetLabel("TextLabel");
        if (label != null)
        {
            label.text = m_Text;
        }
    }
}
