// 游戏服务器的替身(stand-in for the game's servers): 跨服商店(秘藏商店). 它是ShopInfo.xml的商店1000, 商品是
// ShopGoods.xml里ShopID为1000的行: 每个角色每期(商店的刷新点之后)限购GouMaiNum个, 全服每期共卖ServerBuyMaxNum个.
// 商品(1965 QUERY_SECRETSTORE_ITEMS): "RoleID", 回复RespondKFSecretStoreData(每个商品: 角色和全服这一期买过的数量).
// 购买(1966 BUY_SECRETSTORE_ITEM): "RoleID:MallID:Num:SalesID", 回复RespondKFSecretStoreBuy: 没有这个商品6,
//     角色次数不够4, 全服卖完5, 钱不够8, 背包满7; 成功时先发背包(236)和这种钱的变化, 再回复0.
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int KuaFuStoreID = 1000;

        /// <summary>
        /// 跨服商店的商城ID -> 全服这一期卖出的数量
        /// </summary>
        private Dictionary<int, ShopBuyRecord> _KuaFuStoreSold = new Dictionary<int, ShopBuyRecord>();

        private void RegisterKuaFuStore()
        {
            On(1965, KuaFuStoreItems);
            On(1966, KuaFuStoreBuy);
        }

        /// <summary>
        /// 全服这一期卖出的数量
        /// </summary>
        private int KuaFuStoreSoldTimes(ShopInfoData shop, ShopGoodsRow row)
        {
            ShopBuyRecord rec;
            if (!_KuaFuStoreSold.TryGetValue(row.ID, out rec))
            {
                return 0;
            }
            return rec.Time >= ShopPeriodStart(shop, DateTime.Now) ? rec.Count : 0;
        }

        private void KuaFuStoreItems(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            ShopInfoData shop = Tables.GetShop(KuaFuStoreID);
            if (null == role || null == shop)
            {
                return;
            }
            RespondKFSecretStoreData ret = new RespondKFSecretStoreData();
            ret.commoditys = new List<KFSecretStoreData>();
            foreach (ShopGoodsRow row in Tables.ShopGoods)
            {
                if (row.ShopID != KuaFuStoreID)
                {
                    continue;
                }
                KFSecretStoreData item = new KFSecretStoreData();
                item.PlacesID = row.PlacesID;
                item.NewMallID = row.ID;
                item.SalesID = row.ID;
                item.goodsInfo = row.Info;
                item.JSMall = row.JSMall;
                item.GSMall = row.GSMall;
                item.FSMall = row.FSMall;
                item.SDMall = row.SDMall;
                item.RoleBuyTimes = ShopBuyTimes(role, shop, row);
                item.TotalBuyTimes = KuaFuStoreSoldTimes(shop, row);
                ret.commoditys.Add(item);
            }
            conn.SendProto(1965, ret);
        }

        private void KuaFuStoreBuy(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int num = req.Int(2);
            ShopGoodsRow row = Tables.GetShopGoods(req.Int(1));
            ShopInfoData shop = Tables.GetShop(KuaFuStoreID);
            RespondKFSecretStoreBuy ret = new RespondKFSecretStoreBuy();
            if (null == row || null == shop || row.ShopID != KuaFuStoreID || num <= 0 || MoneyOf(role, row.Info.MoneyType) < 0)
            {
                ret.err = 6;
                conn.SendProto(1966, ret);
                return;
            }
            int bought = ShopBuyTimes(role, shop, row);
            int sold = KuaFuStoreSoldTimes(shop, row);
            long cost = (long)row.Info.Price * num;
            if (row.Info.GouMaiNum >= 0 && bought + num > row.Info.GouMaiNum)
            {
                ret.err = 4;
            }
            else if (sold + num > row.Info.ServerBuyMaxNum)
            {
                ret.err = 5;
            }
            else if (MoneyOf(role, row.Info.MoneyType) < cost)
            {
                ret.err = 8;
            }
            else if (!CanAddGoods(role, row.Info.GoodsID, num))
            {
                ret.err = 7;
            }
            if (ret.err != 0)
            {
                conn.SendProto(1966, ret);
                return;
            }
            ShopBuyRecord rec = new ShopBuyRecord();
            rec.Count = bought + num;
            rec.Time = DateTime.Now;
            role.ShopBuys[row.ID] = rec;
            ShopBuyRecord total = new ShopBuyRecord();
            total.Count = sold + num;
            total.Time = DateTime.Now;
            _KuaFuStoreSold[row.ID] = total;
            AddGoods(role, row.Info.GoodsID, num, false);
            SendBag(role);
            TakeMoney(role, row.Info.MoneyType, cost);
            conn.SendProto(1966, ret);
        }
    }
}
