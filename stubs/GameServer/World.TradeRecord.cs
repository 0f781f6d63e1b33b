// 游戏服务器的替身(stand-in for the game's servers): 交易行的交易记录和收益(交易行本身的买卖替身不做).
// 交易记录(GETBAITANLOG 604) "RoleID:页" -> List<BaiTanLogItemData>: 角色的交易记录(TradeLog, 新的在前), 全部一次发出.
// 领取收益(887) "RoleID" -> "RoleID:收益:1": 收益(RoleData.MarketProfitMoney)记入钻石(UserMoney, 发169), 收益清零,
// 记录都标为已领取; 没有收益时 "RoleID:0:-1".
using System.Collections.Generic;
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
            On(604, TradeLog);
            On(887, FetchTradeProfit);
        }

        private void TradeLog(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto(604, role.TradeLog);
            }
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
