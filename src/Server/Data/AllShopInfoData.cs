/*
 * Wraps the shop list; because of the initializer, a reader gets an empty list rather than null
 * when nothing was sent.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 所有商店的信息 (服务器回复 2020)
    /// </summary>
    [ProtoContract]
    public class AllShopInfoData
    {
        [ProtoMember(1)]
        public List<ShopInfoData> ShopInfoList = new List<ShopInfoData>();
    }
}
