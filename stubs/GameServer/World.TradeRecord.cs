// 游戏服务器的替身(stand-in for the game's servers): 交易行的交易记录和收益(交易行的买卖见 World.Market.cs).
// 交易记录(GETBAITANLOG 604) "RoleID:页" -> List<BaiTanLogItemData>: 角色的交易记录(TradeLog, 新的在前), 全部一次发出;
// 交易行卖出一件物品时买卖双方各记一条.
// 领取收益(887) "RoleID" -> "RoleID:收益:1": 收益(RoleData.MarketProfitMoney)记入钻石(UserMoney, 发169), 收益清零,
// 记录都标为已领取; 没有收益时 "RoleID:0:-1".
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 交易行的交易记录, 新的在前
        /// </summary>
        public List<BaiTanLogItemData> TradeLog = new List<BaiTanLogItemData>();
    }

    public partial class World
    {
        private void RegisterTradeRecord()
        {
            On(TCPGameServerCmds.CMD_SPR_GETBAITANLOG, TradeLog);
            On(887, FetchTradeProfit);
        }

        private void TradeLog(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_GETBAITANLOG, role.TradeLog);
            }
        }

        /// <summary>
        /// 在owner的交易记录最前面记一条: seller卖给buyer的物品, 售价和交易税
        /// </summary>
        private void AddTradeLog(RoleState owner, RoleState seller, RoleState buyer, GoodsData goods, int price, int tax)
        {
            BaiTanLogItemData log = new BaiTanLogItemData();
            log.rid = seller.RoleID;
            log.GoodsID = goods.GoodsID;
            log.GoodsNum = goods.GCount;
            log.ForgeLevel = goods.Forge_level;
            log.TotalPrice = price;
            log.Tax = tax;
            log.OtherRoleID = buyer.RoleID;
            log.OwerRName = seller.Data.RoleName;
            log.OtherRName = buyer.Data.RoleName;
            log.BuyTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            owner.TradeLog.Insert(0, log);
        }

        private void FetchTradeProfit(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            if (role.Data.MarketProfitMoney <= 0)
            {
                conn.SendFields(887, role.RoleID, 0, -1);
                return;
            }
            role.Data.UserMoney += (int)role.Data.MarketProfitMoney;
            role.Data.MarketProfitMoney = 0;
            foreach (BaiTanLogItemData log in role.TradeLog)
            {
                log.IsFetched = 1;
            }
            SendUserMoney(role);
            conn.SendFields(887, role.RoleID, 0, 1);
        }
    }
}
