/*
 * Protobuf-net entry of HYSYRankData.RankItems: RoleID, RoleName, Occupation, ZhuanZhiLevel,
 * MaxMultiKill and ServerID. The rank comes from list order, not from any field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class HYSYRankItemData
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public string RoleName;

        [ProtoMember(3)]
        public int Occupation;

        [ProtoMember(4)]
        public int ZhuanZhiLevel;

        [ProtoMember(5)]
        public int MaxMultiKill;

        [ProtoMember(6)]
        public int ServerID;
    }
}
