// 游戏服务器的替身(stand-in for the game's servers): 巨龙宝藏(祈福). 奖池是 Config/DigType.xml 里角色的等级和转生合适的一行
// (ID: 0 精灵宝藏, 1 巨龙宝藏, 2 饰品宝藏; 对应宝藏类型 1, 2, 3), 抽到的按角色抽过的次数轮流取奖池的物品, 放进背包.
// 一次和十次的价钱是 SystemParams 的 QiFuMoney "绑钻一次,绑钻十次,龙币一次,龙币十次".
// 信息(651 "RoleID") -> "到明天的秒数:0"(今天没有免费的). 祈福(652 "RoleID:次数类型(1一次, 2十次):货币(0绑钻, 1龙币):宝藏类型")
// -> DigDataInfo(1成功和抽到的物品的DbID、数量; -1 没有奖池, -5 钱不够, -2 背包放不下), 扣钱给物品.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 宝藏抽过的次数
        /// </summary>
        public int DigDraws = 0;
    }

    public class DigTypeRow
    {
        public int ID;
        public int MinLevel;
        public int MaxLevel;
        public int MinZhuanSheng;
        public int MaxZhuanSheng;
        public List<int[]> Goods;
    }

    public partial class Tables
    {
        public List<DigTypeRow> DigTypes = new List<DigTypeRow>();

        public void LoadDigType()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "DigType.xml")))
            {
                DigTypeRow r = new DigTypeRow();
                r.ID = Int(x, "ID");
                r.MinLevel = Int(x, "MinLevel");
                r.MaxLevel = Int(x, "MaxLevel");
                r.MinZhuanSheng = Int(x, "MinZhuanSheng");
                r.MaxZhuanSheng = Int(x, "MaxZhuanSheng");
                r.Goods = GoodsOf(Str(x, "Goods"));
                DigTypes.Add(r);
            }
        }
    }

    public partial class World
    {
        private void RegisterDragon()
        {
            Tables.LoadDigType();
            On(651, ImpetrateInfo);
            On(652, ExecuteImpetrate);
        }

        private void ImpetrateInfo(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendFields(651, (int)(DateTime.Now.Date.AddDays(1) - DateTime.Now).TotalSeconds, 0);
            }
        }

        /// <summary>
        /// 宝藏类型(1 精灵, 2 巨龙, 3 饰品)的奖池, 没有时null
        /// </summary>
        private DigTypeRow DigPool(RoleState role, int baoZangType)
        {
            foreach (DigTypeRow r in Tables.DigTypes)
            {
                if (r.ID == baoZangType - 1 && role.Data.Level >= r.MinLevel && role.Data.Level <= r.MaxLevel
                    && role.Data.ChangeLifeCount >= r.MinZhuanSheng && role.Data.ChangeLifeCount <= r.MaxZhuanSheng)
                {
                    return r;
                }
            }
            return null;
        }

        private void ExecuteImpetrate(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int index = req.Int(1) == 2 ? 2 : 1;
            int baoType = req.Int(2);
            int baoZangType = req.Int(3);
            int times = index == 2 ? 10 : 1;
            DigDataInfo info = new DigDataInfo();
            info.mTimesType = index;
            info.mSpanType = baoZangType;
            DigTypeRow pool = DigPool(role, baoZangType);
            string[] prices = Tables.SystemParams.ContainsKey("QiFuMoney") ? Tables.SystemParams["QiFuMoney"].Split(',') : new string[0];
            int priceIndex = (baoType == 0 ? 0 : 2) + index - 1;
            int cost = priceIndex < prices.Length ? int.Parse(prices[priceIndex]) : 0;
            WelfareAward goods = new WelfareAward();
            for (int i = 0; null != pool && i < times; i++)
            {
                goods.Goods.Add(pool.Goods[(role.DigDraws + i) % pool.Goods.Count]);
            }
            if (null == pool || pool.Goods.Count == 0)
            {
                info.mRetCode = -1;
            }
            else if ((baoType == 0 ? role.Data.Gold : role.Data.DigMoney) < cost)
            {
                info.mRetCode = -5;
            }
            else if (!CanAddAward(role, goods))
            {
                info.mRetCode = -2;
            }
            else
            {
                if (baoType == 0)
                {
                    role.Data.Gold -= cost;
                    SendGold(role);
                }
                else
                {
                    role.Data.DigMoney -= cost;
                }
                role.DigDraws += times;
                info.mRetCode = 1;
                info.mGoodsList = new List<long>();
                info.mGoodsNumList = new List<int>();
                foreach (int[] g in goods.Goods)
                {
                    info.mGoodsList.Add(AddGoods(role, g[0], g[1], false).Id);
                    info.mGoodsNumList.Add(g[1]);
                }
                SendBag(role);
            }
            conn.SendProto(652, info);
        }
    }
}
