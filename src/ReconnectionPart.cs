/*
 * Dialog content with reconnect and back-to-login buttons. BindButtons attaches the click handlers
 * once, from Start or from SetListener, whichever runs first. Each click goes through Report,
 * which makes the DalbeNo.UI call for the reconnection window with false and then passes the
 * choice to the stored listener.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 断线重连对话框的内容：ReconnectBtn 重连，BackLoginBtn 返回登录。
/// 点击时关掉对话框并把选择报告给 SetListener 给的处理者。
/// </summary>
public class ReconnectionPart : MonoBehaviour
{
    public const string n_ReconnectBtn = "ReconnectBtn";
    public const string n_BackLoginBtn = "BackLoginBtn";

    private ReconnectionEventHandler m_Listener;

    /// <summary>
    /// Set on the first bind so that calls from both Start and SetListener attach the handlers only
    /// once.
    /// </summary>
    private bool m_Bound = false;

    /// <summary>
    /// 之后的点击报告给 listener
    /// </summary>
    public void SetListener(ReconnectionEventHandler listener)
    {
        m_Listener = listener;
        BindButtons();
    }

    private void Start()
    {
        BindButtons();
    }

    private void BindButtons()
    {
        if (m_Bound)
        {
            return;
        }
        m_Bound = true;
        // A missing child button is skipped and the other one still works.
        Transform reconnect = transform.Find(n_ReconnectBtn);
        if (reconnect != null)
        {
            UIEventListener.Get(reconnect.gameObject).onClick = delegate (GameObject go)
            {
                Report(ReconnectionUI.BTN_EVENT_ID_RECONNECT);
            };
        }
        Transform back = transform.Find(n_BackLoginBtn);
        if (back != null)
        {
            UIEventListener.Get(back.gameObject).onClick = delegate (GameObject go)
            {
                Report(ReconnectionUI.BTN_EVENT_ID_BACK_LOGIN);
            };
        }
    }

    private void Report(int btnEvent)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_ReconnectionUI, false);
        if (m_Listener != null)
        {
            ReconnectionEventArgs e = new ReconnectionEventArgs();
            e.BtnEvent = btnEvent;
            // Every click reports the immediate-reconnection net flag and BtnIsClick true; only
            // BtnEvent tells the two buttons apart.
            e.NetFlag = ReconnectionUI.NET_FLAG_IMMEDIATE_RECONNECTION;
            e.BtnIsClick = true;
            m_Listener(this, e);
        }
    }
}
