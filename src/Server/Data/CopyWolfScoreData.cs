/*
 * Protobuf-net progress message: the current Wave, an int-to-int RoleMonsterScore map, a long
 * EndTime, and the FortLifeMax and FortLifeNow values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class CopyWolfScoreData
    {
        [ProtoMember(1)]
        public int Wave;

        [ProtoMember(2)]
        public Dictionary<int, int> RoleMonsterScore;

        [ProtoMember(3)]
        public long EndTime;

        [ProtoMember(4)]
        public int FortLifeMax;

        [ProtoMember(5)]
        public int FortLifeNow;
    }
}
