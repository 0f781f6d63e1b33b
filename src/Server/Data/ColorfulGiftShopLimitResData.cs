/*
 * Protobuf-net list element shared by ColorfulGiftShopLimitRes and ColorfulGiftEGRes. Each entry
 * carries its own Res besides the Res of the outer reply.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 一件商品或一项兑换: 结果(0成功), ID, 已买或已换的次数
    /// </summary>
    [ProtoContract]
    public class ColorfulGiftShopLimitResData
    {
        [ProtoMember(1)]
        public int Res;

        [ProtoMember(2)]
        public int ID;

        [ProtoMember(3)]
        public int Num;
    }
}
