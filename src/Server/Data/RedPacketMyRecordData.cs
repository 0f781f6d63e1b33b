using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 自己一种红包的记录: 发了几个, 花了多少钻石; 抢到的 (发的人, 抢到多少)
    /// </summary>
    [ProtoContract]
    public class RedPacketMyRecordData
    {
        [ProtoMember(1)]
        public int SendCount;

        [ProtoMember(2)]
        public int SendZuanShi;

        [ProtoMember(3)]
        public List<RedPacketPickBaseData> PickList;
    }
}
