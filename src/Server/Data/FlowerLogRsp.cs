/*
 * Protobuf-net reply with separate received and sent FlowerLogInfo lists and an int resCode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FlowerLogRsp
    {
        [ProtoMember(1)]
        public List<FlowerLogInfo> receiveLogInfoList;

        [ProtoMember(2)]
        public List<FlowerLogInfo> sendLogInfoList;

        [ProtoMember(3)]
        public int resCode;
    }
}
