// 游戏服务器的替身(stand-in for the game's servers): 众神宝藏(抽奖)和神殿(它的商店). 抽一次要一把众神钥匙(RoleData.ThearchyKey),
// 得一件奖池的物品(按角色抽过的次数轮流: 强化石, 5个小瓶红药水, 回城卷轴)和10神系精华(RoleData.ThearchyElite).
// 奖池(10224 "RoleID") -> MsgGodTreasureGetDrawPoolRsp; 抽奖(10225 "RoleID:次数" 1或10) -> 先发钥匙 10237 "RoleID:钥匙:0" 和
// 精华 10236 "RoleID:精华:1", 再回 MsgDrawGoodsList(0和抽到的物品; -1 钥匙不够, -3 背包放不下); 记录(10233 "RoleID") ->
// MsgGodTreasureDrawRecordRsp(最近10次, 新的在前); 排行(10232 "RoleID") -> MsgGodTreasureRankAwarddRsp(抽过的角色按次数,
// 前三名的奖励 5/3/1 个强化石).
// 神殿: 商品(10234 "RoleID") -> MsgGodTreasureShopRsp(强化石20精华限2次, 药水礼包50精华限1次, 和角色换过的次数); 兑换(10230
// "RoleID:ID") -> MsgGodTreasureExchangeItemRsp(0成功, 1 没有这件, 2 次数用完, 3 精华不够, 4 背包满), 先发精华 10236.
// 买钥匙(30049 MsgGodTreasureBuyGiftReq{个数}) -> 10231 "结果"(0成功, -1 钻石不够, -2 背包放不下): Config/ThearchyParams.xml 的
// ZhongShenBuy "物品,数量|赠的物品,数量|单价", 每个花 单价*数量 钻石, 两样物品各 个数*数量 (334 众神钥匙记进 ThearchyKey, 先发 10237).
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 众神宝藏抽过的次数, 神殿各商品换过的次数
        /// </summary>
        public int ThearchyDraws = 0;
        public Dictionary<int, int> ShenDianBought = new Dictionary<int, int>();
    }

    public partial class Tables
    {
        /// <summary>
        /// 买钥匙: 买的物品和赠的物品{物品ID, 数量}, 单价(钻石)
        /// </summary>
        public List<int[]> ThearchyBuyGoods = new List<int[]>();
        public int ThearchyBuyPrice = 0;

        public void LoadThearchyParams()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ThearchyParams.xml")))
            {
                string[] parts = Str(x, "Value").Split('|');
                if (Str(x, "Name") == "ZhongShenBuy" && parts.Length == 3)
                {
                    ThearchyBuyGoods = GoodsOf(parts[0] + "|" + parts[1]);
                    ThearchyBuyPrice = int.Parse(parts[2]);
                }
            }
        }
    }

    public partial class World
    {
        private const int ThearchyElitePerDraw = 10;

        /// <summary>
        /// 奖池: 物品ID, 数量
        /// </summary>
        private static readonly int[][] ThearchyPool = new int[][] { new int[] { 1401, 1 }, new int[] { 1001, 5 }, new int[] { 1003, 1 } };

        /// <summary>
        /// 排行前几名的奖励(强化石)
        /// </summary>
        private static readonly int[] ThearchyRankAwards = new int[] { 5, 3, 1 };

        /// <summary>
        /// 神殿: ID -> {物品ID, 精华, 上限}
        /// </summary>
        private static readonly Dictionary<int, int[]> ShenDianItems = new Dictionary<int, int[]>()
        {
            { 1, new int[] { 1401, 20, 2 } },
            { 2, new int[] { 1301, 50, 1 } },
        };

        /// <summary>
        /// 最近的抽奖记录, 新的在前
        /// </summary>
        private List<MsgGodTreasureBroadCast> _ThearchyRecords = new List<MsgGodTreasureBroadCast>();

        private void RegisterGodTreasure()
        {
            On(10224, ThearchyPoolInfo);
            On(10225, ThearchyDraw);
            On(10232, ThearchyRank);
            On(10233, ThearchyRecord);
            On(10234, ShenDianInfo);
            On(10230, ShenDianExchange);
            Tables.LoadThearchyParams();
            On(TCPGameServerCmds.CMD_SPR_GODTREASURE_BUYGIFT, ThearchyBuyGift);
        }

        private static List<GoodsData> GoodsList(int goodsID, int count)
        {
            return new List<GoodsData>() { new GoodsData() { GoodsID = goodsID, GCount = count } };
        }

        private void ThearchyPoolInfo(ClientConnection conn, Request req)
        {
            if (null == Self(conn, req))
            {
                return;
            }
            MsgGodTreasureGetDrawPoolRsp pool = new MsgGodTreasureGetDrawPoolRsp();
            pool.m_goodsList = new List<GoodsData>();
            foreach (int[] g in ThearchyPool)
            {
                pool.m_goodsList.AddRange(GoodsList(g[0], g[1]));
            }
            conn.SendProto(10224, pool);
        }

        private void ThearchyDraw(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int times = req.Int(1) == 10 ? 10 : 1;
            MsgDrawGoodsList result = new MsgDrawGoodsList();
            result.m_goodsList = new List<GoodsData>();
            WelfareAward goods = new WelfareAward();
            for (int i = 0; i < times; i++)
            {
                int[] g = ThearchyPool[(role.ThearchyDraws + i) % ThearchyPool.Length];
                goods.Goods.Add(g);
                result.m_goodsList.AddRange(GoodsList(g[0], g[1]));
            }
            if (role.Data.ThearchyKey < times)
            {
                result.m_retCode = -1;
                result.m_goodsList = null;
            }
            else if (!CanAddAward(role, goods))
            {
                result.m_retCode = -3;
                result.m_goodsList = null;
            }
            else
            {
                role.Data.ThearchyKey -= times;
                role.Data.ThearchyElite += times * ThearchyElitePerDraw;
                role.ThearchyDraws += times;
                GiveAward(role, goods);
                AddZhiXianValue(role, ZhiXianZhongShenBaoZang);
                foreach (int[] g in goods.Goods)
                {
                    _ThearchyRecords.Insert(0, new MsgGodTreasureBroadCast() { goodsId = g[0], roleName = role.Data.RoleName });
                }
                if (_ThearchyRecords.Count > 10)
                {
                    _ThearchyRecords.RemoveRange(10, _ThearchyRecords.Count - 10);
                }
                conn.SendFields(10237, role.RoleID, role.Data.ThearchyKey, 0);
                conn.SendFields(10236, role.RoleID, role.Data.ThearchyElite, 1);
            }
            conn.SendProto(10225, result);
        }

        private void ThearchyRecord(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendProto(10233, new MsgGodTreasureDrawRecordRsp() { m_records = new List<MsgGodTreasureBroadCast>(_ThearchyRecords) });
            }
        }

        private void ThearchyRank(ClientConnection conn, Request req)
        {
            if (null == Self(conn, req))
            {
                return;
            }
            List<RoleState> drawn = new List<RoleState>();
            foreach (RoleState r in _Roles.Values)
            {
                if (r.ThearchyDraws > 0)
                {
                    drawn.Add(r);
                }
            }
            drawn.Sort((a, b) => b.ThearchyDraws.CompareTo(a.ThearchyDraws));
            MsgGodTreasureRankAwarddRsp rank = new MsgGodTreasureRankAwarddRsp();
            rank.m_roleNames = new List<string>();
            rank.m_drawTimes = new List<int>();
            rank.m_awards = new List<GoodsData>();
            foreach (RoleState r in drawn)
            {
                rank.m_roleNames.Add(r.Data.RoleName);
                rank.m_drawTimes.Add(r.ThearchyDraws);
            }
            foreach (int count in ThearchyRankAwards)
            {
                rank.m_awards.AddRange(GoodsList(1401, count));
            }
            conn.SendProto(10232, rank);
        }

        private void ShenDianInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            MsgGodTreasureShopRsp shop = new MsgGodTreasureShopRsp();
            shop.m_items = new List<MsgGodTreasureShopItem>();
            foreach (KeyValuePair<int, int[]> kv in ShenDianItems)
            {
                int bought;
                role.ShenDianBought.TryGetValue(kv.Key, out bought);
                shop.m_items.Add(new MsgGodTreasureShopItem() { m_id = kv.Key, m_goodsId = kv.Value[0], m_price = kv.Value[1], m_buyTimes = bought, m_maxBuyTimes = kv.Value[2] });
            }
            conn.SendProto(10234, shop);
        }

        private void ShenDianExchange(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            MsgGodTreasureExchangeItemRsp res = new MsgGodTreasureExchangeItemRsp();
            res.m_id = req.Int(1);
            int[] item;
            if (!ShenDianItems.TryGetValue(res.m_id, out item))
            {
                res.m_errCode = 1;
                conn.SendProto(10230, res);
                return;
            }
            role.ShenDianBought.TryGetValue(res.m_id, out res.m_buyTimes);
            res.m_goodsId = item[0];
            res.m_maxBuyTimes = item[2];
            if (res.m_buyTimes >= item[2])
            {
                res.m_errCode = 2;
            }
            else if (role.Data.ThearchyElite < item[1])
            {
                res.m_errCode = 3;
            }
            else if (!CanAddGoods(role, item[0], 1))
            {
                res.m_errCode = 4;
            }
            else
            {
                role.Data.ThearchyElite -= item[1];
                AddGoods(role, item[0], 1, true);
                res.m_buyTimes++;
                role.ShenDianBought[res.m_id] = res.m_buyTimes;
                conn.SendFields(10236, role.RoleID, role.Data.ThearchyElite, 0);
            }
            conn.SendProto(10230, res);
        }

        private void ThearchyBuyGift(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int count = req.Proto<MsgGodTreasureBuyGiftReq>().m_count;
            int cost = Tables.ThearchyBuyPrice * Tables.ThearchyBuyGoods[0][1] * count;
            WelfareAward goods = new WelfareAward();
            foreach (int[] g in Tables.ThearchyBuyGoods)
            {
                if (g[0] != (int)MoneyTypes.GodTreasureKey)
                {
                    goods.Goods.Add(new int[] { g[0], g[1] * count });
                }
            }
            int result = 0;
            if (role.Data.UserMoney < cost)
            {
                result = -1;
            }
            else if (!CanAddAward(role, goods))
            {
                result = -2;
            }
            else
            {
                TakeMoney(role, (int)MoneyTypes.YuanBao, cost);
                GiveAward(role, goods);
                foreach (int[] g in Tables.ThearchyBuyGoods)
                {
                    if (g[0] == (int)MoneyTypes.GodTreasureKey)
                    {
                        role.Data.ThearchyKey += g[1] * count;
                        conn.SendFields(10237, role.RoleID, role.Data.ThearchyKey, 1);
                    }
                }
            }
            conn.SendFields(10231, result);
        }
    }
}
