/*
 * Protobuf-net result holding mRetCode, the two ints mTimesType and mSpanType, the lists
 * mGoodsList of longs and mGoodsNumList of ints, and the bool mIsMultiple.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class DigDataInfo
    {
        [ProtoMember(1)]
        public int mRetCode;

        [ProtoMember(2)]
        public int mTimesType;

        [ProtoMember(3)]
        public int mSpanType;

        [ProtoMember(4)]
        public List<long> mGoodsList;

        [ProtoMember(5)]
        public List<int> mGoodsNumList;

        [ProtoMember(6)]
        public bool mIsMultiple;
    }
}
