/*
 * Protobuf-net row for one application: an int apply_datetime, and the applicant's role id, name,
 * occupation, level and fight value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FriendapplyProperty
    {
        [ProtoMember(1)]
        public int apply_datetime;

        [ProtoMember(2)]
        public int applicant_roleid;

        [ProtoMember(3)]
        public string applicant_rolename;

        [ProtoMember(4)]
        public int applicant_occ;

        [ProtoMember(5)]
        public int applicant_level;

        [ProtoMember(6)]
        public int applicant_fight;
    }
}
