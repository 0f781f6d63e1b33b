// 游戏服务器的替身(stand-in for the game's servers): 巨龙宝藏的巨龙币礼包和饰品宝藏的抽奖.
// 礼包(1346 "RoleID:个数") -> 1346 "结果"(0成功, -1 个数不对, -3 钻石不够, -4 背包放不下): SystemParams 的 DragonBuyingPage
// "买的物品,数量|赠的物品,数量|单价", 每个花 单价*数量 钻石, 两样物品各 个数*数量; 巨龙币(7019)记进 DigMoney, 先发钻石 169 和巨龙币 969.
// 饰品抽奖(30060 STTOO_DIG{货币 0绑钻 1龙币, 次数 1一次 2十次}) -> 3254 STTOO_DIG_RET(抽到的物品的DbID, 是否双倍, 错误码: 3 没有奖池,
// 4 钱不够, 5 宝藏仓库放不下): 奖池是 DigType.xml 的饰品宝藏一行, 价钱是 SystemParams 的 ShiPinMoney, 抽到的放进宝藏仓库(Site 2000),
// 每件各占一格(客户端按DbID显示抽到的), 先发钱和宝藏仓库的物品(451, World.Dragon.cs).
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Mellalia.Contract.Data;
using Server.Data;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 巨龙币礼包的两样物品{物品ID, 数量}和单价, 没有这一行时空
        /// </summary>
        public List<int[]> DragonGiftGoods(out int price)
        {
            string value;
            string[] parts = SystemParams.TryGetValue("DragonBuyingPage", out value) ? value.Split('|') : new string[0];
            price = parts.Length == 3 ? int.Parse(parts[2].Split(',')[0]) : 0;
            return parts.Length == 3 ? GoodsOf(parts[0] + "|" + parts[1]) : new List<int[]>();
        }
    }

    public partial class World
    {
        /// <summary>
        /// 巨龙币的物品ID(UIHelper 里 MoneyTypes.DigMoney 的物品)
        /// </summary>
        private const int DigMoneyGoodsID = 7019;

        /// <summary>
        /// 抽奖的价钱: 货币(0绑钻, 1龙币), 次数类型(1一次, 2十次), 按 SystemParams 的 name(QiFuMoney, ShiPinMoney) "绑钻一次,绑钻十次,龙币一次,龙币十次"
        /// </summary>
        private int DigCost(string name, int baoType, int index)
        {
            string[] prices = Tables.SystemParams.ContainsKey(name) ? Tables.SystemParams[name].Split(',') : new string[0];
            int priceIndex = (baoType == 0 ? 0 : 2) + index - 1;
            return priceIndex < prices.Length ? int.Parse(prices[priceIndex]) : 0;
        }

        private void PayDig(RoleState role, int baoType, int cost)
        {
            if (baoType == 0)
            {
                role.Data.Gold -= cost;
                SendGold(role);
            }
            else
            {
                role.Data.DigMoney -= cost;
                SendDigMoney(role);
            }
        }

        private void SendDigMoney(RoleState role)
        {
            role.Conn.SendFields(969, role.RoleID, role.Data.DigMoney);
        }

        private void DigBuyGift(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int count = req.Int(1);
            int price;
            List<int[]> gift = Tables.DragonGiftGoods(out price);
            WelfareAward goods = new WelfareAward();
            int digMoney = 0;
            foreach (int[] g in gift)
            {
                if (g[0] == DigMoneyGoodsID)
                {
                    digMoney += g[1] * count;
                }
                else
                {
                    goods.Goods.Add(new int[] { g[0], g[1] * count });
                }
            }
            int cost = gift.Count > 0 ? price * gift[0][1] * count : 0;
            int result = 0;
            if (count <= 0 || count > 99 || gift.Count == 0)
            {
                result = -1;
            }
            else if (role.Data.UserMoney < cost)
            {
                result = -3;
            }
            else if (!CanAddAward(role, goods))
            {
                result = -4;
            }
            else
            {
                TakeMoney(role, (int)MoneyTypes.YuanBao, cost);
                role.Data.DigMoney += digMoney;
                SendDigMoney(role);
                GiveAward(role, goods);
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_DIG_BUY_GIFT, result);
        }

        private void ShiPinDig(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            STTOO_DIG dig = req.Proto<STTOO_DIG>();
            int index = dig.nDigTimes == 2 ? 2 : 1;
            int times = index == 2 ? 10 : 1;
            int cost = DigCost("ShiPinMoney", dig.nDigMoneyType, index);
            STTOO_DIG_RET ret = new STTOO_DIG_RET();
            ret.ltDigAwardItemDBID = new List<int>();
            ret.bIsDouble = IsDoubleTime(3);
            DigTypeRow pool = DigPool(role, 3);
            WelfareAward goods = new WelfareAward();
            for (int i = 0; null != pool && pool.Goods.Count > 0 && i < times; i++)
            {
                goods.Goods.Add(pool.Goods[(role.DigDraws + i) % pool.Goods.Count]);
            }
            if (goods.Goods.Count == 0)
            {
                ret.nErrCode = (int)ErrCode_TTOO.eErrCode_Game;
            }
            else if ((dig.nDigMoneyType == 0 ? role.Data.Gold : role.Data.DigMoney) < cost)
            {
                ret.nErrCode = (int)ErrCode_TTOO.eErrCode_Monry;
            }
            else if (role.DigGoods.Count + goods.Goods.Count > DigWarehouseGrids)
            {
                ret.nErrCode = (int)ErrCode_TTOO.eErrCode_Data;
            }
            else
            {
                PayDig(role, dig.nDigMoneyType, cost);
                role.DigDraws += times;
                foreach (int[] g in goods.Goods)
                {
                    ret.ltDigAwardItemDBID.Add((int)AddDigGoods(role, g[0], g[1]).Id);
                }
                SendDigGoods(role);
            }
            conn.SendProto(3254, ret);
        }
    }
}
