/*
 * Holds outgoing request data and recycles the packet objects. MakeTCPOutPacket takes a packet
 * from the pool, or makes one, sets its command ID and copies the payload in with FinalWriteData.
 * After sending, the pool's Push resets the packet for reuse and keeps its byte array. Pool access
 * is locked, so packets can be taken and returned on different threads.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AldaRix.GameEngine.Network.Protocol
{
    /// <summary>
    /// 发往服务器的一个数据包: 指令ID和数据. 发送时由TCPClient按帧格式写出(见TCPClient)
    /// </summary>
    public class TCPOutPacket
    {
        private short _PacketCmdID = 0;
        private byte[] _PacketDataBytes = null;
        private int _PacketDataSize = 0;

        /// <summary>
        /// 指令ID
        /// </summary>
        public short PacketCmdID
        {
            get { return _PacketCmdID; }
            set { _PacketCmdID = value; }
        }

        /// <summary>
        /// 数据(只有前PacketDataSize个字节有效)
        /// </summary>
        public byte[] PacketDataBytes
        {
            get { return _PacketDataBytes; }
        }

        public int PacketDataSize
        {
            get { return _PacketDataSize; }
        }

        /// <summary>
        /// 写入全部数据
        /// </summary>
        public bool FinalWriteData(byte[] buffer, int offset, int count)
        {
            // On bad arguments nothing changes, so the packet keeps its previous data and size.
            if (null == buffer || offset < 0 || count < 0 || offset + count > buffer.Length)
            {
                return false;
            }

            // The array only grows. A pooled packet holding a 64-byte array keeps it for a 10-byte
            // payload and gets a new one for 100 bytes, which is why PacketDataSize, not the array
            // length, marks the valid bytes.
            if (null == _PacketDataBytes || _PacketDataBytes.Length < count)
            {
                _PacketDataBytes = new byte[count];
            }

            Buffer.BlockCopy(buffer, offset, _PacketDataBytes, 0, count);
            _PacketDataSize = count;
            return true;
        }

        /// <summary>
        /// 清空, 放回池中之前调用
        /// </summary>
        public void Reset()
        {
            _PacketCmdID = 0;
            // The data array is kept, so a reused packet can skip allocation.
            _PacketDataSize = 0;
        }

        /// <summary>
        /// 生成字符串数据包(UTF-8)
        /// </summary>
        public static TCPOutPacket MakeTCPOutPacket(TCPOutPacketPool pool, string data, int cmd)
        {
            // Null becomes an empty payload instead of an exception.
            byte[] bytesCmd = new UTF8Encoding().GetBytes(data ?? string.Empty);
            return MakeTCPOutPacket(pool, bytesCmd, 0, bytesCmd.Length, cmd);
        }

        /// <summary>
        /// 生成二进制数据包(protobuf)
        /// </summary>
        public static TCPOutPacket MakeTCPOutPacket(TCPOutPacketPool pool, byte[] data, int offset, int length, int cmd)
        {
            TCPOutPacket tcpOutPacket = (null != pool) ? pool.Pop() : new TCPOutPacket();
            // The short cast wraps values above 32767, and TCPClient casts the ID back to ushort,
            // so any ID from 0 to 65535 survives: 40000 becomes -25536 here and is 40000 again in
            // the frame.
            tcpOutPacket.PacketCmdID = (short)cmd;
            tcpOutPacket.FinalWriteData(data, offset, length);
            return tcpOutPacket;
        }
    }

    /// <summary>
    /// 数据包缓存池, 发送完的包放回池中重复使用
    /// </summary>
    public class TCPOutPacketPool
    {
        private Stack<TCPOutPacket> _Pool = new Stack<TCPOutPacket>();

        public TCPOutPacketPool(int capacity)
        {
            for (int i = 0; i < capacity; i++)
            {
                _Pool.Push(new TCPOutPacket());
            }
        }

        public int Count
        {
            get { lock (_Pool) { return _Pool.Count; } }
        }

        public TCPOutPacket Pop()
        {
            lock (_Pool)
            {
                if (_Pool.Count > 0)
                {
                    return _Pool.Pop();
                }
            }
            // Never returns null: an empty pool hands out a new packet, which joins the pool once
            // it is pushed back.
            return new TCPOutPacket();
        }

        public void Push(TCPOutPacket item)
        {
            if (null == item)
            {
                return;
            }
            item.Reset();
            lock (_Pool)
            {
                _Pool.Push(item);
            }
        }
    }
}
