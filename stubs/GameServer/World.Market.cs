// 游戏服务器的替身(stand-in for the game's servers): 交易行. 上架的物品离开卖家的背包(Site -1, SaleYuanBao为钻石售价),
// 放在全服的在卖列表里, 直到有人买走.
// 参考价(1400 JishouCankaoPrice): "RoleID:GoodsID" -> List<int>: 别人在卖的同样物品的售价, 从低到高.
// 上架(655 SALEGOODS2): "RoleID:DbID:Site:SaleMoney1:SaleYuanBao:SaleYinPiao:Count", Site -1 上架(钻石售价), 0 下架:
//     回复"结果:旧位置:DbID:新位置:格子:SaleMoney1:SaleYuanBao:SaleYinPiao"; 背包里没有(或穿着)-1, 绑定的-2, 售价不大于0 -3;
//     下架时不是自己在卖的-1, 背包满-201, 物品回到背包的空格子.
// 自己在卖的(656 SELFSALEGOODSLIST2): "RoleID" -> List<GoodsData>.
// 搜索(659 MARKETGOODSLIST2): "RoleID:类型:名字:开始:数量" -> SaleGoodsSearchResultData: 在卖的物品, 类型大于0时只要这个物品ID,
//     名字不空时只要名字里有它的.
// 购买(660 MARKETBUYGOODS2): "RoleID:DbID:GoodsID:钱的类型:售价:数量" -> 买家"结果:0:剩下的钻石:售价:卖家名:DbID:GoodsID";
//     已卖掉-1, 自己的-30, 售价变了-40, 钻石不够-20, 背包满-5. 买到时物品进买家背包(236)、扣钻石(169); 卖家(在线时)收到
//     "0:1:0:售价:买家名:DbID:GoodsID", 收益(售价减一成交易税)记入RoleData.MarketProfitMoney(在线时发887 "RoleID:收益:1"),
//     买卖双方各记一条交易记录(见 World.TradeRecord.cs).
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    /// <summary>
    /// 交易行里在卖的一件物品
    /// </summary>
    public class MarketItem
    {
        public RoleState Seller;
        public GoodsData Goods;
    }

    public partial class World
    {
        public const int SiteMarket = -1;

        /// <summary>
        /// 交易税: 售价的十分之一
        /// </summary>
        public const int MarketTaxDivisor = 10;

        /// <summary>
        /// 在卖的物品, 先上架的在前
        /// </summary>
        public List<MarketItem> Market = new List<MarketItem>();

        private void RegisterMarket()
        {
            On(1400, MarketReferencePrices);
            On(TCPGameServerCmds.CMD_SPR_SALEGOODS2, MarketPutOnSale);
            On(TCPGameServerCmds.CMD_SPR_SELFSALEGOODSLIST2, MarketSelfSaleList);
            On(659, MarketSearch);
            On(660, MarketBuy);
        }

        private MarketItem FindMarketItem(long dbID)
        {
            foreach (MarketItem item in Market)
            {
                if (item.Goods.Id == dbID)
                {
                    return item;
                }
            }
            return null;
        }

        private void MarketReferencePrices(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<int> prices = new List<int>();
            foreach (MarketItem item in Market)
            {
                if (item.Goods.GoodsID == req.Int(1) && item.Seller != role)
                {
                    prices.Add(item.Goods.SaleYuanBao);
                }
            }
            prices.Sort();
            conn.SendProto(1400, prices);
        }

        private void MarketPutOnSale(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long dbID = req.Long(1);
            int site = req.Int(2);
            int price = req.Int(4);
            if (SiteBag == site)
            {
                MarketTakeOffSale(conn, role, dbID);
                return;
            }
            GoodsData goods = FindGoods(role.Data.GoodsDataList, dbID);
            int result = 0;
            if (null == goods || goods.Using > 0 || site != SiteMarket)
            {
                result = -1;
            }
            else if (goods.Binding > 0)
            {
                result = -2;
            }
            else if (price <= 0)
            {
                result = -3;
            }
            if (result < 0)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_SALEGOODS2, result, 0, dbID, 0, -1, 0, 0, 0);
                return;
            }
            role.Data.GoodsDataList.Remove(goods);
            goods.Site = SiteMarket;
            goods.SaleMoney1 = 0;
            goods.SaleYuanBao = price;
            goods.SaleYinPiao = 0;
            Market.Add(new MarketItem() { Seller = role, Goods = goods });
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_SALEGOODS2, 0, SiteBag, dbID, SiteMarket, goods.BagIndex, 0, price, 0);
        }

        /// <summary>
        /// 在卖的物品离开交易行, 放进角色背包的空格子
        /// </summary>
        private GoodsData MarketItemToBag(RoleState role, MarketItem item)
        {
            Market.Remove(item);
            GoodsData goods = item.Goods;
            goods.Site = SiteBag;
            goods.SaleYuanBao = 0;
            goods.BagIndex = FreeBagIndex(role);
            role.Data.GoodsDataList.Add(goods);
            return goods;
        }

        /// <summary>
        /// 下架: 自己在卖的物品回到背包的空格子
        /// </summary>
        private void MarketTakeOffSale(ClientConnection conn, RoleState role, long dbID)
        {
            MarketItem item = FindMarketItem(dbID);
            int result = 0;
            if (null == item || item.Seller != role)
            {
                result = -1;
            }
            else if (BagUsed(role) >= role.Data.BagNum)
            {
                result = -201;
            }
            if (result < 0)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_SALEGOODS2, result, 0, dbID, 0, -1, 0, 0, 0);
                return;
            }
            GoodsData goods = MarketItemToBag(role, item);
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_SALEGOODS2, 0, SiteMarket, dbID, SiteBag, goods.BagIndex, 0, 0, 0);
        }

        private void MarketSelfSaleList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<GoodsData> list = new List<GoodsData>();
            foreach (MarketItem item in Market)
            {
                if (item.Seller == role)
                {
                    list.Add(item.Goods);
                }
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_SELFSALEGOODSLIST2, list);
        }

        private void MarketSearch(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int goodsID = req.Int(1);
            string name = req.Str(2);
            int start = Math.Max(0, req.Int(3));
            int count = req.Int(4);
            SaleGoodsSearchResultData ret = new SaleGoodsSearchResultData();
            ret.saleGoodsDataList = new List<SaleGoodsData>();
            int found = 0;
            foreach (MarketItem item in Market)
            {
                GoodsInfo info = Tables.GetGoods(item.Goods.GoodsID);
                if ((goodsID > 0 && item.Goods.GoodsID != goodsID) || (!string.IsNullOrEmpty(name) && (null == info || !info.Title.Contains(name))))
                {
                    continue;
                }
                if (found++ >= start && ret.saleGoodsDataList.Count < count)
                {
                    ret.saleGoodsDataList.Add(new SaleGoodsData() { SalingGoodsData = item.Goods, RoleName = item.Seller.Data.RoleName });
                }
            }
            conn.SendProto(659, ret);
        }

        private void MarketBuy(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long dbID = req.Long(1);
            int goodsID = req.Int(2);
            int price = req.Int(4);
            MarketItem item = FindMarketItem(dbID);
            int result = 0;
            if (null == item || item.Goods.GoodsID != goodsID)
            {
                result = -1;
            }
            else if (item.Seller == role)
            {
                result = -30;
            }
            else if (item.Goods.SaleYuanBao != price)
            {
                result = -40;
            }
            else if (role.Data.UserMoney < price)
            {
                result = -20;
            }
            else if (BagUsed(role) >= role.Data.BagNum)
            {
                result = -5;
            }
            string sellerName = null != item ? item.Seller.Data.RoleName : string.Empty;
            if (result < 0)
            {
                conn.SendFields(660, result, 0, role.Data.UserMoney, price, sellerName, dbID, goodsID);
                return;
            }

            GoodsData goods = MarketItemToBag(role, item);
            role.Data.UserMoney -= price;
            SendBag(role);
            SendUserMoney(role);
            conn.SendFields(660, 0, 0, role.Data.UserMoney, price, sellerName, dbID, goodsID);

            RoleState seller = item.Seller;
            int tax = price / MarketTaxDivisor;
            seller.Data.MarketProfitMoney += price - tax;
            AddTradeLog(seller, seller, role, goods, price, tax);
            AddTradeLog(role, seller, role, goods, price, tax);
            if (seller.Online)
            {
                seller.Conn.SendFields(660, 0, 1, 0, price, role.Data.RoleName, dbID, goodsID);
                seller.Conn.SendFields(887, seller.RoleID, seller.Data.MarketProfitMoney, 1);
            }
        }
    }
}
