/*
 * Protobuf list of KingOfBattleActiveMonster; each element is an empty message, so only the
 * element count reaches the receiver.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KingOfBattleAllActiveMonster
    {
        [ProtoMember(1)]
        public List<KingOfBattleActiveMonster> listMonster;
    }
}
