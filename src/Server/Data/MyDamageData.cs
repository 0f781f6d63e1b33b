/*
 * Protobuf message giving a rank and a long damage total, plus a list of per-role RoleDamage
 * entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MyDamageData
    {
        [ProtoMember(1)]
        public int Rank;

        [ProtoMember(2)]
        public long DamageValue;

        [ProtoMember(3)]
        public List<RoleDamage> DamageList;
    }
}
