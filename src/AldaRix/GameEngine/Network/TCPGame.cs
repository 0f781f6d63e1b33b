/*
 * Holds one connection to the game server and turns its socket events into three events for the
 * rest of the game. Connect creates a TCPClient on demand. When the socket reports a successful
 * connect, LoginOn sends command 80 built from the shared Session. Only a non-negative reply to
 * command 80 marks the connection as logged in. Every other command is forwarded to SocketCommand,
 * and every failure path goes through RaiseFailed. Sends go through the current client and return
 * false when there is none.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network.Protocol;
using Server.Data;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// 与游戏服务器的连接和全部请求.
    ///
    /// 登录游戏服务器: Connect连上后先发LOGIN_ON(80) "UserID:UserName:UserToken:GamePingTaiID:ServerID",
    /// 服务器回80, 第一个字段不小于0为成功(触发SocketSuccess), 小于0为错误码(触发SocketFailed, CmdID为80).
    /// 之后收到的指令都交给SocketCommand; 断线, 连接或发送失败触发SocketFailed.
    ///
    /// 请求数据: 除注明protobuf的以外, 都是以':'连接的字段(一般第一个字段为角色ID), 见各请求函数.
    /// </summary>
    public partial class TCPGame
    {
        /// <summary>
        /// 进入游戏连续失败的次数(INIT_GAME返回令牌错误时重试用)
        /// </summary>
        public static int connectFailedCount = 0;

        /// <summary>
        /// Null until the first Connect or ResetGameClient, and null again after DisconnectKF, so
        /// every method that uses it checks for null first.
        /// </summary>
        private TCPClient _GameClient = null;
        /// <summary>
        /// Shared login and role data: LoginOn reads its user fields and RoleID falls back to it.
        /// </summary>
        private Session _CurrentSession = new Session();
        /// <summary>
        /// Set true only by a successful reply to command 80. It is cleared before each connect, on
        /// reset and disconnect, and on socket failures.
        /// </summary>
        private bool _ConnectedState = false;

        /// <summary>
        /// 是否正在向别人求婚(等待对方回复)
        /// </summary>
        public bool isRequestMarryRole = false;

        /// <summary>
        /// 连接或登录失败, 断线
        /// </summary>
        public event SocketConnectEventHandler SocketFailed;

        /// <summary>
        /// 登录游戏服务器成功
        /// </summary>
        public event SocketConnectEventHandler SocketSuccess;

        /// <summary>
        /// 收到服务器指令
        /// </summary>
        public event SocketConnectEventHandler SocketCommand;

        public TCPGame()
        {
        }

        public TCPClient GameClient
        {
            get { return _GameClient; }
        }

        public Session CurrentSession
        {
            get { return _CurrentSession; }
        }

        public Session GetCurrentSession()
        {
            return _CurrentSession;
        }

        /// <summary>
        /// 已登录游戏服务器且连接未断开
        /// </summary>
        public bool ConnectedState
        {
            // Both the login flag and the live socket state must hold, so a dropped socket reads
            // as not connected even before its Disconnect event clears the flag.
            get { return _ConnectedState && null != _GameClient && _GameClient.Connected; }
        }

        #region 连接

        /// <summary>
        /// 连接游戏服务器(地址来自服务器列表), 连上后自动登录
        /// </summary>
        /// <param name="firstConnect">是否是从选择角色界面的第一次连接</param>
        public void Connect(string ip, int port, bool firstConnect = false)
        {
            // An existing client is reused with its handler still attached. A new one is made only
            // on first use or after DisconnectKF.
            if (null == _GameClient)
            {
                ResetGameClient();
            }

            // Cleared before connecting so ConnectedState stays false until the login reply
            // arrives.
            _ConnectedState = false;
            MUDebug.Log(string.Format("TCPGame.Connect {0}:{1} first={2}", ip, port, firstConnect));
            _GameClient.Connect(ip, port);
        }

        /// <summary>
        /// 换一个新的连接对象(事件处理保持不变)
        /// </summary>
        public void ResetGameClient()
        {
            if (null != _GameClient)
            {
                // The handler is removed before Destroy so the old client's last events no longer
                // reach this object.
                _GameClient.SocketConnect -= GameClientSocketConnect;
                _GameClient.Destroy();
            }

            _ConnectedState = false;
            // The new client gets the same handler, so subscriptions to SocketFailed,
            // SocketSuccess and SocketCommand carry over unchanged.
            _GameClient = new TCPClient(10);
            _GameClient.SocketConnect += GameClientSocketConnect;
        }

        /// <summary>
        /// 主动断开, 不触发SocketFailed
        /// </summary>
        public void Disconnect()
        {
            _ConnectedState = false;
            if (null != _GameClient)
            {
                _GameClient.Disconnect(SocketShutdown.Both);
            }
        }

        /// <summary>
        /// 离开跨服服务器: 断开并丢掉这个连接, 回原服时重新建立
        /// </summary>
        public void DisconnectKF()
        {
            _ConnectedState = false;
            if (null != _GameClient)
            {
                // Unlike Disconnect, the client is destroyed and dropped, so the next Connect
                // builds a new one through ResetGameClient.
                _GameClient.SocketConnect -= GameClientSocketConnect;
                _GameClient.Destroy();
                _GameClient = null;
            }
        }

        /// <summary>
        /// 连接对象的事件(在接收线程中)
        /// </summary>
        private void GameClientSocketConnect(object sender, MUSocketConnectEventArgs e)
        {
            // Ignores events from any client other than the current one, such as a client already
            // replaced by ResetGameClient or DisconnectKF.
            if (sender != _GameClient)
            {
                return;
            }

            switch ((EnumSocketType)e.NetSocketType)
            {
                case EnumSocketType.Connect:
                    // A successful socket connect is not yet a login. LoginOn sends command 80,
                    // and the login result comes back later as a Tcp event.
                    if (e.Error == "Success")
                    {
                        LoginOn();
                    }
                    else
                    {
                        MUDebug.LogWarning("TCPGame connect failed: " + e.Error);
                        RaiseFailed(e, TMLocalization.Get("STR_LIANJIEYOUXIWUQI2203"));
                    }
                    break;
                case EnumSocketType.ConnectFailed:
                case EnumSocketType.SendFailed:
                    _ConnectedState = false;
                    RaiseFailed(e, TMLocalization.Get("STR_LIANJIEYOUXIWUQI2203"));
                    break;
                case EnumSocketType.Disconnect:
                    _ConnectedState = false;
                    RaiseFailed(e, TMLocalization.Get("STR_Common_DisConnect"));
                    break;
                case EnumSocketType.Tcp:
                    // Command 80 is the reply to LoginOn, so it is handled here and never passed
                    // to SocketCommand.
                    if (e.CmdID == 80)
                    {
                        // Starts at -1 so a reply with no fields counts as failure. int.TryParse
                        // writes 0 for a non-numeric field, which counts as success. For example,
                        // a first field of 5 logs in, while -3 fails with the localized message
                        // followed by (-3).
                        int result = -1;
                        if (null != e.fields && e.fields.Length > 0)
                        {
                            int.TryParse(e.fields[0], out result);
                        }

                        if (result >= 0)
                        {
                            _ConnectedState = true;
                            // The delegate is copied to a local so the null check and the call use
                            // the same handler list, even if a handler unsubscribes on another
                            // thread in between.
                            SocketConnectEventHandler success = SocketSuccess;
                            if (null != success)
                            {
                                success(this, e);
                            }
                        }
                        else
                        {
                            RaiseFailed(e, TMLocalization.Get("STR_LIANJIEYOUXIWUQI2203") + "(" + result + ")");
                        }
                    }
                    else
                    {
                        SocketConnectEventHandler command = SocketCommand;
                        if (null != command)
                        {
                            command(this, e);
                        }
                    }
                    break;
            }
        }

        private void RaiseFailed(MUSocketConnectEventArgs e, string errorMsg)
        {
            // Failure events always ask the listener to show a message box with this text,
            // overwriting whatever the socket layer set.
            e.ErrorMsg = errorMsg;
            e.ShowMsgBox = true;
            SocketConnectEventHandler failed = SocketFailed;
            if (null != failed)
            {
                failed(this, e);
            }
        }

        /// <summary>
        /// 登录游戏服务器(LOGIN_ON)
        /// </summary>
        private void LoginOn()
        {
            // The field order is UserID, UserName, UserToken, GamePingTaiID, then the server ID,
            // joined with ':'. The Session must be filled in before Connect.
            string strcmd = TMTools.GetStringWithSplitStr(":", _CurrentSession.UserID, _CurrentSession.UserName, _CurrentSession.UserToken, _CurrentSession.GamePingTaiID, Global.Data.GameServerID);
            SendData(strcmd, 80);
        }

        #endregion 连接

        #region 发送

        /// <summary>
        /// 发送字符串指令
        /// </summary>
        public bool SendData(string strcmd, int cmdID)
        {
            if (null == _GameClient)
            {
                return false;
            }
            // The string is packed into a packet taken from the client's own OutPacketPool, and
            // the result is whatever the client's SendData reports.
            return _GameClient.SendData(TCPOutPacket.MakeTCPOutPacket(_GameClient.OutPacketPool, strcmd, cmdID));
        }

        /// <summary>
        /// 发送protobuf指令
        /// </summary>
        public bool SendData(byte[] bytesCmd, int cmdID)
        {
            if (null == _GameClient)
            {
                return false;
            }
            // A null payload is sent as an empty body instead of failing.
            bytesCmd = bytesCmd ?? new byte[0];
            return _GameClient.SendData(TCPOutPacket.MakeTCPOutPacket(_GameClient.OutPacketPool, bytesCmd, 0, bytesCmd.Length, cmdID));
        }

        /// <summary>
        /// These wrappers only turn the command enum into its integer ID.
        /// </summary>
        public bool SendMessage(TCPGameServerCmds cmd, string strcmd)
        {
            return SendData(strcmd, (int)cmd);
        }

        public bool SendMessage(TCPGameServerCmds cmd, byte[] bytesCmd)
        {
            return SendData(bytesCmd, (int)cmd);
        }

        /// <summary>
        /// 当前角色ID
        /// </summary>
        private int RoleID
        {
            get
            {
                // Uses the loaded role data first, and falls back to the Session's RoleID when no
                // role data is set.
                if (null != _CurrentSession.roleData)
                {
                    return _CurrentSession.roleData.RoleID;
                }
                return _CurrentSession.RoleID;
            }
        }

        #endregion 发送
    }
}
