// 游戏服务器的替身(stand-in for the game's servers): 商店. 商品是物品表中可出售(SaleStatus 1, PriceTwo>0)
// 的物品, 商品ID(mallID)即物品ID, 价格为PriceTwo金币(Money1); 出售给NPC得一半.
// 刷新/查询(1921): "RoleID:TabID", 回复RespondFreshShopItemsData.
// 购买(1922): "RoleID:MallID:Num:SalesID:StoreType", 金币不够时nResult -5, 背包满-3, 没有这个商品-1;
// 成功nResult 0(strCustom "物品ID,数量"), 接着发背包(236)和金币(138).
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        private void RegisterStore()
        {
            On(1921, StoreList);
            On(1922, StoreBuy);
        }

        private void StoreList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int tabID = req.Int(1);
            RespondFreshShopItemsData ret = new RespondFreshShopItemsData();
            ret.nShopType = tabID;
            ret.nResult = 0;
            ret.shopItemDatas = new List<ShopItemData>();
            List<int> ids = new List<int>(Tables.Goods.Keys);
            ids.Sort();
            foreach (int id in ids)
            {
                GoodsInfo g = Tables.Goods[id];
                if (g.SaleStatus <= 0 || g.Price <= 0)
                {
                    continue;
                }
                ShopItemData item = new ShopItemData();
                item.PlacesID = tabID;
                item.ShopDataID = g.ID;
                item.SalesID = 0;
                item.BuyTimes = 0;
                item.goodsInfo = new ShopGoodsInfo();
                item.goodsInfo.GoodsID = g.ID;
                item.goodsInfo.MoneyType = 1;
                item.goodsInfo.Price = g.Price;
                item.goodsInfo.GouMaiNum = g.GridNum;
                item.goodsInfo.Discount = 100;
                ret.shopItemDatas.Add(item);
            }
            conn.SendProto(1921, ret);
        }

        private void StoreBuy(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int mallID = req.Int(1);
            int num = req.Int(2);
            ResponseShopBuy ret = new ResponseShopBuy();
            ret.nShopTabID = req.Int(4);
            ret.strCustom = string.Empty;
            GoodsInfo g = Tables.GetGoods(mallID);
            if (null == g || g.SaleStatus <= 0 || g.Price <= 0 || num <= 0)
            {
                ret.nResult = -1;
                conn.SendProto(1922, ret);
                return;
            }
            long cost = (long)g.Price * num;
            if (role.Data.Money1 < cost)
            {
                ret.nResult = -5;
                conn.SendProto(1922, ret);
                return;
            }
            if (!CanAddGoods(role, g.ID, num))
            {
                ret.nResult = -3;
                conn.SendProto(1922, ret);
                return;
            }
            role.Data.Money1 -= cost;
            AddGoods(role, g.ID, num, false);
            ret.nResult = 0;
            ret.strCustom = g.ID + "," + num;
            conn.SendProto(1922, ret);
            SendBag(role);
            SendMoney(role);
        }
    }
}
