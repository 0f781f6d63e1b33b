/*
 * Protobuf record of a BHID and BHName, a RoleData4Selector list, and an isGetReward flag that
 * defaults to false.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LuoLanChengZhuInfo
    {
        [ProtoMember(1)]
        public int BHID;

        [ProtoMember(2)]
        public List<RoleData4Selector> RoleInfoList;

        [ProtoMember(3)]
        public string BHName;

        [ProtoMember(4)]
        public bool isGetReward;
    }
}
