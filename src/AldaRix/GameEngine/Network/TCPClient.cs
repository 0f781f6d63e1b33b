// 帧格式 (客户端与服务器两个方向相同, 服务器替身也按此实现):
//
//     偏移  长度  内容
//     0     4     int32, 小端: 后面的字节数 = 2 + 数据长度
//     4     2     uint16, 小端: 指令ID (TCPGameServerCmds)
//     6     n     数据: 以':'连接各字段的UTF-8字符串, 或protobuf序列化后的字节
//
// 一帧的后续字节数不得小于2, 也不得大于MaxPacketSize, 否则视为连接出错并断开.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AldaRix.GameEngine.Network.Protocol;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// 与服务器的TCP连接. 连接和接收在自己的线程中进行, SocketConnect事件也在该线程中触发,
    /// 处理函数需用MainGame.QueueOnMainThread把处理交给主线程.
    /// </summary>
    public class TCPClient
    {
        /// <summary>
        /// 4 length bytes plus 2 command bytes.
        /// </summary>
        public const int HeaderSize = 6;
        /// <summary>
        /// 4 MiB (4,194,304), checked against the length field, which also counts the 2 command
        /// bytes.
        /// </summary>
        public const int MaxPacketSize = 4 * 1024 * 1024;
        public const int ConnectTimeoutMs = 10000;

        /// <summary>
        /// Replaced by Connect and set to null by Disconnect. The background thread compares its
        /// own socket with this field to tell whether it is still the current connection.
        /// </summary>
        private Socket _Socket = null;
        private Thread _Thread = null;
        private string _RemoteIP = string.Empty;
        private int _RemotePort = 0;
        private EndPoint _RemoteEndPoint = null;
        private object _SendLock = new object();

        /// <summary>
        /// 本地主动断开, 不再报告断线
        /// </summary>
        private volatile bool _Closed = false;

        private TCPOutPacketPool _OutPacketPool = null;

        /// <summary>
        /// Socket事件: 连接结果, 发送失败, 断开, 收到数据(NetSocketType见EnumSocketType)
        /// </summary>
        public event SocketConnectEventHandler SocketConnect;

        /// <param name="poolCapacity">数据包缓存池中预先生成的包数</param>
        public TCPClient(int poolCapacity)
        {
            _OutPacketPool = new TCPOutPacketPool(poolCapacity);
        }

        public TCPOutPacketPool OutPacketPool
        {
            get { return _OutPacketPool; }
        }

        public Socket CurrentSocket
        {
            get { return _Socket; }
        }

        public string RemoteIP
        {
            get { return _RemoteIP; }
        }

        public int RemotePort
        {
            get { return _RemotePort; }
        }

        public bool Connected
        {
            get
            {
                // Read once into a local, so a Disconnect that nulls the field between the check
                // and the call cannot cause a NullReferenceException.
                Socket s = _Socket;
                return null != s && s.Connected;
            }
        }

        public EndPoint GetRemoteEndPoint()
        {
            return _RemoteEndPoint;
        }

        /// <summary>
        /// 连接服务器, 立即返回; 结果以NetSocketType为0的事件报告(Error为"Success"表示成功)
        /// </summary>
        public void Connect(string ip, int port)
        {
            // Closing the old socket sets _Closed and nulls _Socket, so the old thread, woken by
            // its failing Receive, raises no event. _Closed is then reset for the new socket, and
            // the old thread still stays quiet because its socket no longer equals _Socket.
            Disconnect(SocketShutdown.Both);

            _RemoteIP = ip ?? string.Empty;
            _RemotePort = port;
            _Closed = false;

            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.NoDelay = true;
            _Socket = socket;

            // The socket goes to the thread as an argument, so that thread keeps using it even
            // after a later Connect replaces _Socket.
            _Thread = new Thread(() => ConnectAndReceive(socket, _RemoteIP, port));
            // Background, so a hanging connect or receive does not keep the process alive.
            _Thread.IsBackground = true;
            _Thread.Name = "TCPClient " + _RemoteIP + ":" + port;
            _Thread.Start();
        }

        private void ConnectAndReceive(Socket socket, string ip, int port)
        {
            try
            {
                // BeginConnect plus WaitOne gives the 10-second limit that a plain blocking
                // connect lacks.
                IAsyncResult ar = socket.BeginConnect(ip, port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(ConnectTimeoutMs))
                {
                    // On timeout the socket is closed to abandon the pending connect, and a
                    // TimedOut SocketException sends control to the same catch as any other
                    // connect error.
                    socket.Close();
                    throw new SocketException((int)SocketError.TimedOut);
                }
                socket.EndConnect(ar);
                _RemoteEndPoint = socket.RemoteEndPoint;
            }
            catch (Exception ex)
            {
                // The event's Error is the exception message, never "Success", so ConnectStrategy
                // counts it as a failure. The event is dropped if Disconnect or a newer Connect
                // came first.
                if (!_Closed && socket == _Socket)
                {
                    RaiseEvent(EnumSocketType.Connect, ex.Message);
                }
                return;
            }

            // A close or reconnect that happened while connecting suppresses the success event.
            if (_Closed || socket != _Socket)
            {
                return;
            }

            RaiseEvent(EnumSocketType.Connect, "Success");

            byte[] header = new byte[HeaderSize];
            try
            {
                while (!_Closed)
                {
                    // false means the server closed the connection, because Receive returned 0.
                    if (!ReadFull(socket, header, 0, 4))
                    {
                        break;
                    }

                    // Little-endian: bytes 0A 00 00 00 give 10, that is, 2 command bytes and 8
                    // data bytes. A value with the top bit set comes out negative and fails the
                    // check below.
                    int length = header[0] | (header[1] << 8) | (header[2] << 16) | (header[3] << 24);
                    if (length < 2 || length > MaxPacketSize)
                    {
                        // The throw lands in the catch below, which logs it; the connection is
                        // then closed and reported as a disconnect.
                        throw new Exception("TCPClient: bad packet length " + length);
                    }

                    if (!ReadFull(socket, header, 4, 2))
                    {
                        break;
                    }
                    // Unsigned, 0 to 65535: bytes 7A 00 give 122.
                    int cmdID = header[4] | (header[5] << 8);

                    // A new array per frame, so the buffer passed on is never overwritten by the
                    // next frame.
                    byte[] data = new byte[length - 2];
                    // A length of exactly 2 means no data, so the read is skipped.
                    if (data.Length > 0 && !ReadFull(socket, data, 0, data.Length))
                    {
                        break;
                    }

                    MUSocketConnectEventArgs.NotifyRecvDataStream(this, cmdID, data, data.Length);
                }
            }
            catch (Exception ex)
            {
                // After a local close, Receive fails on the closed socket; that error is not
                // logged while _Closed is set.
                if (!_Closed)
                {
                    MUDebug.LogWarning("TCPClient: " + ex.Message);
                }
            }

            // 服务器断开或读取出错
            if (!_Closed && socket == _Socket)
            {
                // _Closed is set before closing, so the disconnect is reported only once, and
                // later calls to SendData see a closed client.
                _Closed = true;
                CloseSocket(socket, SocketShutdown.Both);
                RaiseEvent(EnumSocketType.Disconnect, "Disconnect");
            }
        }

        private static bool ReadFull(Socket socket, byte[] buffer, int offset, int count)
        {
            // Receive can return fewer bytes than asked for: reading 6 bytes may take a 4 and then
            // a 2.
            while (count > 0)
            {
                int n = socket.Receive(buffer, offset, count, SocketFlags.None);
                // 0 is an orderly close by the peer; socket errors throw instead.
                if (n <= 0)
                {
                    return false;
                }
                offset += n;
                count -= n;
            }
            return true;
        }

        /// <summary>
        /// 发送一个数据包, 发送后放回缓存池; 失败时报告NetSocketType为1的事件
        /// </summary>
        public bool SendData(TCPOutPacket packet)
        {
            // A null packet returns false with no event, and nothing is pushed to the pool.
            if (null == packet)
            {
                return false;
            }

            Socket socket = _Socket;
            bool ret = false;
            if (null != socket && socket.Connected && !_Closed)
            {
                int length = packet.PacketDataSize;
                // For 8 data bytes and command 158, the frame is 14 bytes: 0A 00 00 00 9E 00
                // followed by the data, since size is 2 + 8 = 10.
                byte[] buffer = new byte[HeaderSize + length];
                int size = 2 + length;
                buffer[0] = (byte)size;
                buffer[1] = (byte)(size >> 8);
                buffer[2] = (byte)(size >> 16);
                buffer[3] = (byte)(size >> 24);
                ushort cmdID = (ushort)packet.PacketCmdID;
                buffer[4] = (byte)cmdID;
                buffer[5] = (byte)(cmdID >> 8);
                if (length > 0)
                {
                    Buffer.BlockCopy(packet.PacketDataBytes, 0, buffer, HeaderSize, length);
                }

                try
                {
                    // The lock keeps frames from concurrent senders from interleaving, and the
                    // loop covers Send writing only part of the buffer.
                    lock (_SendLock)
                    {
                        int sent = 0;
                        while (sent < buffer.Length)
                        {
                            sent += socket.Send(buffer, sent, buffer.Length - sent, SocketFlags.None);
                        }
                    }
                    ret = true;
                }
                catch (Exception ex)
                {
                    MUDebug.LogWarning("TCPClient.SendData: " + ex.Message);
                }
            }

            // Read before Push, because Push calls Reset, which sets PacketCmdID to 0.
            int failedCmdID = packet.PacketCmdID;
            // The packet goes back to the pool on success and on failure alike, so the caller must
            // not touch it after this call.
            _OutPacketPool.Push(packet);

            if (!ret)
            {
                // Also raised when there was no connected socket. The event carries the command ID
                // of the request that was not sent.
                MUSocketConnectEventArgs e = new MUSocketConnectEventArgs();
                e.RemoteEndPoint = _RemoteEndPoint;
                e.Error = "SendFailed";
                e.NetSocketType = (int)EnumSocketType.SendFailed;
                e.CmdID = failedCmdID;
                NotifyRecvData(e);
            }
            return ret;
        }

        /// <summary>
        /// 主动断开, 不报告断线事件
        /// </summary>
        public void Disconnect(SocketShutdown how)
        {
            // _Closed is volatile and is set before the socket closes, so the receive thread,
            // woken by the close, sees it and raises no Disconnect event.
            _Closed = true;
            Socket socket = _Socket;
            _Socket = null;
            CloseSocket(socket, how);
        }

        private static void CloseSocket(Socket socket, SocketShutdown how)
        {
            if (null == socket)
            {
                return;
            }
            try
            {
                // Shutdown runs only on a connected socket. Errors from both calls are swallowed,
                // so Close is always attempted and a half-dead socket cannot make Disconnect
                // throw.
                if (socket.Connected)
                {
                    socket.Shutdown(how);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                socket.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 断开并去掉所有事件处理
        /// </summary>
        public void Destroy()
        {
            Disconnect(SocketShutdown.Both);
            // Handlers removed here get no events raised after this point.
            SocketConnect = null;
        }

        private void RaiseEvent(EnumSocketType type, string error)
        {
            MUSocketConnectEventArgs e = new MUSocketConnectEventArgs();
            // _RemoteEndPoint is only set on a successful connect, so a failure event carries the
            // previous connection's endpoint, or null if no connect has succeeded yet.
            e.RemoteEndPoint = _RemoteEndPoint;
            e.Error = error;
            e.NetSocketType = (int)type;
            NotifyRecvData(e);
        }

        /// <summary>
        /// 把一个Socket事件交给SocketConnect的处理函数
        /// </summary>
        public void NotifyRecvData(MUSocketConnectEventArgs e)
        {
            // Copied to a local, so Destroy nulling the event on another thread cannot make the
            // call hit null.
            SocketConnectEventHandler handler = SocketConnect;
            if (null != handler)
            {
                handler(this, e);
            }
        }
    }
}
