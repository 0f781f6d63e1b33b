/*
 * Carries only a role id, under tag 1, for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SOrnamentSys_GetOranmentInfoInPlayer
    {
        [ProtoMember(1)]
        public int nRoleID;
    }
}
