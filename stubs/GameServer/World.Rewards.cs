// 游戏服务器的替身(stand-in for the game's servers): 福利以外的奖励界面.
// 离线收益(表 Config/MeditateData.xml: MinLevel, MaxLevel, 每分钟的 Experience 和 BindJinBi 金币): 下线的时间(最多72小时)
// 记为离线收益的秒数, 上线时有整分钟的收益就发1303 "RoleID:1"(主界面的冥想奖励提示); 551 "RoleID" -> "秒数:0";
// 1687 "RoleID" -> List<GoodsData>(没有物品); 550 领取 "RoleID:倍数(0一倍, 1两倍)" -> "1:经验"(两倍要VIP5, 否则-10;
// 每分钟要 MingXiangLingQu 第一项的钻石, 不够-2), 经验和金币给角色, 秒数清零.
// 新春累计消费(活动73, 表 Config/NewYearTotalConsume.xml: ID, ActivityID, MinZuanShi, Goods "物品,数量,...|..."):
// 花掉的钻石记在ConsumedZuanShi; 3220 "RoleID:73" -> ResNYActivityTotalConsumData(各档 0未达到, 1可领, 2已领);
// 3221 "RoleID:73:档" -> ResNYActivityAwardData(1成功, -3背包满, -5领过了, -9消费不够, -10没有这一档), 物品放入背包.
// 首充等充值活动的状态(636/637)见 World.FuLiC.cs.
// 每日充值(活动类型5): 17225 "RoleID:类型" -> MsgMActivityRsp(今天充的钻石/60, 奖励5个小瓶红药水, 状态); 17226 领取
// "RoleID:类型" -> 17226 MsgMActivityRsp(m_ret 2: 没充够; 支付替身总是未支付, 今天充的总是0); 别的类型见 World.FuLiC.cs.
// 活动表: 上线时发17227 MsgMActivityListRsp, 新春的一组(Group 2)有新春消费返利(ActID 即它的窗口类型, 不限日期);
// 怪物攻城(ActID 即它的窗口类型, 不在哪一组, 没有红点, 今天起7天, 规则说明 StringParam 是明文, 没有图和模型).
// 新服狂欢(七日活动): 1803 "RoleID" -> "1:开始:结束"(开着, 开服起7天, 时间里的':'写作'&').
// 它的目标(表 Config/XinFuKuangHuanGoal.xml: ID, Type 1累计登录天数 2等级, NeedNum, Goods "物品,数量|..."):
// 1680 "RoleID" -> Dictionary<类型, List<SevenDaysActivityData2Client>>(进度, 0未达到 1可领 2已领);
// 1681 领取 "RoleID:ID" -> "结果:ID:ID:0:NeedNum:类型:0"(0成功, -1没有这个目标, -2没达到, -3领过了, -4背包满), 物品放入背包.
// 缤纷回馈(积分来自充值, 记在BinFenPoint): 3305 "RoleID:1" -> NotifyConfigInfo(各职业的领奖: 积分100给5个小瓶红药水),
// 3305 "RoleID:4" -> NotifyConfigInfo(活动: 昨天到6天后, 四档积分100/200/400/800); 3068 "RoleID" -> BinFenHuiKuiData;
// 3305 "RoleID:5" -> NotifyConfigInfo(欢乐日 ClientConfigExchange: 昨天到6天后, 兑换表 HappyDayExchanges);
// 3069 领奖 "RoleID" -> "结果"(0成功, -14积分不够, -16背包满, -17领过了).
// 3305 的类型2(商城)、0(兑换)、3(特权首领) 见 World.BinFen.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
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

    public class SevenDayGoal
    {
        public int Type;
        public int NeedNum;
        public WelfareAward Award = new WelfareAward();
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
        /// <summary>
        /// 新服狂欢的目标
        /// </summary>
        public Dictionary<int, SevenDayGoal> SevenDayGoals = new Dictionary<int, SevenDayGoal>();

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
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "XinFuKuangHuanGoal.xml")))
            {
                SevenDayGoal goal = new SevenDayGoal();
                goal.Type = Int(x, "Type");
                goal.NeedNum = Int(x, "NeedNum");
                goal.Award.ID = Int(x, "ID");
                goal.Award.Goods = GoodsOf(Str(x, "Goods"));
                SevenDayGoals[goal.Award.ID] = goal;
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
            On(17225, (conn, req) => DailyCharge(conn, req, 17225));
            On(17226, (conn, req) => DailyCharge(conn, req, 17226));
            On(1803, SevenDaysOpen);
            On(1680, SevenDaysInfo);
            On(1681, TakeSevenDaysAward);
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
        /// <summary>
        /// 每日充值: 活动类型, 要充的钻石, 奖励
        /// </summary>
        private const int DailyChargeType = 5;
        private const int DailyChargeTarget = 60;
        private static readonly WelfareAward DailyChargeAward = new WelfareAward() { Goods = new List<int[]>() { new int[] { 1001, 5 } } };

        /// <summary>
        /// 每日充值的数据(17225), 领取(17226): 今天没有充值, 领取时未完成
        /// </summary>
        private void DailyCharge(ClientConnection conn, Request req, int cmdID)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            MsgMActivityRsp rsp = new MsgMActivityRsp();
            rsp.m_activity = new MsgMActivity();
            rsp.m_activity.m_type = req.Int(1);
            if (rsp.m_activity.m_type != DailyChargeType)
            {
                FuLiActivity(conn, role, rsp, cmdID);
                return;
            }
            rsp.m_activity.m_value = 0;
            rsp.m_activity.m_target = DailyChargeTarget;
            rsp.m_activity.m_state = 0;
            rsp.m_activity.m_goods = new List<GoodsData>();
            foreach (int[] g in DailyChargeAward.Goods)
            {
                rsp.m_activity.m_goods.Add(new GoodsData() { GoodsID = g[0], GCount = g[1] });
            }
            rsp.m_ret = cmdID == 17226 ? 2 : 0;
            conn.SendProto(cmdID, rsp);
        }

        /// <summary>
        /// 上线: 本服的活动表; 在线奖励的在线时间从现在记起
        /// </summary>
        private void SendRewardsOnline(RoleState role)
        {
            StartCountOnline(role);
            MActivityTabItem item = new MActivityTabItem();
            item.Name = "新春消费返利";
            item.Background = string.Empty;
            item.Image = string.Empty;
            item.Param = string.Empty;
            item.StringParam = string.Empty;
            item.Group = 2;
            item.ActID = (int)E_UIWindows_Type.E_UIWindow_XinChunXiaoFei;
            item.RedPoint = -1;
            item.UIID = item.ActID;
            item.Switch = true;
            MActivityTabItem gongCheng = new MActivityTabItem();
            gongCheng.Name = "怪物攻城";
            gongCheng.Background = string.Empty;
            gongCheng.Image = string.Empty;
            gongCheng.Param = string.Empty;
            gongCheng.FromDate = DateTime.Now.Date;
            gongCheng.ToDate = gongCheng.FromDate.AddDays(7).AddSeconds(-1);
            gongCheng.StringParam = "活动期间怪物定时攻城, 击退它们守住城池";
            gongCheng.Group = 0;
            gongCheng.ActID = (int)E_UIWindows_Type.E_UIWindows_GuaiWuGongChengActivityUI;
            gongCheng.RedPoint = -1;
            gongCheng.UIID = gongCheng.ActID;
            gongCheng.Switch = true;
            MsgMActivityListRsp list = new MsgMActivityListRsp();
            list.m_list = new List<MActivityTabItem>() { item, gongCheng };
            role.Conn.SendProto(17227, list);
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
        /// <summary>
        /// 新服狂欢已领的目标在FetchedAwards里的键: 330000 + ID
        /// </summary>
        private const int SevenDayKey = 330000;

        private static int SevenDayProgress(RoleState role, SevenDayGoal goal)
        {
            return goal.Type == 1 ? role.LoginDays : role.Data.Level;
        }

        private static int SevenDayState(RoleState role, SevenDayGoal goal)
        {
            if (role.FetchedAwards.Contains(SevenDayKey + goal.Award.ID))
            {
                return 2;
            }
            return SevenDayProgress(role, goal) >= goal.NeedNum ? 1 : 0;
        }

        private void SevenDaysInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            Dictionary<int, List<SevenDaysActivityData2Client>> data = new Dictionary<int, List<SevenDaysActivityData2Client>>();
            foreach (SevenDayGoal goal in Tables.SevenDayGoals.Values)
            {
                if (!data.ContainsKey(goal.Type))
                {
                    data[goal.Type] = new List<SevenDaysActivityData2Client>();
                }
                SevenDaysActivityData2Client item = new SevenDaysActivityData2Client();
                item.ID = goal.Award.ID;
                item.Param = SevenDayProgress(role, goal);
                item.State = SevenDayState(role, goal);
                data[goal.Type].Add(item);
            }
            conn.SendProto(1680, data);
        }

        private void TakeSevenDaysAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int id = req.Int(1);
            SevenDayGoal goal;
            int result = 0;
            if (!Tables.SevenDayGoals.TryGetValue(id, out goal))
            {
                conn.SendFields(1681, -1, id, id, 0, 0, 0, 0);
                return;
            }
            int state = SevenDayState(role, goal);
            if (state == 0)
            {
                result = -2;
            }
            else if (state == 2)
            {
                result = -3;
            }
            else if (!CanAddAward(role, goal.Award))
            {
                result = -4;
            }
            else
            {
                role.FetchedAwards.Add(SevenDayKey + id);
                GiveAward(role, goal.Award);
            }
            conn.SendFields(1681, result, id, id, 0, goal.NeedNum, goal.Type, 0);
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
            else if (info.ConfigType == 5)
            {
                ClientConfigExchange exchange = new ClientConfigExchange();
                exchange.Time = string.Format("2,{0:yyyy-MM-dd HH:mm:ss},{1:yyyy-MM-dd HH:mm:ss}", DateTime.Now.Date.AddDays(-1), DateTime.Now.Date.AddDays(6));
                exchange.config = HappyDayExchanges;
                info.Data = DataHelperEx.ObjectToBytes(exchange);
            }
            else if (!BinFenConfig(info))
            {
                return;
            }
            conn.SendProto(3305, info);
        }

        /// <summary>
        /// 欢乐日的兑换表: 5个小瓶红药水换一个回城卷轴
        /// </summary>
        private const string HappyDayExchanges = "<DuiHuan><Item ID=\"1\" NeedGoods=\"1001,5,1,0,0,0,0\" NewGoods=\"1003,1,1,0,0,0,0\" /></DuiHuan>";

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
