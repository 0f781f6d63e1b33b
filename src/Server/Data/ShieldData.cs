/*
 * Protobuf message with two bool flags, IsEquip and IsOpen, plus Level, ResultType and Star ints
 * on tags 1 to 5.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ShieldData
    {
        [ProtoMember(1)]
        public bool IsEquip;

        [ProtoMember(2)]
        public bool IsOpen;

        [ProtoMember(3)]
        public int Level;

        [ProtoMember(4)]
        public int ResultType;

        [ProtoMember(5)]
        public int Star;
    }
}
