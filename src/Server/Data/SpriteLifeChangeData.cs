/*
 * Protobuf message pairing a roleID with two ints, lifeV and currentLifeV, on tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteLifeChangeData
    {
        [ProtoMember(1)]
        public int roleID;

        [ProtoMember(2)]
        public int lifeV;

        [ProtoMember(3)]
        public int currentLifeV;
    }
}
