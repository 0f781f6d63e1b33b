// 游戏服务器的替身(stand-in for the game's servers): 合服活动. 合服的时间是设置 MergeTime (没有合服时为 DateTime.MinValue,
// 控制台命令 "merge" 设为今天), 活动从合服起开 MergeDays 天.
// 活动信息(3297 ReqNYActivityData{活动类型}) -> ResHFActivityData{回复的类型, objArray}: 登录礼包(Login) 回 EHFHD_LoginGift 和
// ResMergeServerLoginData{结果, 已领的天(第n天为第n-1位), 合服后登录的天数}; 罗兰争霸(LuoLanZhenBa) 回 EHFHD_LuoLanZhengBa
// 和 ResNYActivityLuoLanData{结果, 身份(1 罗兰城主, 2 城主战盟的成员, 0 没有; 城主是设置 LuoLanChengZhu), 领奖(0 不能, 1 可领, 2 已领)}.
// 领奖(3298 ReqHFActivityAwardData{类型, 值}) -> ResHFActivityAwardData{回复的类型, 值, 结果}: 登录礼包的值是第几天,
// 罗兰争霸给身份那一档(Config/MergeRoland.xml)的物品. 结果1成功; -5 不在活动时间, -4 已领过, -7 条件未达.
// 开放时间(3299 "[RoleID:]活动类型") -> "活动类型:合服的日子:结束的日子"(yyyy-MM-dd).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        public int HeFuLoginTaken = 0;
        public bool HeFuLuoLanTaken = false;
    }

    public partial class Tables
    {
        /// <summary>
        /// 合服罗兰争霸的奖励: 身份 -> {物品ID, 数量}
        /// </summary>
        public Dictionary<int, int[]> MergeRolands = new Dictionary<int, int[]>();

        public void LoadMergeRoland()
        {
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

        private void RegisterHeFu()
        {
            Tables.LoadMergeRoland();
            On(3297, HeFuInfo);
            On(3298, HeFuAward);
            On(3299, HeFuOpenTime);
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
            else
            {
                return;
            }
            conn.SendProto(3297, data);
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
            else
            {
                return;
            }
            conn.SendProto(3298, data);
        }

        private void HeFuOpenTime(ClientConnection conn, Request req)
        {
            conn.SendFields(3299, req.Int(req.Count - 1), MergeTime.ToString("yyyy-MM-dd"), MergeTime.AddDays(MergeDays).ToString("yyyy-MM-dd"));
        }
    }
}
