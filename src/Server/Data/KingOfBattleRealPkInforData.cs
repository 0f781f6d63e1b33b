/*
 * Protobuf message holding red and blue lists of KingOfBattleRealPkItemInforData; either list
 * arrives null when it was sent empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KingOfBattleRealPkInforData
    {
        [ProtoMember(1)]
        public List<KingOfBattleRealPkItemInforData> listRedData;

        [ProtoMember(2)]
        public List<KingOfBattleRealPkItemInforData> listBlueData;
    }
}
