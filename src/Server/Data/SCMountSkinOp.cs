/*
 * Carries a result code, role and mount ids, DuiHuanID and ServerSkinOP. SkinGainTime is sent as a
 * string, not a number, so decoding applies no numeric check to it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCMountSkinOp
    {
        [ProtoMember(1)]
        public int Result;

        [ProtoMember(2)]
        public int RoleID;

        [ProtoMember(3)]
        public int MountID;

        [ProtoMember(4)]
        public int DuiHuanID;

        [ProtoMember(5)]
        public string SkinGainTime;

        [ProtoMember(6)]
        public int ServerSkinOP;
    }
}
