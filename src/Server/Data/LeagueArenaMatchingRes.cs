/*
 * Protobuf entry for one matched role: RoleID, Occ, Sex, Name and an int Ready value; zero fields
 * are not written and read back as zero.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class LeagueArenaMatchingRes
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public int Occ;

        [ProtoMember(3)]
        public int Sex;

        [ProtoMember(4)]
        public string Name;

        [ProtoMember(5)]
        public int Ready;
    }
}
