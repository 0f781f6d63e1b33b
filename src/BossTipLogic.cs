/*
 * Shows a boss warning text that closes itself after a set time. RefreshUI stores the text and
 * duration and writes the label when the layout is present. OnUILoadFinish repeats that call, so a
 * warning set before loading still shows, and Update counts the time down.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// Boss 警告
/// </summary>
public class BossTipLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BossTipLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BossTip;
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
        LoadUIByPath(UIConst.UI_BOSSTIP_PATH);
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

    private const string n_TipLabel = "TipLabel";

    private string m_Text = string.Empty;
    /// <summary>
    /// Remaining display time in seconds; zero or less never starts the countdown, so the window
    /// stays until closed by hand.
    /// </summary>
    private float m_LeftSecs = 0f;

    /// <summary>
    /// Boss警告: the text stays for seconds, then the window closes.
    /// </summary>
    public void RefreshUI(string text, float seconds)
    {
        m_Text = text;
        m_LeftSecs = seconds;
        UILabel label = GetLabel(n_TipLabel);
        if (label != null)
        {
            label.text = m_Text;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshUI(m_Text, m_LeftSecs);
    }

    public override void Update(float deltaTime)
    {
        if (m_LeftSecs > 0)
        {
            // For example, 3 seconds with 0.5-second frames reaches 0 on the sixth update, and the
            // window closes.
            m_LeftSecs -= deltaTime;
            if (m_LeftSecs <= 0)
            {
                Close();
            }
        }
    }
}
