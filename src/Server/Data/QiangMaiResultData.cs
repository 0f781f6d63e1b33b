/*
 * Protobuf result pairing a QiangMaiRoleData payload with an integer result code.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class QiangMaiResultData
    {
        [ProtoMember(1)]
        public QiangMaiRoleData roleData;

        [ProtoMember(2)]
        public int result;
    }
}
