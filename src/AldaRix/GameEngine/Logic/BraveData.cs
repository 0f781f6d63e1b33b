/*
 * A protobuf-net message of four integers under tags 1 to 4. IsDead travels as an int, not a bool.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace AldaRix.GameEngine.Logic
{
    [ProtoContract]
    public class BraveData
    {
        [ProtoMember(1)]
        public int IsDead;

        [ProtoMember(2)]
        public int Round;

        [ProtoMember(3)]
        public int MaxRound;

        [ProtoMember(4)]
        public int RefreshNum;
    }
}
