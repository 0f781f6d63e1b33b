/*
 * Protobuf message carrying only a TargetID, under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteAttackResultData
    {
        [ProtoMember(1)]
        public int TargetID;
    }
}
