/*
 * Protobuf notice of a role's mount appearance: RoleId, MountID, UsingSkinID, the use and riding
 * flags and EquipDecoID, mirroring fields of MountsDataV2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MountsNotifyDataV2
    {
        [ProtoMember(1)]
        public int RoleId;

        [ProtoMember(2)]
        public int MountID;

        [ProtoMember(3)]
        public int UsingSkinID;

        [ProtoMember(4)]
        public bool IsUse;

        [ProtoMember(5)]
        public bool IsRiding;

        [ProtoMember(6)]
        public int EquipDecoID;
    }
}
