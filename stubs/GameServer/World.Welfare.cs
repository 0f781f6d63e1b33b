// 游戏服务器的替身(stand-in for the game's servers): 福利界面的奖励.
// 每日签到(表 Config/FuLiMeiRi.xml: ID 本月第几天, AwardGoods "物品ID,数量,绑定,..."):
// 1020 "RoleID:Day": Day为0时查询, 回复1020 "0:RoleID:本月签到的位(第1天为位0):已领的累计签到奖励(位, 这里不发这种奖励, 总是0)";
// Day为今天时签到, 回复1021 "结果:RoleID:本月签到的位"(0成功, 1日期不对, 2今天已签过, 6背包满), 当天的物品放入背包.
// 签过的日子记在FetchedAwards里(年*10000+月*100+日), 另记LastSignDay和SignDays.
// 1023 补签 "RoleID": 本月今天以前(同客户端, 最多到第29天)最早没签的一天, 花 SystemParams 的 BuQian 钻石, 给那天的物品;
// 回复1023 "结果"(0成功, -1钻石不够, -2没有漏签的日子, -3背包满), 成功后再发1020的签到信息.
// 等级礼包(表 Config/FuLiLevel.xml: ID, level, occupation, shenge 神格, AwardGoods "...|..."):
// 633 "RoleID" -> List<int> 已领的位(礼包ID*2+1); 634 领取 "RoleID:ID" -> "结果:ID"
// (0成功, -1没有这个礼包, -2等级不够, -3已领过, -4背包满), 物品放入背包.
// 月卡(表 Config/MonthCard.xml: ID 剩余天数, BandZuanShiAward 每天的绑钻): 角色参数28(PlayerCommonInt.MonthCardInfo)
// 为 剩余天数*10+今天已领(1); 851 "RoleID" -> "RoleID:结果"(0成功, 否则YueKaError: 没有月卡, 今天已领过),
// 成功时加绑钻(398), 先发参数的变化(428 "RoleID:28:值").
// 礼包码(880 "RoleID:码" -> "结果"): 认得的码(GiftCodes)每个角色给一次物品: 0成功, -1没有这个码, -2用过了, -3背包满.
// 资源找回: 每个角色一项昨天没做完的日常(RecallInfo), 找回一次; 643 "RoleID" -> List<ResourceGetInfo>(找回过就是空的);
// 644 "RoleID:类型:方式(0金币, 1钻石)" -> "结果:类型:花费"(0成功, -1金币不够, -2钻石不够, -3没有这项, -4找回过了),
// 钻石先扣绑钻再扣钻石, 物品放入背包.
// 战力奖励(表 Config/FuLiZhanLi.xml: ID, needZhanli, AwardGoods): 1945 "RoleID" -> "已领的ID,..."; 1946 领取 "RoleID:ID" ->
// "结果:ID"(0成功, -1没有这一档, -2战力不够, -3领过了, -4背包满), 物品放入背包.
// 奇迹之旅(表 Config/QiJiZhiLv.xml: ID, NeedGoods, AwardGoods, MaxNum): 3004 "RoleID" -> HaiFanTianTakeGoods2Data
// (exchangeInfo "ID,已换次数|..."); 3005 兑换 "RoleID:ID" -> "结果:ID:已换次数"(0成功, -1没有这一项, -2次数用完, -3物品不够,
// -4背包满; 失败时只有结果), 拿走要的物品, 换得的放入背包.
// 投资礼包(表 Config/FuLiTouZi.xml: ID, Level, AwardGoods): 1675 "RoleID" -> "投资了(1/0):投资的人数:已领的位(1<<ID)";
// 1676 投资 "RoleID" -> "结果"(0成功, -1投资过了, -2钻石不够), 扣100钻石, 再发1675; 1677 领取 "RoleID:ID" ->
// "结果:投资的人数:已领的位"(0成功, -5没有投资, -1没有这一档, -2等级不够, -4领过了, -3背包满), 物品放入背包.
// 每日在线奖励: 今天在线满5, 15, 30分钟各抽一次(小瓶红药水, 小瓶蓝药水, 回城卷轴各一个); 在线秒数记在RoleData.DayOnlineSecond
// (上线起算, 换日清零). HuodongData带今天抽了几次和抽到的物品; 其后发540 "RoleID:在线秒数:抽了几次:抽到的物品ID,...".
// 541 抽奖 "RoleID" -> "RoleID:结果:抽了几次:在线秒数:物品ID"(0成功, -1今天抽完了, -3在线时间还不够), 成功后再发540.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public class WelfareAward
    {
        public int ID;
        public int Level;
        public int Occupation;
        public int ShenGe;
        /// <summary>
        /// 物品ID, 数量
        /// </summary>
        public List<int[]> Goods = new List<int[]>();
    }

    public partial class RoleState
    {
        /// <summary>
        /// 用过的礼包码
        /// </summary>
        public HashSet<string> GiftCodes = new HashSet<string>();
        /// <summary>
        /// 每日在线奖励: 在线时间记到的时刻, 今天抽了几次, 抽到的物品
        /// </summary>
        public DateTime OnlineCountedTo = DateTime.MinValue;
        public int OnlineAwardStep = 0;
        public List<int> OnlineAwardGoods = new List<int>();
        /// <summary>
        /// 奇迹之旅各项已换的次数
        /// </summary>
        public Dictionary<int, int> QiJiZhiLvNums = new Dictionary<int, int>();
        /// <summary>
        /// 投资了, 领过的投资奖励(位)
        /// </summary>
        public bool Invested = false;
        public int InvestAwardMask = 0;
    }

    public class QiJiZhiLvRow
    {
        public List<int[]> NeedGoods;
        public WelfareAward Award;
        public int MaxNum;
    }

    public partial class Tables
    {
        /// <summary>
        /// 月卡每天的绑钻(按剩余天数)
        /// </summary>
        public Dictionary<int, int> MonthCardAwards = new Dictionary<int, int>();
        public Dictionary<int, WelfareAward> SignAwards = new Dictionary<int, WelfareAward>();
        public Dictionary<int, WelfareAward> LevelAwards = new Dictionary<int, WelfareAward>();
        /// <summary>
        /// 战力奖励(Level 为要的战力)
        /// </summary>
        public Dictionary<int, WelfareAward> ZhanLiAwards = new Dictionary<int, WelfareAward>();
        public Dictionary<int, QiJiZhiLvRow> QiJiZhiLv = new Dictionary<int, QiJiZhiLvRow>();
        /// <summary>
        /// 投资礼包各档(Level 为要的等级)
        /// </summary>
        public Dictionary<int, WelfareAward> TouZiAwards = new Dictionary<int, WelfareAward>();

        public void LoadWelfare()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "FuLiMeiRi.xml")))
            {
                WelfareAward a = WelfareAwardOf(x);
                SignAwards[a.ID] = a;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "FuLiLevel.xml")))
            {
                WelfareAward a = WelfareAwardOf(x);
                a.Level = Int(x, "level");
                a.Occupation = Int(x, "occupation");
                a.ShenGe = Int(x, "shenge");
                LevelAwards[a.ID] = a;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "FuLiZhanLi.xml")))
            {
                WelfareAward a = WelfareAwardOf(x);
                a.Level = Int(x, "needZhanli");
                ZhanLiAwards[a.ID] = a;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "QiJiZhiLv.xml")))
            {
                QiJiZhiLvRow r = new QiJiZhiLvRow();
                r.NeedGoods = GoodsOf(Str(x, "NeedGoods"));
                r.Award = new WelfareAward();
                r.Award.ID = Int(x, "ID");
                r.Award.Goods = GoodsOf(Str(x, "AwardGoods"));
                r.MaxNum = Int(x, "MaxNum");
                QiJiZhiLv[r.Award.ID] = r;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "FuLiTouZi.xml")))
            {
                WelfareAward a = WelfareAwardOf(x);
                a.Level = Int(x, "Level");
                TouZiAwards[a.ID] = a;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "MonthCard.xml")))
            {
                MonthCardAwards[Int(x, "ID")] = Int(x, "BandZuanShiAward");
            }
        }

        private static WelfareAward WelfareAwardOf(XElement x)
        {
            WelfareAward a = new WelfareAward();
            a.ID = Int(x, "ID");
            a.Goods = GoodsOf(Str(x, "AwardGoods"));
            return a;
        }

        /// <summary>
        /// "物品ID,数量,...|..." 的物品ID和数量
        /// </summary>
        private static List<int[]> GoodsOf(string text)
        {
            List<int[]> goods = new List<int[]>();
            foreach (string item in text.Split('|'))
            {
                string[] fields = item.Split(',');
                int goodsID, count;
                if (fields.Length >= 2 && int.TryParse(fields[0], out goodsID) && int.TryParse(fields[1], out count))
                {
                    goods.Add(new int[] { goodsID, count });
                }
            }
            return goods;
        }
    }

    public partial class World
    {
        /// <summary>
        /// 等级礼包在FetchedAwards里的键: 300000 + 礼包ID
        /// </summary>
        private const int LevelAwardKey = 300000;

        /// <summary>
        /// 找回过的资源在FetchedAwards里的键: 310000 + 类型
        /// </summary>
        private const int RecallKey = 310000;

        /// <summary>
        /// 礼包码: 物品ID, 数量
        /// </summary>
        private static readonly Dictionary<string, int[]> GiftCodes = new Dictionary<string, int[]>() { { "LIBAO2024", new int[] { 1001, 10 } } };

        private void RegisterWelfare()
        {
            Tables.LoadWelfare();
            On(1020, SignInfo);
            On(1023, BuQian);
            On(TCPGameServerCmds.CMD_SPR_QUERYUPLEVELGIFTINFO, LevelAwardInfo);
            On(TCPGameServerCmds.CMD_SPR_GETUPLEVELGIFTAWARD, TakeLevelAward);
            On(851, TakeMonthCardAward);
            On(880, TakeGiftCode);
            On(TCPGameServerCmds.CMD_SPR_QUERY_GETOLDRESINFO, RecallInfo);
            On(TCPGameServerCmds.CMD_SPR_GET_OLDRESOURCE, Recall);
            On(TCPGameServerCmds.CMD_SPR_GETEVERYDAYONLINEAWARDGIFT, TakeOnlineAward);
            On(1945, ZhanLiAwardInfo);
            On(1946, TakeZhanLiAward);
            On(3004, QiJiZhiLvInfo);
            On(3005, QiJiZhiLvExchange);
            On(1675, (conn, req) => InvestInfo(Self(conn, req)));
            On(1676, BuyInvest);
            On(1677, TakeInvestAward);
        }

        /// <summary>
        /// 投资要的钻石
        /// </summary>
        private const int InvestCost = 100;

        private int InvestorCount()
        {
            int count = 0;
            foreach (RoleState r in _Roles.Values)
            {
                if (r.Invested)
                {
                    count++;
                }
            }
            return count;
        }

        private void InvestInfo(RoleState role)
        {
            if (null != role)
            {
                role.Conn.SendFields(1675, role.Invested ? 1 : 0, InvestorCount(), role.InvestAwardMask);
            }
        }

        private void BuyInvest(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            if (role.Invested)
            {
                conn.SendFields(1676, -1);
                return;
            }
            if (role.Data.UserMoney < InvestCost)
            {
                conn.SendFields(1676, -2);
                return;
            }
            role.Data.UserMoney -= InvestCost;
            SendUserMoney(role);
            role.Invested = true;
            conn.SendFields(1676, 0);
            InvestInfo(role);
        }

        private void TakeInvestAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int id = req.Int(1);
            WelfareAward award;
            int result = 0;
            if (!role.Invested)
            {
                result = -5;
            }
            else if (!Tables.TouZiAwards.TryGetValue(id, out award))
            {
                result = -1;
            }
            else if (role.Data.Level < award.Level)
            {
                result = -2;
            }
            else if ((role.InvestAwardMask & (1 << id)) != 0)
            {
                result = -4;
            }
            else if (!CanAddAward(role, award))
            {
                result = -3;
            }
            else
            {
                role.InvestAwardMask |= 1 << id;
                GiveAward(role, award);
            }
            conn.SendFields(1677, result, InvestorCount(), role.InvestAwardMask);
        }

        /// <summary>
        /// 背包里有这些物品(物品ID, 数量)
        /// </summary>
        private bool HasGoods(RoleState role, List<int[]> goods)
        {
            foreach (int[] g in goods)
            {
                if (BagCount(role, g[0]) < g[1])
                {
                    return false;
                }
            }
            return true;
        }

        private void QiJiZhiLvInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<string> nums = new List<string>();
            foreach (int id in Tables.QiJiZhiLv.Keys)
            {
                int num;
                role.QiJiZhiLvNums.TryGetValue(id, out num);
                nums.Add(id + "," + num);
            }
            HaiFanTianTakeGoods2Data data = new HaiFanTianTakeGoods2Data();
            data.exchangeInfo = string.Join("|", nums);
            conn.SendProto(3004, data);
        }

        private void QiJiZhiLvExchange(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int id = req.Int(1);
            QiJiZhiLvRow row;
            int num;
            role.QiJiZhiLvNums.TryGetValue(id, out num);
            int result = 0;
            if (!Tables.QiJiZhiLv.TryGetValue(id, out row))
            {
                result = -1;
            }
            else if (num >= row.MaxNum)
            {
                result = -2;
            }
            else if (!HasGoods(role, row.NeedGoods))
            {
                result = -3;
            }
            else if (!CanAddAward(role, row.Award))
            {
                result = -4;
            }
            if (result != 0)
            {
                conn.SendFields(3005, result);
                return;
            }
            foreach (int[] g in row.NeedGoods)
            {
                TakeGoods(role, g[0], g[1]);
            }
            role.QiJiZhiLvNums[id] = num + 1;
            GiveAward(role, row.Award);
            conn.SendFields(3005, 0, id, num + 1);
        }

        /// <summary>
        /// 领过的战力奖励在FetchedAwards里的键: 340000 + ID
        /// </summary>
        private const int ZhanLiAwardKey = 340000;

        private void ZhanLiAwardInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<string> gained = new List<string>();
            foreach (int id in Tables.ZhanLiAwards.Keys)
            {
                if (role.FetchedAwards.Contains(ZhanLiAwardKey + id))
                {
                    gained.Add(id.ToString());
                }
            }
            conn.SendFields(1945, string.Join(",", gained));
        }

        private void TakeZhanLiAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                int id = req.Int(1);
                conn.SendFields(1946, TakeAward(role, Tables.ZhanLiAwards, id, ZhanLiAwardKey, a => role.Data.CombatForce >= a.Level), id);
            }
        }

        /// <summary>
        /// 每日在线奖励: 要在线的分钟, 抽到的物品
        /// </summary>
        private static readonly int[] OnlineAwardMinutes = new int[] { 5, 15, 30 };
        private static readonly int[] OnlineAwardGoods = new int[] { 1001, 1002, 1003 };

        /// <summary>
        /// 今天的在线秒数记到现在(换日从0起)
        /// </summary>
        private static void CountOnline(RoleState role)
        {
            DateTime now = DateTime.Now;
            if (role.OnlineCountedTo.Date != now.Date)
            {
                role.Data.DayOnlineSecond = 0;
                role.OnlineAwardStep = 0;
                role.OnlineAwardGoods.Clear();
                role.OnlineCountedTo = now;
            }
            role.Data.DayOnlineSecond += (int)(now - role.OnlineCountedTo).TotalSeconds;
            role.OnlineCountedTo = now;
        }

        /// <summary>
        /// 上线: 在线时间从现在记起(下线的时间不算)
        /// </summary>
        private static void StartCountOnline(RoleState role)
        {
            if (role.OnlineCountedTo.Date == DateTime.Now.Date)
            {
                role.OnlineCountedTo = DateTime.Now;
            }
            CountOnline(role);
        }

        private void SendOnlineAward(RoleState role)
        {
            CountOnline(role);
            role.Conn.SendFields((int)TCPGameServerCmds.CMD_SPR_UPDATEEVERYDAYONLINEAWARDGIFTINFO, role.RoleID, role.Data.DayOnlineSecond, role.OnlineAwardStep, string.Join(",", role.OnlineAwardGoods));
        }

        private void TakeOnlineAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            CountOnline(role);
            int step = role.OnlineAwardStep;
            if (step >= OnlineAwardMinutes.Length)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_GETEVERYDAYONLINEAWARDGIFT, role.RoleID, -1, step, 0, 0);
                return;
            }
            if (role.Data.DayOnlineSecond < OnlineAwardMinutes[step] * 60)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_GETEVERYDAYONLINEAWARDGIFT, role.RoleID, -3, step, 0, 0);
                return;
            }
            int goodsID = OnlineAwardGoods[step];
            role.OnlineAwardStep++;
            role.OnlineAwardGoods.Add(goodsID);
            AddGoods(role, goodsID, 1, true);
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_GETEVERYDAYONLINEAWARDGIFT, role.RoleID, 0, role.OnlineAwardStep, role.Data.DayOnlineSecond, goodsID);
            SendOnlineAward(role);
        }

        private static int SignKey(DateTime day)
        {
            return day.Year * 10000 + day.Month * 100 + day.Day;
        }

        /// <summary>
        /// 本月签过的日子: 第1天为位0
        /// </summary>
        private static int SignMask(RoleState role)
        {
            DateTime today = DateTime.Now.Date;
            int mask = 0;
            for (int day = 1; day <= DateTime.DaysInMonth(today.Year, today.Month); day++)
            {
                if (role.FetchedAwards.Contains(SignKey(new DateTime(today.Year, today.Month, day))))
                {
                    mask |= 1 << (day - 1);
                }
            }
            return mask;
        }

        private bool CanAddAward(RoleState role, WelfareAward award)
        {
            foreach (int[] g in award.Goods)
            {
                if (!CanAddGoods(role, g[0], g[1]))
                {
                    return false;
                }
            }
            return true;
        }

        private void GiveAward(RoleState role, WelfareAward award)
        {
            foreach (int[] g in award.Goods)
            {
                AddGoods(role, g[0], g[1], false);
            }
            SendBag(role);
        }

        private void SignInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int day = req.Int(1);
            if (day == 0)
            {
                conn.SendFields(1020, 0, role.RoleID, SignMask(role), 0);
                return;
            }
            DateTime today = DateTime.Now.Date;
            WelfareAward award;
            Tables.SignAwards.TryGetValue(day, out award);
            int result = 0;
            if (day != today.Day)
            {
                result = 1;
            }
            else if (role.FetchedAwards.Contains(SignKey(today)))
            {
                result = 2;
            }
            else if (null != award && !CanAddAward(role, award))
            {
                result = 6;
            }
            if (result == 0)
            {
                role.FetchedAwards.Add(SignKey(today));
                role.LastSignDay = DateTime.Now;
                role.SignDays++;
                if (null != award)
                {
                    GiveAward(role, award);
                }
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_SIGN_UP, result, role.RoleID, SignMask(role));
        }

        private void BuQian(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            DateTime today = DateTime.Now.Date;
            int missed = 0;
            for (int day = 1; day < today.Day && day < 30; day++)
            {
                if (!role.FetchedAwards.Contains(SignKey(new DateTime(today.Year, today.Month, day))))
                {
                    missed = day;
                    break;
                }
            }
            int cost = Tables.SystemParams.ContainsKey("BuQian") ? int.Parse(Tables.SystemParams["BuQian"]) : 0;
            WelfareAward award;
            Tables.SignAwards.TryGetValue(missed, out award);
            int result = 0;
            if (missed == 0)
            {
                result = -2;
            }
            else if (role.Data.UserMoney < cost)
            {
                result = -1;
            }
            else if (null != award && !CanAddAward(role, award))
            {
                result = -3;
            }
            if (result == 0)
            {
                role.Data.UserMoney -= cost;
                SendUserMoney(role);
                role.FetchedAwards.Add(SignKey(new DateTime(today.Year, today.Month, missed)));
                role.SignDays++;
                if (null != award)
                {
                    GiveAward(role, award);
                }
            }
            conn.SendFields(1023, result);
            if (result == 0)
            {
                conn.SendFields(1020, 0, role.RoleID, SignMask(role), 0);
            }
        }

        private void LevelAwardInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            // 至少一个int, 够放下表里所有礼包的位
            List<int> bits = new List<int>();
            bits.Add(0);
            foreach (WelfareAward award in Tables.LevelAwards.Values)
            {
                int bit = award.ID * 2 + 1;
                while (bits.Count <= bit / 32)
                {
                    bits.Add(0);
                }
                if (role.FetchedAwards.Contains(LevelAwardKey + award.ID))
                {
                    bits[bit / 32] |= 1 << (bit % 32);
                }
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_QUERYUPLEVELGIFTINFO, bits);
        }

        private void TakeLevelAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                int id = req.Int(1);
                // 同客户端的条件: 转生次数*180 + 等级 不低于 神格*10000 + 等级
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_GETUPLEVELGIFTAWARD, TakeAward(role, Tables.LevelAwards, id, LevelAwardKey,
                    a => role.Data.ChangeLifeCount * 180 + role.Data.Level >= a.ShenGe * 10000 + a.Level), id);
            }
        }

        /// <summary>
        /// 领awards里的一档id(领过的记在FetchedAwards里, 键为key + id), 达到了(reached)才给:
        /// 0成功, -1没有这一档, -2没达到, -3领过了, -4背包满
        /// </summary>
        private int TakeAward(RoleState role, Dictionary<int, WelfareAward> awards, int id, int key, Func<WelfareAward, bool> reached)
        {
            WelfareAward award;
            if (!awards.TryGetValue(id, out award))
            {
                return -1;
            }
            if (!reached(award))
            {
                return -2;
            }
            if (role.FetchedAwards.Contains(key + id))
            {
                return -3;
            }
            if (!CanAddAward(role, award))
            {
                return -4;
            }
            role.FetchedAwards.Add(key + id);
            GiveAward(role, award);
            return 0;
        }

        private void TakeMonthCardAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int info;
            role.Data.RoleCommonUseIntPamams.TryGetValue((int)PlayerCommonInt.MonthCardInfo, out info);
            int result = 0;
            if (info / 10 <= 0)
            {
                result = (int)YueKaError.YK_CannotAward_HasNotYueKa;
            }
            else if (info % 10 > 0)
            {
                result = (int)YueKaError.YK_CannotAward_AlreadyAward;
            }
            if (result == 0)
            {
                int award;
                Tables.MonthCardAwards.TryGetValue(info / 10, out award);
                info = info / 10 * 10 + 1;
                role.Data.RoleCommonUseIntPamams[(int)PlayerCommonInt.MonthCardInfo] = info;
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_ROLEPARAMSCHANGE, role.RoleID, (int)PlayerCommonInt.MonthCardInfo, info);
                role.Data.Gold += award;
                SendGold(role);
            }
            conn.SendFields(851, role.RoleID, result);
        }

        private void TakeGiftCode(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            string code = req.Str(1);
            int[] goods;
            int result = 0;
            if (!GiftCodes.TryGetValue(code, out goods))
            {
                result = -1;
            }
            else if (role.GiftCodes.Contains(code))
            {
                result = -2;
            }
            else if (!CanAddGoods(role, goods[0], goods[1]))
            {
                result = -3;
            }
            if (result == 0)
            {
                role.GiftCodes.Add(code);
                AddGoods(role, goods[0], goods[1], true);
            }
            conn.SendFields(880, result);
        }

        /// <summary>
        /// 昨天没做完的日常: 类型1, 还剩1次, 金币1000或钻石10找回
        /// </summary>
        private static ResourceGetInfo RecallItem()
        {
            ResourceGetInfo info = new ResourceGetInfo();
            info.type = 1;
            info.resName = "日常任务";
            info.leftCount = 1;
            info.needJinBi = 1000;
            info.needZuanShi = 10;
            info.awardJinBi = new List<string>() { "1001,2,0" };
            info.awardZuanShi = new List<string>() { "1001,5,0" };
            return info;
        }

        private void RecallInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<ResourceGetInfo> list = new List<ResourceGetInfo>();
            ResourceGetInfo item = RecallItem();
            if (!role.FetchedAwards.Contains(RecallKey + item.type))
            {
                list.Add(item);
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_QUERY_GETOLDRESINFO, list);
        }

        private void Recall(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int type = req.Int(1);
            bool diamond = req.Int(2) == 1;
            ResourceGetInfo item = RecallItem();
            long cost = diamond ? item.needZuanShi : item.needJinBi;
            int result = 0;
            if (type != item.type)
            {
                result = -3;
            }
            else if (role.FetchedAwards.Contains(RecallKey + type))
            {
                result = -4;
            }
            else if (!diamond && role.Data.Money1 < cost)
            {
                result = -1;
            }
            else if (diamond && role.Data.Gold + role.Data.UserMoney < cost)
            {
                result = -2;
            }
            if (result == 0)
            {
                role.FetchedAwards.Add(RecallKey + type);
                if (diamond)
                {
                    int gold = (int)Math.Min(cost, role.Data.Gold);
                    role.Data.Gold -= gold;
                    role.Data.UserMoney -= (int)cost - gold;
                    SendGold(role);
                    SendUserMoney(role);
                }
                else
                {
                    role.Data.Money1 -= cost;
                    SendMoney(role);
                }
                foreach (string s in diamond ? item.awardZuanShi : item.awardJinBi)
                {
                    string[] fields = s.Split(',');
                    AddGoods(role, int.Parse(fields[0]), int.Parse(fields[1]), false);
                }
                SendBag(role);
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_GET_OLDRESOURCE, result, type, result == 0 ? cost : 0);
        }
    }
}
