/*
 * Carries a role id, map code, Action, target coordinates, ToDiection and TryRun as seven int tags
 * for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCMoveEnd
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public int MapCode;

        [ProtoMember(3)]
        public int Action;

        [ProtoMember(4)]
        public int ToMapX;

        [ProtoMember(5)]
        public int ToMapY;

        [ProtoMember(6)]
        public int ToDiection;

        [ProtoMember(7)]
        public int TryRun;
    }
}
