/*
 * One record: a 64-bit Time, a ZuanShi amount, a Type code and a nested RolePacketBaseData message
 * for the role.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiRedPacketRecord
    {
        [ProtoMember(1)]
        public long Time;

        [ProtoMember(2)]
        public int ZuanShi;

        [ProtoMember(3)]
        public int Type;

        [ProtoMember(4)]
        public RolePacketBaseData Role;
    }
}
