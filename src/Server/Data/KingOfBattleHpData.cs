/*
 * Protobuf pair carrying HpBlue and HpRed, one int for each side.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KingOfBattleHpData
    {
        [ProtoMember(1)]
        public int HpBlue;

        [ProtoMember(2)]
        public int HpRed;
    }
}
