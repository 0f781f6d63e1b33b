using System;

/// <summary>
/// 断线重连窗口的选择: BtnEvent 1 重连 2 返回登录 (ReconnectionUI.BTN_EVENT_ID_*), NetFlag 重连后怎么处理
/// (ReconnectionUI.NET_FLAG_*), BtnIsClick 是否玩家点的按钮(否则为自动重连)
/// </summary>
public class ReconnectionEventArgs : EventArgs
{
    public int BtnEvent;
    public int NetFlag;
    public bool BtnIsClick;
}

public delegate void ReconnectionEventHandler(object sender, ReconnectionEventArgs e);
