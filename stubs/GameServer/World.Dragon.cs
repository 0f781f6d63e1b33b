// 游戏服务器的替身(stand-in for the game's servers): 巨龙宝藏(祈福). 奖池是 Config/DigType.xml 里角色的等级和转生合适的一行
// (ID: 0 精灵宝藏, 1 巨龙宝藏, 2 饰品宝藏; 对应宝藏类型 1, 2, 3), 抽到的按角色抽过的次数轮流取奖池的物品, 放进背包.
// 一次和十次的价钱是 SystemParams 的 QiFuMoney "绑钻一次,绑钻十次,龙币一次,龙币十次".
// 信息(651 "RoleID") -> "到明天的秒数:0"(今天没有免费的). 祈福(652 "RoleID:次数类型(1一次, 2十次):货币(0绑钻, 1龙币):宝藏类型")
// -> DigDataInfo(1成功和抽到的物品的DbID、数量; -1 没有奖池, -5 钱不够, -2 背包放不下), 扣钱(绑钻 398, 龙币 969)给物品.
// 抽到的记录(1341 "RoleID") -> List<DigLog>(所有角色最近抽到的10件, 新的在前).
// 双倍: 宝藏的开关(SystemParams 的 JuLong/JingLing/ShiPinDoubleTimeSwitch)是1时今天一整天双倍.
// 双倍的时间(1347 "RoleID:宝藏类型") -> "开始:结束:宝藏类型"(1970年起的毫秒, 没有双倍时 0:0); 是否双倍(30065 "RoleID") -> 1348
// "巨龙:饰品"(True/False); 饰品宝藏的信息(30064 STTOO_GetInfo) -> 3252 STTOO_GetInfo_Ret(今天没有免费的, 到明天的秒数; 双倍的倍数和时间).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Network.Tools;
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
        /// <summary>
        /// 最近抽到的物品, 新的在前
        /// </summary>
        private List<DigLog> _DigLogs = new List<DigLog>();

        /// <summary>
        /// 宝藏类型(1 巨龙, 2 精灵, 3 饰品)的双倍开关
        /// </summary>
        private static readonly string[] DoubleTimeSwitches = new string[] { "", "JuLongDoubleTimeSwitch", "JingLingDoubleTimeSwitch", "ShiPinDoubleTimeSwitch" };

        private void RegisterDragon()
        {
            Tables.LoadDigType();
            On(651, ImpetrateInfo);
            On(652, ExecuteImpetrate);
            On(1341, DigLogInfo);
            On(1347, DoubleAwardTime);
            On(30065, DoubleAwardQuery);
            On(30064, ShiPinDigInfo);
            On(1346, DigBuyGift);
            On(30060, ShiPinDig);
        }

        private bool IsDoubleTime(int baoZangType)
        {
            return baoZangType > 0 && baoZangType < DoubleTimeSwitches.Length && Tables.GetParamInt(DoubleTimeSwitches[baoZangType], 0) == 1;
        }

        private void DigLogInfo(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendProto(1341, new List<DigLog>(_DigLogs));
            }
        }

        private void DoubleAwardTime(ClientConnection conn, Request req)
        {
            if (null == Self(conn, req))
            {
                return;
            }
            int baoZangType = req.Int(1);
            long start = 0, end = 0;
            if (IsDoubleTime(baoZangType))
            {
                start = (DateTime.Now.Date.Ticks - MyDateTime.Before1970Ticks) / 10000;
                end = (DateTime.Now.Date.AddDays(1).Ticks - MyDateTime.Before1970Ticks) / 10000;
            }
            conn.SendFields(1347, start, end, baoZangType);
        }

        private void DoubleAwardQuery(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendFields(1348, IsDoubleTime(1), IsDoubleTime(3));
            }
        }

        private void ShiPinDigInfo(ClientConnection conn, Request req)
        {
            if (null == Self(conn, req))
            {
                return;
            }
            STTOO_GetInfo_Ret info = new STTOO_GetInfo_Ret();
            info.nTimeToNextFreeChance = (long)(DateTime.Now.Date.AddDays(1) - DateTime.Now).TotalSeconds;
            info.bMultipScore_Enable = IsDoubleTime(3);
            if (info.bMultipScore_Enable)
            {
                info.fMultipValue = 2;
                info.nMultipScroe_UnixStamp_StartTime = (long)(DateTime.Now.Date - new DateTime(1970, 1, 1)).TotalSeconds;
                info.nMultipScroe_UnixStamp_EndTime = info.nMultipScroe_UnixStamp_StartTime + 24 * 3600;
            }
            conn.SendProto(3252, info);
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
            int cost = DigCost("QiFuMoney", baoType, index);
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
                PayDig(role, baoType, cost);
                role.DigDraws += times;
                info.mRetCode = 1;
                info.mGoodsList = new List<long>();
                info.mGoodsNumList = new List<int>();
                foreach (int[] g in goods.Goods)
                {
                    info.mGoodsList.Add(AddGoods(role, g[0], g[1], false).Id);
                    info.mGoodsNumList.Add(g[1]);
                    _DigLogs.Insert(0, new DigLog() { goodsId = g[0], roleName = role.Data.RoleName, count = g[1] });
                }
                if (_DigLogs.Count > 10)
                {
                    _DigLogs.RemoveRange(10, _DigLogs.Count - 10);
                }
                SendBag(role);
            }
            conn.SendProto(652, info);
        }
    }
}
