using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiDailyTaskShareData
    {
        [ProtoMember(1)]
        public long ShareID;

        [ProtoMember(2)]
        public DateTime ShareTime;
    }
}
