/*
 * Protobuf reply with an integer nTotalConsum total and a list of ResNYActivityTotalConsumInfo
 * entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ResNYActivityTotalConsumData
    {
        [ProtoMember(1)]
        public int nTotalConsum;

        [ProtoMember(2)]
        public List<ResNYActivityTotalConsumInfo> consumList;
    }
}
