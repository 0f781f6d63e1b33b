// 游戏服务器的替身(stand-in for the game's servers): 福利和充值的活动.
// 充值回馈(表 Config/ChongZhiHuiKui.xml: ID, Activity 充值活动, ZuanShi 要充的钻石, AwardGoods; 一个活动的各档按表里的顺序):
// 充值的钻石记在ChargedZuanShi(支付替身总是未支付, 只有测试自己加). 636 "RoleID:活动" -> "各档状态:0:窗口"(状态 0未达到,
// 1可领, 2已领, 逗号分隔; 窗口 FuLiWindowID: 活动1 ChongZhi(首充), 38 ShouChong2(累计充值), 39 TeHui(充值返利), 40 Chong(充值有礼));
// 637 领取 "RoleID:活动:档" -> "结果:窗口:各档状态"(0成功, -1没有这一档, -10领过了, -30没充够, -20背包满), 物品放入背包.
// 消费返利: 花掉的钻石(ConsumedZuanShi)每10个返1个绑钻; 1670 "RoleID" -> "花掉的钻石,可领的绑钻"; 1671 领取 "RoleID" -> "结果"
// (0成功, -1002没有可领的), 绑钻给角色.
// 活动(17225 "RoleID:类型" -> MsgMActivityRsp, 17226 领取 "RoleID:类型" -> 17226 MsgMActivityRsp): 类型0 魅力(MeiLi),
// 1 送出的花, 2 充值的钻石, 4 进阶礼包(等级, 每天领一次)到了目标可领一次奖励; m_ret 2没达到, 3领过了, 10背包满,
// 4没有这个活动(类型5每日充值见 World.Rewards.cs).
// 累计登录(表 Config/FuLiTotalLogin.xml: ID 登录的天数, AwardGoods; 第i档为位 1<<i): HuodongData.LoginGiftState 为领过的位;
// 553 领取 "RoleID:天数" -> "结果:天数"(0成功, -1没有这一档, -2领过了, -3天数不够, -4背包满), 物品放入背包.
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
        /// 充值的钻石(支付替身不加), 已经返过利的花掉的钻石, 领进阶礼包的日子
        /// </summary>
        public int ChargedZuanShi = 0;
        public int ConsumeFanLiTaken = 0;
        public DateTime AdvancedGiftDay = DateTime.MinValue;
    }

    public partial class Tables
    {
        /// <summary>
        /// 充值回馈: 活动 -> 各档(Level 为要充的钻石)
        /// </summary>
        public Dictionary<int, List<WelfareAward>> PayTiers = new Dictionary<int, List<WelfareAward>>();
        /// <summary>
        /// 累计登录各档(ID 为登录的天数)
        /// </summary>
        public List<WelfareAward> TotalLoginAwards = new List<WelfareAward>();

        public void LoadFuLiC()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ChongZhiHuiKui.xml")))
            {
                WelfareAward a = WelfareAwardOf(x);
                a.Level = Int(x, "ZuanShi");
                int activity = Int(x, "Activity");
                if (!PayTiers.ContainsKey(activity))
                {
                    PayTiers[activity] = new List<WelfareAward>();
                }
                PayTiers[activity].Add(a);
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "FuLiTotalLogin.xml")))
            {
                TotalLoginAwards.Add(WelfareAwardOf(x));
            }
        }
    }

    public partial class World
    {
        /// <summary>
        /// 领过的充值回馈在FetchedAwards里的键: 340000 + 活动*100 + 档; 领过的活动奖励: 350000 + 类型;
        /// 领过的累计登录: 100000 + 天数
        /// </summary>
        private const int PayTierKey = 340000;
        private const int MActivityKey = 350000;
        private const int TotalLoginKey = 100000;

        /// <summary>
        /// 活动(17225)的目标和奖励, 按类型
        /// </summary>
        private static readonly Dictionary<int, WelfareAward> MActivityAwards = new Dictionary<int, WelfareAward>()
        {
            { 0, new WelfareAward() { Level = 100, Goods = new List<int[]>() { new int[] { 1001, 5 } } } },
            { 1, new WelfareAward() { Level = 9, Goods = new List<int[]>() { new int[] { 1002, 5 } } } },
            { 2, new WelfareAward() { Level = 1000, Goods = new List<int[]>() { new int[] { 1003, 5 } } } },
            { 4, new WelfareAward() { Level = 10, Goods = new List<int[]>() { new int[] { 1001, 2 } } } },
        };

        private void RegisterFuLiC()
        {
            Tables.LoadFuLiC();
            On(636, PayActiveInfo);
            On(637, TakePayActiveAward);
            On(1670, ConsumeFanLiInfo);
            On(1671, TakeConsumeFanLi);
            On(TCPGameServerCmds.CMD_SPR_GETTOTALLOGINAWARD, TakeTotalLoginAward);
        }

        private static FuLiWindowID PayActiveWindow(int activity)
        {
            switch (activity)
            {
                case 38:
                    return FuLiWindowID.ShouChong2;
                case 39:
                    return FuLiWindowID.TeHui;
                case 40:
                    return FuLiWindowID.Chong;
            }
            return FuLiWindowID.ChongZhi;
        }

        private List<WelfareAward> PayTiersOf(int activity)
        {
            List<WelfareAward> tiers;
            return Tables.PayTiers.TryGetValue(activity, out tiers) ? tiers : new List<WelfareAward>();
        }

        private static int PayTierState(RoleState role, int activity, int index, WelfareAward tier)
        {
            if (role.FetchedAwards.Contains(PayTierKey + activity * 100 + index))
            {
                return 2;
            }
            return role.ChargedZuanShi >= tier.Level ? 1 : 0;
        }

        private string PayTierStates(RoleState role, int activity)
        {
            List<WelfareAward> tiers = PayTiersOf(activity);
            List<string> states = new List<string>();
            for (int i = 0; i < tiers.Count; i++)
            {
                states.Add(PayTierState(role, activity, i, tiers[i]).ToString());
            }
            return string.Join(",", states);
        }

        private void PayActiveInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                int activity = req.Int(1);
                conn.SendFields(636, PayTierStates(role, activity), 0, (int)PayActiveWindow(activity));
            }
        }

        private void TakePayActiveAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int activity = req.Int(1);
            int index = req.Int(2);
            List<WelfareAward> tiers = PayTiersOf(activity);
            int result = 0;
            if (index < 0 || index >= tiers.Count)
            {
                result = -1;
            }
            else
            {
                int state = PayTierState(role, activity, index, tiers[index]);
                if (state == 2)
                {
                    result = -10;
                }
                else if (state == 0)
                {
                    result = -30;
                }
                else if (!CanAddAward(role, tiers[index]))
                {
                    result = -20;
                }
                else
                {
                    role.FetchedAwards.Add(PayTierKey + activity * 100 + index);
                    GiveAward(role, tiers[index]);
                }
            }
            conn.SendFields(637, result, (int)PayActiveWindow(activity), PayTierStates(role, activity));
        }

        /// <summary>
        /// 消费返利: 还没返过的花掉的钻石每10个1个绑钻
        /// </summary>
        private static int ConsumeFanLi(RoleState role)
        {
            return (role.ConsumedZuanShi - role.ConsumeFanLiTaken) / 10;
        }

        private void ConsumeFanLiInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendFields(1670, role.ConsumedZuanShi + "," + ConsumeFanLi(role));
            }
        }

        private void TakeConsumeFanLi(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int fanLi = ConsumeFanLi(role);
            if (fanLi <= 0)
            {
                conn.SendFields(1671, -1002);
                return;
            }
            role.ConsumeFanLiTaken += fanLi * 10;
            role.Data.Gold += fanLi;
            SendGold(role);
            conn.SendFields(1671, 0);
        }

        /// <summary>
        /// 活动(17225/17226)的进度: 魅力, 送出的花, 充值的钻石, 等级
        /// </summary>
        private static int MActivityValue(RoleState role, int type)
        {
            switch (type)
            {
                case 0:
                    return role.MeiLi;
                case 1:
                    int flowers = 0;
                    foreach (FlowerLogInfo log in role.FlowersSent)
                    {
                        flowers += log.flowerNum;
                    }
                    return flowers;
                case 2:
                    return role.ChargedZuanShi;
            }
            return role.Data.Level;
        }

        private static bool MActivityTaken(RoleState role, int type)
        {
            if (type == (int)Activity_Type.Type_AdvancedGift)
            {
                return role.AdvancedGiftDay.Date == DateTime.Now.Date;
            }
            return role.FetchedAwards.Contains(MActivityKey + type);
        }

        /// <summary>
        /// 活动的数据(17225)和领取(17226), 每日充值以外的类型
        /// </summary>
        private void FuLiActivity(ClientConnection conn, RoleState role, MsgMActivityRsp rsp, int cmdID)
        {
            int type = rsp.m_activity.m_type;
            WelfareAward award;
            if (!MActivityAwards.TryGetValue(type, out award))
            {
                rsp.m_ret = 4;
                conn.SendProto(cmdID, rsp);
                return;
            }
            rsp.m_activity.m_value = MActivityValue(role, type);
            rsp.m_activity.m_target = award.Level;
            rsp.m_activity.m_state = MActivityTaken(role, type) ? 2 : (rsp.m_activity.m_value >= award.Level ? 1 : 0);
            rsp.m_activity.m_goods = new List<GoodsData>();
            foreach (int[] g in award.Goods)
            {
                rsp.m_activity.m_goods.Add(new GoodsData() { GoodsID = g[0], GCount = g[1] });
            }
            if (cmdID == 17226)
            {
                if (rsp.m_activity.m_state == 2)
                {
                    rsp.m_ret = 3;
                }
                else if (rsp.m_activity.m_state == 0)
                {
                    rsp.m_ret = 2;
                }
                else if (!CanAddAward(role, award))
                {
                    rsp.m_ret = 10;
                }
                else
                {
                    if (type == (int)Activity_Type.Type_AdvancedGift)
                    {
                        role.AdvancedGiftDay = DateTime.Now;
                    }
                    else
                    {
                        role.FetchedAwards.Add(MActivityKey + type);
                    }
                    GiveAward(role, award);
                    rsp.m_activity.m_state = 2;
                }
            }
            conn.SendProto(cmdID, rsp);
        }

        /// <summary>
        /// 领过的累计登录档的位
        /// </summary>
        private int TotalLoginMask(RoleState role)
        {
            int mask = 0;
            for (int i = 0; i < Tables.TotalLoginAwards.Count; i++)
            {
                if (role.FetchedAwards.Contains(TotalLoginKey + Tables.TotalLoginAwards[i].ID))
                {
                    mask |= 1 << i;
                }
            }
            return mask;
        }

        private void TakeTotalLoginAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int day = req.Int(1);
            WelfareAward award = Tables.TotalLoginAwards.Find(a => a.ID == day);
            int result = 0;
            if (null == award)
            {
                result = -1;
            }
            else if (role.FetchedAwards.Contains(TotalLoginKey + day))
            {
                result = -2;
            }
            else if (role.LoginDays < day)
            {
                result = -3;
            }
            else if (!CanAddAward(role, award))
            {
                result = -4;
            }
            else
            {
                role.FetchedAwards.Add(TotalLoginKey + day);
                GiveAward(role, award);
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_GETTOTALLOGINAWARD, result, day);
        }
    }
}
