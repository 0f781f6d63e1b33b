/*
 * A role name and score pair for one ranking row.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BloodRankData
    {
        [ProtoMember(1)]
        public string RoleName;

        [ProtoMember(2)]
        public int Score;
    }
}
