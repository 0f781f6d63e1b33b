/*
 * Protobuf pair carrying MaxHpBlue and MaxHpRed, one int for each side.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KingOfBattleNameData
    {
        [ProtoMember(1)]
        public int MaxHpBlue;

        [ProtoMember(2)]
        public int MaxHpRed;
    }
}
