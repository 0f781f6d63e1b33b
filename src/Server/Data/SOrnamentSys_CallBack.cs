/*
 * Sends a role id, a list of 64-bit item DB ids and a type value as a protobuf-net contract.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SOrnamentSys_CallBack
    {
        [ProtoMember(1)]
        public int nRoleID;

        [ProtoMember(2)]
        public List<long> listItemDBID;

        [ProtoMember(3)]
        public int nType;
    }
}
