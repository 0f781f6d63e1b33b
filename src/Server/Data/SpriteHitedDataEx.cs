/*
 * Protobuf message grouping several SpriteHitedData entries in enemys with one shared roleId and
 * magicCode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteHitedDataEx
    {
        [ProtoMember(1)]
        public List<SpriteHitedData> enemys;

        [ProtoMember(2)]
        public int roleId;

        [ProtoMember(3)]
        public int magicCode;
    }
}
