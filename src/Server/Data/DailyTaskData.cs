/*
 * Protobuf-net message of three ints: RecNum, HuanID and TaskClass. Any field absent on the wire
 * reads back as 0.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class DailyTaskData
    {
        [ProtoMember(1)]
        public int RecNum;

        [ProtoMember(2)]
        public int HuanID;

        [ProtoMember(3)]
        public int TaskClass;
    }
}
