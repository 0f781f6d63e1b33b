// 游戏服务器的替身(stand-in for the game's servers): 出售物品提示要卖给的求购(World.AskToBuy.cs 的求购).
// 取求购(1905) "RoleID:求购ID" -> CMD_SPR_REQUESTBUY_GET_SALEGOODS_S2C(1 和这个求购现在的样子; -2 求购已不存在).
// 卖出去还是 1902.
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        private void RegisterSellGoodTips()
        {
            On(1905, GetAskToBuySaleGoods);
        }

        private void GetAskToBuySaleGoods(ClientConnection conn, Request req)
        {
            if (null == Self(conn, req))
            {
                return;
            }
            CMD_SPR_REQUESTBUY_GET_SALEGOODS_S2C res = new CMD_SPR_REQUESTBUY_GET_SALEGOODS_S2C();
            AskToBuy ask = FindAskToBuy(req.Long(1));
            if (null == ask)
            {
                res.nResult = -2;
            }
            else
            {
                res.nResult = 1;
                res.m_RequestBuyGoods = ask.Good;
            }
            conn.SendProto(1905, res);
        }
    }
}
