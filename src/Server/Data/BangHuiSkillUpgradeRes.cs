/*
 * A result code together with SkillID and RetLev, sent in one protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiSkillUpgradeRes
    {
        [ProtoMember(1)]
        public int Ret;

        [ProtoMember(2)]
        public int SkillID;

        [ProtoMember(3)]
        public int RetLev;
    }
}
