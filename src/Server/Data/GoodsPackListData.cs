/*
 * Protobuf-net message: an OpenState, a GoodsData list, a RetError code, an AutoID, and two timing
 * values, a long LeftTicks and an int PackTicks.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class GoodsPackListData
    {
        [ProtoMember(1)]
        public int OpenState;

        [ProtoMember(2)]
        public List<GoodsData> GoodsDataList;

        [ProtoMember(3)]
        public int RetError;

        [ProtoMember(4)]
        public int AutoID;

        [ProtoMember(5)]
        public long LeftTicks;

        [ProtoMember(6)]
        public int PackTicks;
    }
}
