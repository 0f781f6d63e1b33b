/*
 * Protobuf pair of a goodsId and a roleName, also used as the entries of
 * MsgGodTreasureDrawRecordRsp.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class MsgGodTreasureBroadCast
    {
        [ProtoMember(1)]
        public int goodsId;

        [ProtoMember(2)]
        public string roleName;
    }
}
