/*
 * Protobuf pair carrying ScoreBlue and ScoreRed, with blue tagged first.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KingOfBattleScoreData
    {
        [ProtoMember(1)]
        public int ScoreBlue;

        [ProtoMember(2)]
        public int ScoreRed;
    }
}
