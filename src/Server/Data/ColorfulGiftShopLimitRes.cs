/*
 * Protobuf-net reply whose Limits entries are ColorfulGiftShopLimitResData, the same element type
 * that ColorfulGiftEGRes uses.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 个人的限购信息: 结果(0成功), 各商品已买的次数
    /// </summary>
    [ProtoContract]
    public class ColorfulGiftShopLimitRes
    {
        [ProtoMember(1)]
        public int Res;

        [ProtoMember(2)]
        public List<ColorfulGiftShopLimitResData> Limits;
    }
}
