/*
 * Protobuf message with a roleID, a position x/y, direction, lifeV, magicV and force, all ints on
 * tags 1 to 7.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteRelifeData
    {
        [ProtoMember(1)]
        public int roleID;

        [ProtoMember(2)]
        public int x;

        [ProtoMember(3)]
        public int y;

        [ProtoMember(4)]
        public int direction;

        [ProtoMember(5)]
        public int lifeV;

        [ProtoMember(6)]
        public int magicV;

        [ProtoMember(7)]
        public int force;
    }
}
