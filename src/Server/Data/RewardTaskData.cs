using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RewardTaskData
    {
        [ProtoMember(1)]
        public int AddTime;

        [ProtoMember(2)]
        public int RoleId;
    }
}
