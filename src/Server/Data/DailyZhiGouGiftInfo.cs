/*
 * Protobuf-net element of DailyZhiGouGiftInfoList. IsFree is sent as an int, not a bool.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 一个每日直购礼包：礼包ID、今日已买次数、是否免费
    /// </summary>
    [ProtoContract]
    public class DailyZhiGouGiftInfo
    {
        [ProtoMember(1)]
        public int GiftID;

        [ProtoMember(2)]
        public int BuyTimes;

        [ProtoMember(3)]
        public int IsFree;
    }
}
