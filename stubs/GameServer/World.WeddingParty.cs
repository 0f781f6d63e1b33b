// 游戏服务器的替身(stand-in for the game's servers): 婚宴.
// 表 Config/WeddingReception.xml: ID 婚宴类型(1普通 2丰盛 3豪华), CostType 货币(MoneyTypes), CostNum 花的钱.
// 预订(1055) "类型" -> "结果:RoleID"(1成功; 错误为 WeddingPartyErrorCode: InvalidParam没有这种婚宴, NotMarry没结婚,
// AlreadyRequest已经预订过, TodayHaveLuxuryParty今天的豪华婚宴已有人订, JinBiNotEnoughMoney/BindDiamondNotEnoughMoney/
// DiamondNotEnoughMoney钱不够); 成功时扣钱, 夫妻两人的结婚数据(1065)的HunYanStartDay为 天*10+类型
// (天从2011-11-11起算, 同 Global.GetOffsetDay), 先发1065再回1055.
// 今天的豪华婚宴(1056) "类型" -> "1:丈夫ID:妻子ID"(没有时为0:0).
// 今天参加婚宴的次数(1058) "" -> "次数": 客户端不发参加婚宴(1057), 次数总是0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;

namespace GameServer
{
    public class WeddingReception
    {
        public int ID;
        public int CostType;
        public int CostNum;
    }

    public partial class Tables
    {
        public Dictionary<int, WeddingReception> WeddingReceptions = new Dictionary<int, WeddingReception>();

        public void LoadWeddingReceptions()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "WeddingReception.xml")))
            {
                WeddingReception r = new WeddingReception();
                r.ID = Int(x, "ID");
                r.CostType = Int(x, "CostType");
                r.CostNum = Int(x, "CostNum");
                WeddingReceptions[r.ID] = r;
            }
        }
    }

    public partial class World
    {
        private const int LuxuryWeddingParty = 3;

        private void RegisterWeddingParty()
        {
            Tables.LoadWeddingReceptions();
            On(1055, CreateWeddingParty);
            On(1056, LuxuryWeddingPartyOfToday);
            On(1058, WeddingPartyJoinNum);
        }

        private static int WeddingPartyToday()
        {
            return (int)(DateTime.Now - new DateTime(2011, 11, 11)).TotalDays;
        }

        /// <summary>
        /// 今天订了豪华婚宴的丈夫, 没有时为null
        /// </summary>
        private RoleState LuxuryWeddingPartyHusband()
        {
            foreach (RoleState r in _Roles.Values)
            {
                if (IsMarried(r) && r.Marriage.byMarrytype == 1 && r.Marriage.HunYanStartDay == WeddingPartyToday() * 10 + LuxuryWeddingParty)
                {
                    return r;
                }
            }
            return null;
        }

        private void CreateWeddingParty(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int type = req.Int(0);
            WeddingReception r;
            Tables.WeddingReceptions.TryGetValue(type, out r);
            RoleState spouse = GetRole(role.SpouseID);
            WeddingPartyErrorCode error = WeddingPartyErrorCode.Failed;
            bool ok = false;
            if (null == r)
            {
                error = WeddingPartyErrorCode.InvalidParam;
            }
            else if (!IsMarried(role) || null == spouse)
            {
                error = WeddingPartyErrorCode.NotMarry;
            }
            else if (role.Marriage.HunYanStartDay > 0)
            {
                error = WeddingPartyErrorCode.AlreadyRequest;
            }
            else if (type == LuxuryWeddingParty && null != LuxuryWeddingPartyHusband())
            {
                error = WeddingPartyErrorCode.TodayHaveLuxuryParty;
            }
            else if (MoneyOf(role, r.CostType) < r.CostNum)
            {
                error = r.CostType == (int)MoneyTypes.YuanBao ? WeddingPartyErrorCode.DiamondNotEnoughMoney
                    : r.CostType == (int)MoneyTypes.BindYuanBao ? WeddingPartyErrorCode.BindDiamondNotEnoughMoney : WeddingPartyErrorCode.JinBiNotEnoughMoney;
            }
            else
            {
                ok = true;
            }
            if (!ok)
            {
                conn.SendFields(1055, (int)error, role.RoleID);
                return;
            }
            TakeMoney(role, r.CostType, r.CostNum);
            role.Marriage.HunYanStartDay = WeddingPartyToday() * 10 + type;
            spouse.Marriage.HunYanStartDay = role.Marriage.HunYanStartDay;
            SendMarriage(spouse);
            SendMarriage(role);
            conn.SendFields(1055, 1, role.RoleID);
        }

        private void LuxuryWeddingPartyOfToday(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState husband = LuxuryWeddingPartyHusband();
            conn.SendFields(1056, 1, null != husband ? husband.RoleID : 0, null != husband ? husband.SpouseID : 0);
        }

        private void WeddingPartyJoinNum(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendFields(1058, 0);
            }
        }
    }
}
