// 游戏服务器的替身(stand-in for the game's servers): 福利以外的奖励界面.
// 离线收益(表 Config/MeditateData.xml: MinLevel, MaxLevel, 每分钟的 Experience 和 BindJinBi 金币): 下线的时间(最多72小时)
// 记为离线收益的秒数, 上线时有整分钟的收益就发1303 "RoleID:1"(主界面的冥想奖励提示); 551 "RoleID" -> "秒数:0";
// 1687 "RoleID" -> List<GoodsData>(没有物品); 550 领取 "RoleID:倍数(0一倍, 1两倍)" -> "1:经验"(两倍要VIP5, 否则-10;
// 每分钟要 MingXiangLingQu 第一项的钻石, 不够-2), 经验和金币给角色, 秒数清零.
// 新春累计消费(活动73, 表 Config/NewYearTotalConsume.xml: ID, ActivityID, MinZuanShi, Goods "物品,数量,...|..."):
// 花掉的钻石记在ConsumedZuanShi; 3220 "RoleID:73" -> ResNYActivityTotalConsumData(各档 0未达到, 1可领, 2已领);
// 3221 "RoleID:73:档" -> ResNYActivityAwardData(1成功, -3背包满, -5领过了, -9消费不够, -10没有这一档), 物品放入背包.
// 首充(充值活动的状态, 支付替身总是未支付, 所以没有充过值): 636 "RoleID:活动" -> "各档状态:0:窗口"(活动38为首充
// FuLiWindowID.ShouChong2, 活动1为FuLiWindowID.ChongZhi; 一档, 状态0未达到).
// 新服狂欢(七日活动): 1803 "RoleID" -> "1:开始:结束"(开着, 开服起7天, 时间里的':'写作'&').
// 缤纷回馈(积分来自充值, 记在BinFenPoint): 3305 "RoleID:1" -> NotifyConfigInfo(各职业的领奖: 积分100给5个小瓶红药水),
// 3305 "RoleID:4" -> NotifyConfigInfo(活动: 昨天到6天后, 四档积分100/200/400/800); 3068 "RoleID" -> BinFenHuiKuiData;
// 3069 领奖 "RoleID" -> "结果"(0成功, -14积分不够, -16背包满, -17领过了).
using System;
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
        /// 还没领的离线收益(秒), 下线的时刻(上线时算进收益)
        /// </summary>
        public int MeditateSecs = 0;
        public DateTime OfflineTime = DateTime.MinValue;
        /// <summary>
        /// 花掉的钻石(新春累计消费)
        /// </summary>
        public int ConsumedZuanShi = 0;
        /// <summary>
        /// 缤纷回馈的积分, 领过奖
        /// </summary>
        public int BinFenPoint = 0;
        public bool BinFenAwardTaken = false;
    }

    public partial class Tables
    {
        /// <summary>
        /// 离线收益每分钟的经验和金币: MinLevel, MaxLevel, Experience, BindJinBi
        /// </summary>
        public List<int[]> Meditate = new List<int[]>();
        /// <summary>
        /// 新春累计消费的各档(活动73): 档的ID -> 奖励(Level 为要花的钻石)
        /// </summary>
        public Dictionary<int, WelfareAward> ConsumeAwards = new Dictionary<int, WelfareAward>();

        public void LoadRewards()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "MeditateData.xml")))
            {
                Meditate.Add(new int[] { Int(x, "MinLevel"), Int(x, "MaxLevel"), Int(x, "Experience"), Int(x, "BindJinBi") });
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "NewYearTotalConsume.xml")))
            {
                if (Int(x, "ActivityID") == 73)
                {
                    WelfareAward a = new WelfareAward();
                    a.ID = Int(x, "ID");
                    a.Level = Int(x, "MinZuanShi");
                    a.Goods = GoodsOf(Str(x, "Goods"));
                    ConsumeAwards[a.ID] = a;
                }
            }
        }
    }

    public partial class World
    {
        private void RegisterRewards()
        {
            Tables.LoadRewards();
            On(551, MeditateInfo);
            On(1687, MeditateGoods);
            On(550, TakeMeditate);
            On(3220, ConsumeInfo);
            On(3221, TakeConsumeAward);
            On(636, PayActiveInfo);
            On(1803, SevenDaysOpen);
            On(3305, NotifyConfig);
            On(3068, BinFenInfo);
            On(3069, TakeBinFenAward);
        }

        /// <summary>
        /// 缤纷回馈领奖要的积分和奖励
        /// </summary>
        private const int BinFenLimit = 100;
        private static readonly WelfareAward BinFenAward = new WelfareAward() { Goods = new List<int[]>() { new int[] { 1001, 5 } } };

        /// <summary>
        /// 新春累计消费已领的档在FetchedAwards里的键: 320000 + 档
        /// </summary>
        private const int ConsumeAwardKey = 320000;

        /// <summary>
        /// 上线: 下线的时间算作离线收益, 有收益时提示
        /// </summary>
        private void AddOfflineGains(RoleState role)
        {
            if (role.OfflineTime != DateTime.MinValue)
            {
                role.MeditateSecs = (int)Math.Min(72 * 3600, role.MeditateSecs + (DateTime.Now - role.OfflineTime).TotalSeconds);
                role.OfflineTime = DateTime.MinValue;
            }
            if (role.MeditateSecs >= 60)
            {
                role.Conn.SendFields(1303, role.RoleID, 1);
            }
        }

        private int[] MeditateRow(RoleState role)
        {
            foreach (int[] row in Tables.Meditate)
            {
                if (row[0] <= role.Data.Level && row[1] >= role.Data.Level)
                {
                    return row;
                }
            }
            return new int[] { 0, 0, 0, 0 };
        }

        private void MeditateInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendFields(551, role.MeditateSecs, 0);
            }
        }

        private void MeditateGoods(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendProto(1687, new List<GoodsData>());
            }
        }

        private void TakeMeditate(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int multi = req.Int(1) == 1 ? 2 : 1;
            int minutes = role.MeditateSecs / 60;
            int cost = 0;
            if (multi == 2)
            {
                string param;
                double perMinute;
                if (Tables.SystemParams.TryGetValue("MingXiangLingQu", out param) && double.TryParse(param.Split(',')[0], out perMinute))
                {
                    cost = (int)Math.Ceiling(minutes * perMinute);
                }
                if (role.Data.VIPLevel < 5)
                {
                    conn.SendFields(550, -10, 0);
                    return;
                }
                if (role.Data.UserMoney < cost)
                {
                    conn.SendFields(550, -2, 0);
                    return;
                }
            }
            int[] row = MeditateRow(role);
            long exp = (long)minutes * row[2] * multi;
            role.MeditateSecs = 0;
            if (cost > 0)
            {
                role.Data.UserMoney -= cost;
                SendUserMoney(role);
            }
            role.Data.Money1 += (long)minutes * row[3] * multi;
            SendMoney(role);
            AddExperience(role, exp);
            conn.SendFields(550, 1, exp);
        }
        private void ConsumeInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            ResNYActivityTotalConsumData data = new ResNYActivityTotalConsumData();
            data.nTotalConsum = role.ConsumedZuanShi;
            data.consumList = new List<ResNYActivityTotalConsumInfo>();
            foreach (WelfareAward a in Tables.ConsumeAwards.Values)
            {
                ResNYActivityTotalConsumInfo info = new ResNYActivityTotalConsumInfo();
                info.id = a.ID;
                info.state = role.FetchedAwards.Contains(ConsumeAwardKey + a.ID) ? 2 : (role.ConsumedZuanShi >= a.Level ? 1 : 0);
                data.consumList.Add(info);
            }
            conn.SendProto(3220, data);
        }

        private void TakeConsumeAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int id = req.Int(2);
            WelfareAward award;
            ResNYActivityAwardData data = new ResNYActivityAwardData();
            data.value = id;
            data.resCode = 1;
            if (req.Int(1) != 73 || !Tables.ConsumeAwards.TryGetValue(id, out award))
            {
                data.resCode = -10;
            }
            else if (role.FetchedAwards.Contains(ConsumeAwardKey + id))
            {
                data.resCode = -5;
            }
            else if (role.ConsumedZuanShi < award.Level)
            {
                data.resCode = -9;
            }
            else if (!CanAddAward(role, award))
            {
                data.resCode = -3;
            }
            else
            {
                role.FetchedAwards.Add(ConsumeAwardKey + id);
                GiveAward(role, award);
            }
            conn.SendProto(3221, data);
        }
        private void PayActiveInfo(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                FuLiWindowID window = req.Int(1) == 38 ? FuLiWindowID.ShouChong2 : FuLiWindowID.ChongZhi;
                conn.SendFields(636, 0, 0, (int)window);
            }
        }

        private void SevenDaysOpen(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                // 开服是今天(角色的开服天数为1)
                DateTime start = DateTime.Now.Date;
                conn.SendFields(1803, 1, start.ToString("yyyy-MM-dd HH&mm&ss"), start.AddDays(7).ToString("yyyy-MM-dd HH&mm&ss"));
            }
        }
        private void NotifyConfig(ClientConnection conn, Request req)
        {
            if (null == Self(conn, req))
            {
                return;
            }
            NotifyConfigInfo info = new NotifyConfigInfo();
            info.ConfigType = req.Int(1);
            if (info.ConfigType == 1)
            {
                Dictionary<int, ColorfulGiftTable> gifts = new Dictionary<int, ColorfulGiftTable>();
                for (int occupation = 0; occupation < 4; occupation++)
                {
                    ColorfulGiftTable gift = new ColorfulGiftTable();
                    gift.LimitValue = BinFenLimit;
                    gift.AwardGoods = new List<GoodsData>() { new GoodsData() { GoodsID = BinFenAward.Goods[0][0], GCount = BinFenAward.Goods[0][1] } };
                    gifts[occupation] = gift;
                }
                info.Data = DataHelperEx.ObjectToBytes(gifts);
            }
            else if (info.ConfigType == 4)
            {
                ColorfulActivityTable activity = new ColorfulActivityTable();
                activity.ButtonType = 1;
                activity.LimitType = 1;
                activity.StartTime = DateTime.Now.Date.AddDays(-1);
                activity.EndTime = DateTime.Now.Date.AddDays(6);
                activity.JiHuoIDs = new Dictionary<int, int>() { { 1, 100 }, { 2, 200 }, { 3, 400 }, { 4, 800 } };
                activity.HuoDongTuBiaos = new List<string>() { "BinFen_1", "BinFen_1", "BinFen_1", "BinFen_1" };
                activity.HuoDongTips = new List<string>() { "特权", "领取奖励", "激活兑换", "激活商城" };
                info.Data = DataHelperEx.ObjectToBytes(activity);
            }
            else
            {
                return;
            }
            conn.SendProto(3305, info);
        }

        private BinFenHuiKuiData BinFenData(RoleState role)
        {
            BinFenHuiKuiData data = new BinFenHuiKuiData();
            data.RolePoint = role.BinFenPoint;
            data.Point = role.BinFenPoint;
            data.AwardTaked = role.BinFenAwardTaken ? 1 : 0;
            return data;
        }

        private void BinFenInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto(3068, BinFenData(role));
            }
        }

        private void TakeBinFenAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int result = 0;
            if (role.BinFenAwardTaken)
            {
                result = -17;
            }
            else if (role.BinFenPoint < BinFenLimit)
            {
                result = -14;
            }
            else if (!CanAddAward(role, BinFenAward))
            {
                result = -16;
            }
            else
            {
                role.BinFenAwardTaken = true;
                GiveAward(role, BinFenAward);
            }
            conn.SendFields(3069, result);
        }
    }
}
