/*
 * Protobuf-net wrapper around a list of DailyZhiGouGiftInfo; an empty list arrives as null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 今日的每日直购礼包（CMD 查询每日直购的回复）
    /// </summary>
    [ProtoContract]
    public class DailyZhiGouGiftInfoList
    {
        [ProtoMember(1)]
        public List<DailyZhiGouGiftInfo> giftList;
    }
}
