/*
 * Protobuf message with one role's running HYSY nScore and nKillNum.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class HYSYSelfBattleInfo
    {
        [ProtoMember(1)]
        public int nScore;

        [ProtoMember(2)]
        public int nKillNum;
    }
}
