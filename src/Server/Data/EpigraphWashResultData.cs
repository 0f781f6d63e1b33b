/*
 * Protobuf-net reply with an int result, a long DbID and a long-to-double RandomProps map.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class EpigraphWashResultData
    {
        [ProtoMember(1)]
        public int result;

        /// <summary>
        /// 洗练的铭文和洗出的随机属性(还没保存)
        /// </summary>
        [ProtoMember(2)]
        public long DbID;

        [ProtoMember(3)]
        public Dictionary<long, double> RandomProps;
    }
}
