/*
 * Protobuf-net wrapper for a list of FightTeamAuctionRecordItemInforData entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class FightTeamAuctionRecordAllItemInforData
    {
        [ProtoMember(1)]
        public List<FightTeamAuctionRecordItemInforData> listItemUIInfo;
    }
}
