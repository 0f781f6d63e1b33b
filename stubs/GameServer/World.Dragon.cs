// 游戏服务器的替身(stand-in for the game's servers): 巨龙宝藏(祈福). 奖池是 Config/DigType.xml 里角色的等级和转生合适的一行
// (ID: 0 精灵宝藏, 1 巨龙宝藏, 2 饰品宝藏; 对应宝藏类型 1, 2, 3), 抽到的按角色抽过的次数轮流取奖池的物品, 放进宝藏仓库
// (Site 2000, RoleState.DigGoods, 每件各占一格, 最多 DigWarehouseGrids 格), 先发仓库的物品(451).
// 一次和十次的价钱是 SystemParams 的 QiFuMoney "绑钻一次,绑钻十次,龙币一次,龙币十次".
// 信息(651 "RoleID") -> "到明天的秒数:0"(今天没有免费的). 祈福(652 "RoleID:次数类型(1一次, 2十次):货币(0绑钻, 1龙币):宝藏类型")
// -> DigDataInfo(1成功和抽到的物品的DbID、数量; -1 没有奖池, -5 钱不够, -2 宝藏仓库放不下), 扣钱(绑钻 398, 龙币 969)给物品;
// 巨龙宝藏(类型2)每次给积分 RoleData.DigScore(SystemParams 的 GetJiFen "一次,十次"), 发 970 "RoleID:积分".
// 宝藏仓库(451 "RoleID:位置") -> List<GoodsData>(Site 2000 的物品); 仓库的物品提示上取回(MOD_GOODS 126 换到 Site 0)放进背包
// (背包满 State -3), 见 World.Goods.cs 的 ModGoods.
// 积分兑换: Config/BaoZangDuiHuan.xml 一行一个页签(BaoZangType 宝藏类型, DuiHuanItem 物品"物品,数量,…|…", 同序的 NeedJiFen
// 要的积分和 LimitTime 能换的次数, "|"分开). 兑换过的次数(1343 "RoleID:宝藏类型") -> Dictionary<物品ID, 换过的次数>;
// 兑换(1340 "RoleID:物品ID:宝藏类型") 扣积分给物品, 先发背包和 970, 回复 "1:宝藏类型:物品ID:换过的次数:物品的DbID";
// 没有这个兑换 -1, 次数用完 -2, 积分不够 -3, 背包放不下 -4. 只有巨龙宝藏的积分(DigScore)能换.
// 抽到的记录(1341 "RoleID") -> List<DigLog>(所有角色最近抽到的10件, 新的在前).
// 双倍: 宝藏的开关(SystemParams 的 JuLong/JingLing/ShiPinDoubleTimeSwitch)是1时今天一整天双倍.
// 双倍的时间(1347 "RoleID:宝藏类型") -> "开始:结束:宝藏类型"(1970年起的毫秒, 没有双倍时 0:0); 是否双倍(30065 "RoleID") -> 1348
// "巨龙:饰品"(True/False); 饰品宝藏的信息(30064 STTOO_GetInfo) -> 3252 STTOO_GetInfo_Ret(今天没有免费的, 到明天的秒数; 双倍的倍数和时间).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Network;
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

        /// <summary>
        /// 宝藏仓库(Site 2000): 抽到的物品
        /// </summary>
        public List<GoodsData> DigGoods = new List<GoodsData>();

        /// <summary>
        /// 积分兑换过的次数: 宝藏类型 -> 物品ID -> 次数
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> DigDuiHuanTimes = new Dictionary<int, Dictionary<int, int>>();
    }

    public class BaoZangDuiHuanRow
    {
        public int ID;
        public int BaoZangType;
        public List<int[]> Goods;
        public List<int> NeedJiFen;
        public List<int> LimitTime;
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

        public List<BaoZangDuiHuanRow> BaoZangDuiHuans = new List<BaoZangDuiHuanRow>();

        public void LoadBaoZangDuiHuan()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "BaoZangDuiHuan.xml")))
            {
                BaoZangDuiHuanRow r = new BaoZangDuiHuanRow();
                r.ID = Int(x, "ID");
                r.BaoZangType = Int(x, "BaoZangType");
                r.Goods = GoodsOf(Str(x, "DuiHuanItem"));
                r.NeedJiFen = new List<int>();
                foreach (string n in Str(x, "NeedJiFen").Split('|'))
                {
                    r.NeedJiFen.Add(int.Parse(n));
                }
                r.LimitTime = new List<int>();
                foreach (string n in Str(x, "LimitTime").Split('|'))
                {
                    r.LimitTime.Add(int.Parse(n));
                }
                BaoZangDuiHuans.Add(r);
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

        /// <summary>
        /// 宝藏仓库的位置
        /// </summary>
        public const int SiteDigWarehouse = 2000;

        /// <summary>
        /// 宝藏仓库的格子数(客户端的 Global.MaxJingLingGridNum)
        /// </summary>
        private const int DigWarehouseGrids = 240;

        /// <summary>
        /// 巨龙宝藏的宝藏类型(客户端的 NewDragonUILogic.BaoType.EquipItem)
        /// </summary>
        private const int DragonBaoZangType = 2;

        private void RegisterDragon()
        {
            Tables.LoadDigType();
            Tables.LoadBaoZangDuiHuan();
            On(TCPGameServerCmds.CMD_SPR_GETJINDANGOODSLIST, DigWarehouseList);
            On(TCPGameServerCmds.CMD_SPR_DIG_DUIHUAN_TIMES, DigDuiHuanTimes);
            On(TCPGameServerCmds.CMD_SPR_DIG_DUIHUAN_ITEM, DigDuiHuan);
            On(TCPGameServerCmds.CMD_SPR_QUERYIMPETRATEINFO, ImpetrateInfo);
            On(TCPGameServerCmds.CMD_SPR_EXECUTEIMPETRATE, ExecuteImpetrate);
            On(TCPGameServerCmds.CMD_SPR_DIG_GET_DIGLOGINFO, DigLogInfo);
            On(TCPGameServerCmds.CMD_SPR_JULONG_MULTIPLE_TIME, DoubleAwardTime);
            On(TCPGameServerCmds.CMD_SPR_QUERY_MULTIPLE, DoubleAwardQuery);
            On(TCPGameServerCmds.CMD_CTOS_TTOO_GETINFO, ShiPinDigInfo);
            On(TCPGameServerCmds.CMD_SPR_DIG_BUY_GIFT, DigBuyGift);
            On(TCPGameServerCmds.CMD_CTOS_TTOO_DIG, ShiPinDig);
        }

        private bool IsDoubleTime(int baoZangType)
        {
            return baoZangType > 0 && baoZangType < DoubleTimeSwitches.Length && Tables.GetParamInt(DoubleTimeSwitches[baoZangType], 0) == 1;
        }

        private void DigLogInfo(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_DIG_GET_DIGLOGINFO, new List<DigLog>(_DigLogs));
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
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_JULONG_MULTIPLE_TIME, start, end, baoZangType);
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
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_QUERYIMPETRATEINFO, (int)(DateTime.Now.Date.AddDays(1) - DateTime.Now).TotalSeconds, 0);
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
            else if (role.DigGoods.Count + goods.Goods.Count > DigWarehouseGrids)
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
                    info.mGoodsList.Add(AddDigGoods(role, g[0], g[1]).Id);
                    info.mGoodsNumList.Add(g[1]);
                    _DigLogs.Insert(0, new DigLog() { goodsId = g[0], roleName = role.Data.RoleName, count = g[1] });
                }
                if (_DigLogs.Count > 10)
                {
                    _DigLogs.RemoveRange(10, _DigLogs.Count - 10);
                }
                SendDigGoods(role);
                if (DragonBaoZangType == baoZangType)
                {
                    AddZhiXianValue(role, ZhiXianJuLongBaoZang);
                }
                string[] jiFen = Tables.SystemParams.ContainsKey("GetJiFen") ? Tables.SystemParams["GetJiFen"].Split(',') : new string[0];
                if (baoZangType == DragonBaoZangType && index - 1 < jiFen.Length)
                {
                    role.Data.DigScore += int.Parse(jiFen[index - 1]);
                    SendDigScore(role);
                }
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_EXECUTEIMPETRATE, info);
        }

        private void SendDigScore(RoleState role)
        {
            role.Conn.SendFields(970, role.RoleID, role.Data.DigScore);
        }

        /// <summary>
        /// 抽到的物品放进宝藏仓库(Site 2000), 每件各占一格; 返回最后放入的那格
        /// </summary>
        private GoodsData AddDigGoods(RoleState role, int goodsID, int count)
        {
            int n = role.Data.GoodsDataList.Count;
            GoodsData last = AddGoods(role, goodsID, count, false, true);
            for (int i = n; i < role.Data.GoodsDataList.Count; i++)
            {
                GoodsData g = role.Data.GoodsDataList[i];
                g.Site = SiteDigWarehouse;
                g.BagIndex = role.DigGoods.Count;
                role.DigGoods.Add(g);
            }
            role.Data.GoodsDataList.RemoveRange(n, role.Data.GoodsDataList.Count - n);
            return last;
        }

        private void SendDigGoods(RoleState role)
        {
            role.Conn.SendProto((int)TCPGameServerCmds.CMD_SPR_GETJINDANGOODSLIST, new List<GoodsData>(role.DigGoods));
        }

        private void DigWarehouseList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                SendDigGoods(role);
            }
        }

        /// <summary>
        /// 宝藏仓库的物品取回背包(MOD_GOODS 换到 Site 0); 不是宝藏仓库的物品时 false
        /// </summary>
        private bool ModDigGoods(ClientConnection conn, RoleState role, Request req)
        {
            GoodsData goods = FindGoods(role.DigGoods, req.Long(2));
            if (null == goods || req.Int(5) != SiteBag)
            {
                return false;
            }
            if (BagUsed(role) >= role.Data.BagNum)
            {
                SCModGoods ret = new SCModGoods();
                ret.ID = goods.Id;
                ret.ModType = req.Int(1);
                ret.State = -3;
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ret);
                return true;
            }
            role.DigGoods.Remove(goods);
            goods.Site = SiteBag;
            goods.Using = 0;
            goods.BagIndex = FreeBagIndex(role);
            role.Data.GoodsDataList.Add(goods);
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MOD_GOODS, ModGoodsReply(goods, req.Int(1)));
            return true;
        }

        /// <summary>
        /// 宝藏类型的兑换过的次数(物品ID -> 次数)
        /// </summary>
        private Dictionary<int, int> DuiHuanTimesOf(RoleState role, int baoZangType)
        {
            Dictionary<int, int> times;
            if (!role.DigDuiHuanTimes.TryGetValue(baoZangType, out times))
            {
                times = new Dictionary<int, int>();
                role.DigDuiHuanTimes[baoZangType] = times;
            }
            return times;
        }

        private void DigDuiHuanTimes(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto((int)TCPGameServerCmds.CMD_SPR_DIG_DUIHUAN_TIMES, new Dictionary<int, int>(DuiHuanTimesOf(role, req.Int(1))));
            }
        }

        private void DigDuiHuan(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int goodsID = req.Int(1);
            int baoZangType = req.Int(2);
            BaoZangDuiHuanRow row = null;
            int index = -1;
            foreach (BaoZangDuiHuanRow r in Tables.BaoZangDuiHuans)
            {
                for (int i = 0; null == row && r.BaoZangType == baoZangType && i < r.Goods.Count; i++)
                {
                    if (r.Goods[i][0] == goodsID)
                    {
                        row = r;
                        index = i;
                    }
                }
            }
            Dictionary<int, int> times = DuiHuanTimesOf(role, baoZangType);
            int used = times.ContainsKey(goodsID) ? times[goodsID] : 0;
            int result = 1;
            if (null == row || baoZangType != DragonBaoZangType || index >= row.NeedJiFen.Count || index >= row.LimitTime.Count)
            {
                result = -1;
            }
            else if (used >= row.LimitTime[index])
            {
                result = -2;
            }
            else if (role.Data.DigScore < row.NeedJiFen[index])
            {
                result = -3;
            }
            else if (!CanAddGoods(role, goodsID, row.Goods[index][1]))
            {
                result = -4;
            }
            if (result < 0)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_DIG_DUIHUAN_ITEM, result);
                return;
            }
            role.Data.DigScore -= row.NeedJiFen[index];
            times[goodsID] = used + 1;
            GoodsData goods = AddGoods(role, goodsID, row.Goods[index][1], false);
            SendBag(role);
            SendDigScore(role);
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_DIG_DUIHUAN_ITEM, result, baoZangType, goodsID, times[goodsID], goods.Id);
        }
    }
}
