/*
 * Protobuf request naming a from role and a to role by id and name, with an integer Operation; the
 * ids put To first and the names put From first.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ReqChuanGongData
    {
        [ProtoMember(1)]
        public int ToRoleID;

        [ProtoMember(2)]
        public int FromRoleID;

        [ProtoMember(3)]
        public string FromRoleName;

        [ProtoMember(4)]
        public string ToRoleName;

        [ProtoMember(5)]
        public int Operation;
    }
}
