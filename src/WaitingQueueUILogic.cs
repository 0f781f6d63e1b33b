/*
 * Runs a small top-level queue window that shows a status message, the player's queue position and
 * the server's connection count. It also offers change-server, cancel and quick-enter buttons. The
 * window does not act on these buttons itself: it passes each click to an EventHandler field that
 * the caller sets. Callers may set the text, QuickEnterServer, QueuePos and ConnCount before the
 * layout exists, because OnUILoadFinish wires the buttons and pushes the stored values onto the
 * labels. After that, RefreshWaitingQueue updates the fields and the labels together.
 */
using Server.Data;
using System;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// PVP排队
/// </summary>
public class WaitingQueueUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public WaitingQueueUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_WaitingQueue;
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
        LoadUIByPath(UIConst.UI_WAITINGQUEUE_PATH);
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
        // This closes the window directly rather than through CloseByPublicUI.
        Close();
    }

    /// <summary>
    /// 排队说明(服务器繁忙或队列已满)
    /// </summary>
    public string TextFiled_1
    {
        get { return m_TextFiled_1; }
        set
        {
            // A null value becomes empty, so the getter never returns null. The value is stored
            // even when the label does not exist yet, and OnUILoadFinish applies it later.
            m_TextFiled_1 = value ?? string.Empty;
            UILabel lbl = GetLabel("TextFiled_1");
            if (lbl != null)
            {
                lbl.text = m_TextFiled_1;
            }
        }
    }
    private string m_TextFiled_1 = string.Empty;

    /// <summary>
    /// 换服按钮
    /// </summary>
    public EventHandler turnClick;

    /// <summary>
    /// 取消(返回登录)按钮
    /// </summary>
    public EventHandler buttonClick;

    /// <summary>
    /// 快速进入推荐的服务器(sender 为 BuffServerInfo)
    /// </summary>
    public EventHandler quickEnterCallBack;

    /// <summary>
    /// 快速进入时进的服务器；为 null 时不显示快速进入
    /// </summary>
    public BuffServerInfo QuickEnterServer;

    /// <summary>
    /// 排在第几位、服务器当前人数
    /// </summary>
    public int QueuePos;
    public int ConnCount;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        TMButton turn = GetTMButton("TurnBtn");
        if (turn != null)
        {
            // The handler field is read at click time, so it can be set after loading. While it is
            // null, a click does nothing.
            turn.MouseLeftButtonUp = (go) => { if (turnClick != null) turnClick(this, EventArgs.Empty); };
        }
        TMButton cancel = GetTMButton("CancelBtn");
        if (cancel != null)
        {
            cancel.MouseLeftButtonUp = (go) => { if (buttonClick != null) buttonClick(this, EventArgs.Empty); };
        }
        TMButton quick = GetTMButton("QuickEnterBtn");
        if (quick != null)
        {
            // The button is shown only when a server to enter has been set beforehand.
            quick.gameObject.SetActive(QuickEnterServer != null);
            // The sender passed here is QuickEnterServer, not the window.
            quick.MouseLeftButtonUp = (go) => { if (quickEnterCallBack != null) quickEnterCallBack(QuickEnterServer, EventArgs.Empty); };
        }
        // Assigning the stored text to itself pushes it onto the label, which exists only from
        // this point on.
        TextFiled_1 = m_TextFiled_1;
        RefreshWaitingQueue(QueuePos, ConnCount);
    }

    /// <summary>
    /// 排队位置和服务器人数
    /// </summary>
    public void RefreshWaitingQueue(int pos, int connCount)
    {
        // The values are stored even when the labels are missing, so a later OnUILoadFinish can
        // show them again.
        QueuePos = pos;
        ConnCount = connCount;
        UILabel lbl = GetLabel("QueuePos_Lbl");
        if (lbl != null)
        {
            lbl.text = pos.ToString();
        }
        UILabel count = GetLabel("ConnCount_Lbl");
        if (count != null)
        {
            count.text = connCount.ToString();
        }
    }
}
