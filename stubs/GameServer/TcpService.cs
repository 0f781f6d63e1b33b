// 游戏服务器的替身(stand-in for the game's servers): 登录服务器和游戏服务器的TCP监听.
// 帧格式与客户端相同(见src/AldaRix/GameEngine/Network/TCPClient.cs开头):
// 4字节小端长度(= 2 + 数据长度), 2字节小端指令ID, 数据(以':'连接的UTF-8字段或protobuf字节).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Network.Protocol;

namespace GameServer
{
    public class TcpService
    {
        private World _World;
        private int _Port;
        private string _Name;
        private TcpListener _Listener;
        private List<ClientConnection> _Connections = new List<ClientConnection>();

        public TcpService(World world, int port, string name)
        {
            _World = world;
            _Port = port;
            _Name = name;
        }

        public void Start()
        {
            _Listener = new TcpListener(IPAddress.Loopback, _Port);
            _Listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Name = "TcpService " + _Name;
            thread.Start();
        }

        /// <summary>
        /// 停止监听, 断开这个端口上的连接
        /// </summary>
        public void Stop()
        {
            _Listener.Stop();
            lock (_Connections)
            {
                foreach (ClientConnection conn in _Connections)
                {
                    conn.Close();
                }
                _Connections.Clear();
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = _Listener.AcceptSocket();
                }
                catch (Exception)
                {
                    break;
                }
                socket.NoDelay = true;
                ClientConnection conn = new ClientConnection(_World, socket);
                lock (_Connections)
                {
                    _Connections.RemoveAll(c => c.Closed);
                    _Connections.Add(conn);
                }
                Thread thread = new Thread(conn.ReceiveLoop);
                thread.IsBackground = true;
                thread.Name = "Connection " + socket.RemoteEndPoint;
                thread.Start();
            }
        }
    }

    /// <summary>
    /// 收到的一个请求
    /// </summary>
    public class Request
    {
        public int CmdID;
        public byte[] Data;
        private string[] _Fields;

        public Request(int cmdID, byte[] data)
        {
            CmdID = cmdID;
            Data = data;
        }

        /// <summary>
        /// 以':'分开的字段
        /// </summary>
        public string[] Fields
        {
            get
            {
                if (null == _Fields)
                {
                    _Fields = new UTF8Encoding().GetString(Data).Split(':');
                }
                return _Fields;
            }
        }

        public int Count
        {
            get { return Fields.Length; }
        }

        public string Str(int index)
        {
            return index < Fields.Length ? Fields[index] : string.Empty;
        }

        public int Int(int index, int defVal = 0)
        {
            int value;
            return (index < Fields.Length && int.TryParse(Fields[index], out value)) ? value : defVal;
        }

        public long Long(int index, long defVal = 0)
        {
            long value;
            return (index < Fields.Length && long.TryParse(Fields[index], out value)) ? value : defVal;
        }

        /// <summary>
        /// 从index开始的其余字段(最后一个字段本身可以含':', 如聊天内容)
        /// </summary>
        public string Rest(int index)
        {
            if (index >= Fields.Length)
            {
                return string.Empty;
            }
            return string.Join(":", Fields, index, Fields.Length - index);
        }

        public T Proto<T>()
        {
            return DataHelperEx.BytesToObject<T>(Data, 0, Data.Length);
        }
    }

    /// <summary>
    /// 一个客户端连接: 接收线程读帧交给World, 回复按同样的帧格式写出
    /// </summary>
    public class ClientConnection
    {
        private World _World;
        private Socket _Socket;
        private object _SendLock = new object();
        private volatile bool _Closed = false;

        /// <summary>
        /// LOGIN_ON之后的账号
        /// </summary>
        public Account Account = null;

        /// <summary>
        /// INIT_GAME之后进入游戏的角色
        /// </summary>
        public RoleState Role = null;

        public ClientConnection(World world, Socket socket)
        {
            _World = world;
            _Socket = socket;
        }

        public bool Closed
        {
            get { return _Closed; }
        }

        public void ReceiveLoop()
        {
            byte[] header = new byte[TCPClient.HeaderSize];
            try
            {
                while (!_Closed)
                {
                    if (!ReadFull(header, 0, TCPClient.HeaderSize))
                    {
                        break;
                    }
                    int length = header[0] | (header[1] << 8) | (header[2] << 16) | (header[3] << 24);
                    if (length < 2 || length > TCPClient.MaxPacketSize)
                    {
                        Console.WriteLine("GameServer: bad packet length {0}, closing", length);
                        break;
                    }
                    int cmdID = header[4] | (header[5] << 8);
                    byte[] data = new byte[length - 2];
                    if (data.Length > 0 && !ReadFull(data, 0, data.Length))
                    {
                        break;
                    }
                    _World.Dispatch(this, new Request(cmdID, data));
                }
            }
            catch (Exception ex)
            {
                if (!_Closed)
                {
                    Console.WriteLine("GameServer: connection error: " + ex.Message);
                }
            }
            Close();
            _World.OnDisconnect(this);
        }

        private bool ReadFull(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = _Socket.Receive(buffer, offset, count, SocketFlags.None);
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
        /// 回复以':'连接的字段
        /// </summary>
        public void Send(int cmdID, string text)
        {
            SendPacket(TCPOutPacket.MakeTCPOutPacket(null, text, cmdID));
        }

        /// <summary>
        /// 回复字段, 以':'连接
        /// </summary>
        public void SendFields(int cmdID, params object[] fields)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < fields.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(':');
                }
                sb.Append(fields[i]);
            }
            Send(cmdID, sb.ToString());
        }

        /// <summary>
        /// 回复protobuf数据
        /// </summary>
        public void SendProto<T>(int cmdID, T data)
        {
            byte[] bytes = DataHelperEx.ObjectToBytes(data);
            SendPacket(TCPOutPacket.MakeTCPOutPacket(null, bytes, 0, bytes.Length, cmdID));
        }

        private void SendPacket(TCPOutPacket packet)
        {
            if (_Closed)
            {
                return;
            }
            int length = packet.PacketDataSize;
            byte[] buffer = new byte[TCPClient.HeaderSize + length];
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
                Buffer.BlockCopy(packet.PacketDataBytes, 0, buffer, TCPClient.HeaderSize, length);
            }
            try
            {
                lock (_SendLock)
                {
                    int sent = 0;
                    while (sent < buffer.Length)
                    {
                        sent += _Socket.Send(buffer, sent, buffer.Length - sent, SocketFlags.None);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GameServer: send failed: " + ex.Message);
                Close();
            }
        }

        public void Close()
        {
            if (_Closed)
            {
                return;
            }
            _Closed = true;
            try
            {
                _Socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            try
            {
                _Socket.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
