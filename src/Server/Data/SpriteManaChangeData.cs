/*
 * Protobuf message pairing a roleID with two ints, magicV and currentMagicV, on tags 1 to 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteManaChangeData
    {
        [ProtoMember(1)]
        public int roleID;

        [ProtoMember(2)]
        public int magicV;

        [ProtoMember(3)]
        public int currentMagicV;
    }
}
