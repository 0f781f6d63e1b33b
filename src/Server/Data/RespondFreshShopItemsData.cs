/*
 * Protobuf reply to a shop refresh, carrying the shop type, the item list and a result code, with
 * a helper that picks out items by their PlacesID.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class RespondFreshShopItemsData
    {
        [ProtoMember(1)]
        public int nShopType;

        [ProtoMember(2)]
        public List<ShopItemData> shopItemDatas;

        [ProtoMember(3)]
        public int nResult;

        /// <summary>
        /// Builds a new list on every call, keeping the original item order and skipping null
        /// entries; it returns an empty list, never null, when nothing matches or shopItemDatas is
        /// null.
        /// </summary>
        public List<ShopItemData> GetFenYeItemDataList(int placesID)
        {
            List<ShopItemData> list = new List<ShopItemData>();
            if (null != shopItemDatas)
            {
                for (int i = 0; i < shopItemDatas.Count; i++)
                {
                    if (null != shopItemDatas[i] && shopItemDatas[i].PlacesID == placesID)
                    {
                        list.Add(shopItemDatas[i]);
                    }
                }
            }

            return list;
        }
    }
}
