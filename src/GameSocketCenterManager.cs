/*
 * Routes each incoming game command to at most one handler, looked up by command ID in a
 * dictionary shared by the single lazily created instance. Other code registers handlers and feeds
 * every command through GameSocketCommand.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;

/// <summary>
/// 游戏连接上的指令先经过这里: 按指令号交给登记的处理函数 (在 PlayZone 自己的处理之前)
/// </summary>
public class GameSocketCenterManager
{
    private static GameSocketCenterManager m_Instance;

    private Dictionary<int, Action<MUSocketConnectEventArgs>> m_Handlers = new Dictionary<int, Action<MUSocketConnectEventArgs>>();

    public static GameSocketCenterManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new GameSocketCenterManager();
        }
        return m_Instance;
    }

    /// <summary>
    /// 登记指令 cmdID 的处理函数
    /// </summary>
    public void Register(int cmdID, Action<MUSocketConnectEventArgs> handler)
    {
        // Each command ID holds one handler, so registering the same cmdID again replaces the
        // earlier handler rather than adding a second one.
        m_Handlers[cmdID] = handler;
    }

    public void UnRegister(int cmdID)
    {
        m_Handlers.Remove(cmdID);
    }

    /// <summary>
    /// 收到指令 (TCPGame.SocketCommand)
    /// </summary>
    public void GameSocketCommand(object sender, MUSocketConnectEventArgs e)
    {
        if (e == null)
        {
            return;
        }
        Action<MUSocketConnectEventArgs> handler;
        // Commands with no registered handler, or with a null one, are dropped without any effect.
        if (m_Handlers.TryGetValue(e.CmdID, out handler) && handler != null)
        {
            handler(e);
        }
    }
}
