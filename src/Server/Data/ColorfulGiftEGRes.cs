/*
 * Protobuf-net reply that pairs an int Res with a list of counts, one ColorfulGiftShopLimitResData
 * per entry.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ColorfulGiftEGRes
    {
        [ProtoMember(1)]
        public int Res;

        /// <summary>
        /// 各兑换项已换的次数
        /// </summary>
        [ProtoMember(2)]
        public List<ColorfulGiftShopLimitResData> Limits;
    }
}
