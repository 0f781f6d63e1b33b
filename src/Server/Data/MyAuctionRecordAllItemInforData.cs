/*
 * Protobuf wrapper for a list of MyAuctionRecordItemInforData rows; a null list is written as no
 * entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MyAuctionRecordAllItemInforData
    {
        [ProtoMember(1)]
        public List<MyAuctionRecordItemInforData> listItemUIInfo;
    }
}
