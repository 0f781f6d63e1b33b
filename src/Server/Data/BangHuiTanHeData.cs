/*
 * An int-to-int JoinMembers map, the requesting role as a nested BangHuiApplyerData, and
 * TotalRoleNum; the map is null when it is empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiTanHeData
    {
        [ProtoMember(1)]
        public Dictionary<int, int> JoinMembers;

        [ProtoMember(2)]
        public BangHuiApplyerData RequestRole;

        [ProtoMember(3)]
        public int TotalRoleNum;
    }
}
