/*
 * Protobuf map summary: MapItemInfos keyed by int, the current KFLDKingInfo, and HistoryLDType;
 * KingInfo reads back null when it is unset.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KFLDMapSimpleData
    {
        [ProtoMember(1)]
        public Dictionary<int, KFLDMapItem> MapItemInfos;

        [ProtoMember(2)]
        public KFLDKingInfo KingInfo;

        [ProtoMember(3)]
        public int HistoryLDType;
    }
}
