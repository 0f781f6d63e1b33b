/*
 * Protobuf message with a roleID and its life and magic values. Life travels as double
 * (NewMaxLifeV and NewCurLifeV) while magic stays int (magicV and currentMagicV).
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SpriteLifeManaChangeData
    {
        [ProtoMember(1)]
        public int roleID;

        [ProtoMember(2)]
        public double NewMaxLifeV;

        [ProtoMember(3)]
        public int magicV;

        [ProtoMember(4)]
        public double NewCurLifeV;

        [ProtoMember(5)]
        public int currentMagicV;
    }
}
