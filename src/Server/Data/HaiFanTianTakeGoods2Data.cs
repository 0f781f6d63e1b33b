/*
 * Protobuf pair of the string exchangeInfo and taskGoods2Dic, which holds a single integer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class HaiFanTianTakeGoods2Data
    {
        [ProtoMember(1)]
        public string exchangeInfo;

        [ProtoMember(2)]
        public int taskGoods2Dic;
    }
}
