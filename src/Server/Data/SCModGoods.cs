/*
 * Describes a change to one goods entry as a protobuf-net contract: a 64-bit id, count, use flag,
 * site, bag index, binding, a 64-bit EndTicks value and ModType.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SCModGoods
    {
        [ProtoMember(1)]
        public int State;

        [ProtoMember(2)]
        public long ID;

        [ProtoMember(3)]
        public int NewHint;

        [ProtoMember(4)]
        public int Count;

        [ProtoMember(5)]
        public int IsUsing;

        [ProtoMember(6)]
        public int Site;

        [ProtoMember(7)]
        public int BagIndex;

        [ProtoMember(8)]
        public int nBinding;

        [ProtoMember(9)]
        public long EndTicks;

        [ProtoMember(10)]
        public int ModType;
    }
}
