/*
 * Protobuf pair of PlayerHp and isShowPiaoZi, which is an int rather than a bool.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KingOfBattleThisScoreData
    {
        [ProtoMember(1)]
        public int PlayerHp;

        [ProtoMember(2)]
        public int isShowPiaoZi;
    }
}
