/*
 * Protobuf wrapper sending a single TaskID integer, zero when unset.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KF_TaskData
    {
        [ProtoMember(1)]
        public int TaskID;
    }
}
