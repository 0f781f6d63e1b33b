/*
 * Protobuf message with a roleId, an enemy ID and that enemy's enemyX/enemyY position, and a
 * magicCode, all ints.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteHitedData
    {
        [ProtoMember(1)]
        public int roleId;

        [ProtoMember(2)]
        public int enemy;

        [ProtoMember(3)]
        public int enemyX;

        [ProtoMember(4)]
        public int enemyY;

        [ProtoMember(5)]
        public int magicCode;
    }
}
