/*
 * Protobuf message carrying only a RoleID, under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class StallData
    {
        [ProtoMember(1)]
        public int RoleID;
    }
}
