/*
 * Protobuf-net message holding lTime, an MD5 string and the string fields ServerIds, PtId, AreaId
 * and strUID; the ProtoMember numbers, not the order of the fields, define the wire layout.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ClientServerListData
    {
        [ProtoMember(1)]
        public long lTime;

        [ProtoMember(2)]
        public string strMD5;

        [ProtoMember(3)]
        public string ServerIds;

        [ProtoMember(4)]
        public string PtId;

        [ProtoMember(5)]
        public string AreaId;

        [ProtoMember(6)]
        public string strUID;
    }
}
