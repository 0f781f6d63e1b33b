/*
 * Protobuf damage entry for one role: its name and id, two long fields DamageValue and Damage, and
 * a list of integer flags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RoleDamage
    {
        [ProtoMember(1)]
        public string RoleName;

        [ProtoMember(2)]
        public long DamageValue;

        [ProtoMember(3)]
        public int RoleID;

        [ProtoMember(4)]
        public long Damage;

        [ProtoMember(5)]
        public List<int> FlagList;
    }
}
