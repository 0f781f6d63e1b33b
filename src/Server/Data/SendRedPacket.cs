/*
 * Protobuf request carrying the packet type, money type, total amount, number of packets, an
 * optional receiver role ID and a LuckyTxt string. Everything except LuckyTxt is an int, and the
 * tags run 1 to 6.
 */
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 发红包的请求 (RED_PACKET_SEND)
    /// </summary>
    [ProtoContract]
    public class SendRedPacket
    {
        [ProtoMember(1)]
        public int RedPacketType;

        [ProtoMember(2)]
        public int MoneyType;

        [ProtoMember(3)]
        public int TotalMoneyCount;

        [ProtoMember(4)]
        public int PacketCount;

        /// <summary>
        /// 指定的领取者, 0 为不指定
        /// </summary>
        [ProtoMember(5)]
        public int ReceiverRid;

        [ProtoMember(6)]
        public string LuckyTxt;
    }
}
