// 游戏服务器的替身(stand-in for the game's servers): 合服活动. 合服的时间是设置 MergeTime (没有合服时为 DateTime.MinValue,
// 控制台命令 "merge" 设为今天), 活动从合服起开 MergeDays 天.
// 活动信息(3297 ReqNYActivityData{活动类型}) -> ResHFActivityData{回复的类型, objArray}: 登录礼包(Login) 回 EHFHD_LoginGift 和
// ResMergeServerLoginData{结果, 已领的天(第n天为第n-1位), 合服后登录的天数}; 罗兰争霸(LuoLanZhenBa) 回 EHFHD_LuoLanZhengBa
// 和 ResNYActivityLuoLanData{结果, 身份(1 罗兰城主, 2 城主战盟的成员, 0 没有; 城主是设置 LuoLanChengZhu), 领奖(0 不能, 1 可领, 2 已领)}.
// 领奖(3298 ReqHFActivityAwardData{类型, 值}) -> ResHFActivityAwardData{回复的类型, 值, 结果}: 登录礼包的值是第几天,
// 罗兰争霸给身份那一档(Config/MergeRoland.xml)的物品. 结果1成功; -5 不在活动时间, -4 已领过, -7 条件未达.
// 开放时间(3299 "[RoleID:]活动类型") -> "活动类型:合服的日子:结束的日子"(yyyy-MM-dd).
// 累计登录/充值/消费(TotalLogin/TotalCharge/TotalCost, 表 Config/MergeAccumulatedLogin.xml, MergeAccumulatedCharge.xml,
// MergeAccumulatedExpenditure.xml): 信息回 EHFHD_TotalLogin/Recharge/Cost 和 ResNYActivityTotalConsumData{合服后登录的天数,
// 充的钻石(支付替身总是未支付, 总是0)或合服后花掉的钻石(ConsumedZuanShi 减去合服时的); 各档 0未达到 1可领 2已领}, 没合服时为0; 领奖的值是档ID,
// 结果1成功, -5 不在活动时间, -4 已领过, -6 未达到, -14 背包满.
// 合服商店(表 Config/HeFuHuoDongStore.xml): 已买的次数(3301 "RoleID") -> ColorfulGiftShopLimitRes; 买(3300 "RoleID:ID") ->
// ColorfulGiftBGRes(0成功, -5 不在活动时间, -11 没有这件, -12 次数用完, -15 钱不够, -14 背包满), 扣钱给物品.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        public int HeFuLoginTaken = 0;
        public bool HeFuLuoLanTaken = false;
        /// <summary>
        /// 领过的累计档(活动类型 * 1000 + 档ID), 合服商店各物品买过的次数
        /// </summary>
        public HashSet<int> HeFuRecordTaken = new HashSet<int>();
        public Dictionary<int, int> HeFuStoreBought = new Dictionary<int, int>();
        /// <summary>
        /// 合服时已花掉的钻石(合服后的消费从它算起)
        /// </summary>
        public int HeFuConsumedBefore = 0;
    }

    public class HeFuStoreRow
    {
        public int[] Goods;
        public int Limit;
        public int MoneyType;
        public int Price;
    }

    public partial class Tables
    {
        /// <summary>
        /// 合服罗兰争霸的奖励: 身份 -> {物品ID, 数量}
        /// </summary>
        public Dictionary<int, int[]> MergeRolands = new Dictionary<int, int[]>();

        /// <summary>
        /// 合服累计登录/充值/消费的各档: 活动类型 -> 档ID -> 要的天数或钻石(Level), 物品
        /// </summary>
        public Dictionary<HeFuHuoDongType, Dictionary<int, WelfareAward>> MergeRecords = new Dictionary<HeFuHuoDongType, Dictionary<int, WelfareAward>>();
        public Dictionary<int, HeFuStoreRow> HeFuStore = new Dictionary<int, HeFuStoreRow>();

        private void LoadMergeRecord(HeFuHuoDongType type, string table, string need)
        {
            Dictionary<int, WelfareAward> rows = new Dictionary<int, WelfareAward>();
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", table)))
            {
                WelfareAward a = new WelfareAward();
                a.ID = Int(x, "ID");
                a.Level = Int(x, need);
                a.Goods = GoodsOf(Str(x, "Goods"));
                rows[a.ID] = a;
            }
            MergeRecords[type] = rows;
        }

        public void LoadMergeRoland()
        {
            LoadMergeRecord(HeFuHuoDongType.TotalLogin, "MergeAccumulatedLogin.xml", "LoginDays");
            LoadMergeRecord(HeFuHuoDongType.TotalCharge, "MergeAccumulatedCharge.xml", "MinZuanShi");
            LoadMergeRecord(HeFuHuoDongType.TotalCost, "MergeAccumulatedExpenditure.xml", "MinZuanShi");
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "HeFuHuoDongStore.xml")))
            {
                HeFuStoreRow r = new HeFuStoreRow();
                r.Goods = GoodsOf(Str(x, "jiangli"))[0];
                r.Limit = Int(x, "goumaicishu");
                r.MoneyType = Int(x, "useMoneyType");
                r.Price = Int(x, "useMoneyNum");
                HeFuStore[Int(x, "ID")] = r;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "MergeRoland.xml")))
            {
                string[] goods = Str(x, "AwardGoods").Split(',');
                MergeRolands[Int(x, "Identity")] = new int[] { int.Parse(goods[0]), int.Parse(goods[1]) };
            }
        }
    }

    public partial class World
    {
        public const int MergeDays = 7;
        public DateTime MergeTime = DateTime.MinValue;
        /// <summary>
        /// 合服后的罗兰城主(角色ID, 没有时为0)
        /// </summary>
        public int LuoLanChengZhu = 0;

        /// <summary>
        /// 本服今天合服: 合服后的消费从各角色现在花掉的钻石算起
        /// </summary>
        private void Merge()
        {
            MergeTime = DateTime.Now.Date;
            foreach (RoleState role in _Roles.Values)
            {
                role.HeFuConsumedBefore = role.ConsumedZuanShi;
            }
        }

        private void RegisterHeFu()
        {
            Tables.LoadMergeRoland();
            On(TCPGameServerCmds.CMD_SPR_MERGESERVER_INFOS, HeFuInfo);
            On(TCPGameServerCmds.CMD_SPR_MERGESERVER_AWARD, HeFuAward);
            On(TCPGameServerCmds.CMD_SPR_MERGESERVER_OPENTIME, HeFuOpenTime);
            On(3300, HeFuStoreBuy);
            On(3301, HeFuStoreInfo);
        }

        /// <summary>
        /// 累计活动的回复类型
        /// </summary>
        private static readonly Dictionary<HeFuHuoDongType, HeFuHuoDongType> HeFuRecordReplies = new Dictionary<HeFuHuoDongType, HeFuHuoDongType>()
        {
            { HeFuHuoDongType.TotalLogin, HeFuHuoDongType.EHFHD_TotalLogin },
            { HeFuHuoDongType.TotalCharge, HeFuHuoDongType.EHFHD_TotalRecharge },
            { HeFuHuoDongType.TotalCost, HeFuHuoDongType.EHFHD_TotalCost },
        };

        /// <summary>
        /// 合服后累计的值: 登录的天数, 充的钻石(总是0), 合服后花掉的钻石; 没合服时为0
        /// </summary>
        private int HeFuRecordValue(RoleState role, HeFuHuoDongType type)
        {
            if (!HeFuOpen() || type == HeFuHuoDongType.TotalCharge)
            {
                return 0;
            }
            return type == HeFuHuoDongType.TotalLogin ? HeFuLoginDays() : role.ConsumedZuanShi - role.HeFuConsumedBefore;
        }

        private ResNYActivityTotalConsumData HeFuRecordInfo(RoleState role, HeFuHuoDongType type)
        {
            ResNYActivityTotalConsumData data = new ResNYActivityTotalConsumData();
            data.nTotalConsum = HeFuRecordValue(role, type);
            data.consumList = new List<ResNYActivityTotalConsumInfo>();
            foreach (WelfareAward a in Tables.MergeRecords[type].Values)
            {
                ResNYActivityTotalConsumInfo info = new ResNYActivityTotalConsumInfo();
                info.id = a.ID;
                info.state = role.HeFuRecordTaken.Contains((int)type * 1000 + a.ID) ? 2 : (data.nTotalConsum >= a.Level ? 1 : 0);
                data.consumList.Add(info);
            }
            return data;
        }

        private int TakeHeFuRecord(RoleState role, HeFuHuoDongType type, int id)
        {
            WelfareAward a;
            if (!HeFuOpen())
            {
                return -5;
            }
            if (!Tables.MergeRecords[type].TryGetValue(id, out a) || HeFuRecordValue(role, type) < a.Level)
            {
                return -6;
            }
            if (role.HeFuRecordTaken.Contains((int)type * 1000 + id))
            {
                return -4;
            }
            if (!CanAddAward(role, a))
            {
                return -14;
            }
            role.HeFuRecordTaken.Add((int)type * 1000 + id);
            GiveAward(role, a);
            return 1;
        }

        private void HeFuStoreInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            ColorfulGiftShopLimitRes res = new ColorfulGiftShopLimitRes();
            res.Limits = new List<ColorfulGiftShopLimitResData>();
            foreach (KeyValuePair<int, int> kv in role.HeFuStoreBought)
            {
                res.Limits.Add(new ColorfulGiftShopLimitResData() { ID = kv.Key, Num = kv.Value });
            }
            conn.SendProto(3301, res);
        }

        private void HeFuStoreBuy(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int id = req.Int(1);
            HeFuStoreRow row;
            int bought;
            role.HeFuStoreBought.TryGetValue(id, out bought);
            ColorfulGiftBGRes res = new ColorfulGiftBGRes();
            if (!HeFuOpen())
            {
                res.Res = -5;
            }
            else if (!Tables.HeFuStore.TryGetValue(id, out row))
            {
                res.Res = -11;
            }
            else if (bought >= row.Limit)
            {
                res.Res = -12;
            }
            else if (MoneyOf(role, row.MoneyType) < row.Price)
            {
                res.Res = -15;
            }
            else if (!CanAddGoods(role, row.Goods[0], row.Goods[1]))
            {
                res.Res = -14;
            }
            else
            {
                TakeMoney(role, row.MoneyType, row.Price);
                AddGoods(role, row.Goods[0], row.Goods[1], true);
                role.HeFuStoreBought[id] = bought + 1;
            }
            conn.SendProto(3300, res);
        }

        private bool HeFuOpen()
        {
            return DateTime.Now >= MergeTime && DateTime.Now < MergeTime.AddDays(MergeDays) && MergeTime != DateTime.MinValue;
        }

        /// <summary>
        /// 罗兰争霸的身份: 1 城主, 2 城主战盟的成员, 0 没有
        /// </summary>
        private int LuoLanIdentity(RoleState role)
        {
            RoleState owner = GetRole(LuoLanChengZhu);
            if (null == owner)
            {
                return 0;
            }
            if (owner == role)
            {
                return 1;
            }
            return (role.Data.Faction > 0 && role.Data.Faction == owner.Data.Faction) ? 2 : 0;
        }

        private void HeFuInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            HeFuHuoDongType type = (HeFuHuoDongType)req.Proto<ReqNYActivityData>().type;
            int result = HeFuOpen() ? 1 : -5;
            ResHFActivityData data = new ResHFActivityData();
            if (type == HeFuHuoDongType.Login)
            {
                data.type = (int)HeFuHuoDongType.EHFHD_LoginGift;
                ResMergeServerLoginData login = new ResMergeServerLoginData();
                login.resCode = result;
                login.nAwardTakeFlags = role.HeFuLoginTaken;
                login.nLoginDays = HeFuLoginDays();
                data.objArray = DataHelperEx.ObjectToBytes(login);
            }
            else if (type == HeFuHuoDongType.LuoLanZhenBa)
            {
                data.type = (int)HeFuHuoDongType.EHFHD_LuoLanZhengBa;
                ResNYActivityLuoLanData luoLan = new ResNYActivityLuoLanData();
                luoLan.resCode = result;
                luoLan.nIdentityFlags = LuoLanIdentity(role);
                luoLan.nAwardTakeFlags = role.HeFuLuoLanTaken ? 2 : (luoLan.nIdentityFlags > 0 ? 1 : 0);
                data.objArray = DataHelperEx.ObjectToBytes(luoLan);
            }
            else if (HeFuRecordReplies.ContainsKey(type))
            {
                data.type = (int)HeFuRecordReplies[type];
                data.objArray = DataHelperEx.ObjectToBytes(HeFuRecordInfo(role, type));
            }
            else
            {
                return;
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MERGESERVER_INFOS, data);
        }

        /// <summary>
        /// 合服后登录的天数(合服那天为第1天)
        /// </summary>
        private int HeFuLoginDays()
        {
            return Math.Min(MergeDays, (int)(DateTime.Now.Date - MergeTime.Date).TotalDays + 1);
        }

        private void HeFuAward(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            ReqHFActivityAwardData ask = req.Proto<ReqHFActivityAwardData>();
            HeFuHuoDongType type = (HeFuHuoDongType)ask.type;
            ResHFActivityAwardData data = new ResHFActivityAwardData();
            data.value = ask.value;
            if (type == HeFuHuoDongType.Login)
            {
                data.type = (int)HeFuHuoDongType.EHFHD_LoginGift;
                int bit = 1 << (ask.value - 1);
                if (!HeFuOpen())
                {
                    data.resCode = -5;
                }
                else if ((role.HeFuLoginTaken & bit) != 0)
                {
                    data.resCode = -4;
                }
                else if (ask.value < 1 || ask.value > HeFuLoginDays())
                {
                    data.resCode = -7;
                }
                else
                {
                    role.HeFuLoginTaken |= bit;
                    AddGoods(role, 1001, 1, true);
                    data.resCode = 1;
                }
            }
            else if (type == HeFuHuoDongType.LuoLanZhenBa)
            {
                data.type = (int)HeFuHuoDongType.EHFHD_LuoLanZhengBa;
                int identity = LuoLanIdentity(role);
                data.value = identity;
                int[] award;
                if (!HeFuOpen())
                {
                    data.resCode = -5;
                }
                else if (role.HeFuLuoLanTaken)
                {
                    data.resCode = -4;
                }
                else if (!Tables.MergeRolands.TryGetValue(identity, out award))
                {
                    data.resCode = -7;
                }
                else
                {
                    role.HeFuLuoLanTaken = true;
                    AddGoods(role, award[0], award[1], true);
                    data.resCode = 1;
                }
            }
            else if (HeFuRecordReplies.ContainsKey(type))
            {
                data.type = (int)HeFuRecordReplies[type];
                data.resCode = TakeHeFuRecord(role, type, ask.value);
            }
            else
            {
                return;
            }
            if (1 == data.resCode)
            {
                AddZhiXianValue(role, ZhiXianHeFu);
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MERGESERVER_AWARD, data);
        }

        private void HeFuOpenTime(ClientConnection conn, Request req)
        {
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MERGESERVER_OPENTIME, req.Int(req.Count - 1), MergeTime.ToString("yyyy-MM-dd"), MergeTime.AddDays(MergeDays).ToString("yyyy-MM-dd"));
        }
    }
}
