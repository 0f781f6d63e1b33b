// 游戏服务器的替身(stand-in for the game's servers): 婚宴.
// 表 Config/WeddingReception.xml: ID 婚宴类型(1普通 2丰盛 3豪华), CostType 货币(MoneyTypes), CostNum 花的钱.
// 预订(1055) "类型" -> "结果:RoleID"(1成功; 错误为 WeddingPartyErrorCode: InvalidParam没有这种婚宴, NotMarry没结婚,
// AlreadyRequest已经预订过, TodayHaveLuxuryParty今天的豪华婚宴已有人订, JinBiNotEnoughMoney/BindDiamondNotEnoughMoney/
// DiamondNotEnoughMoney钱不够); 成功时扣钱, 夫妻两人的结婚数据(1065)的HunYanStartDay为 天*10+类型
// (天从2011-11-11起算, 同 Global.GetOffsetDay), 先发1065再回1055.
// 今天的豪华婚宴(1056) "类型" -> "1:丈夫ID:妻子ID"(没有时为0:0).
// 今天的婚宴(1054) "RoleID" -> MarryPartyDataToClient(今天订了婚宴的夫妻: 新郎的ID, 种类, 名字, 已参加的人次;
// 自己在每场参加的次数, 今天参加的次数). 参加(1057) "RoleID:新郎ID" -> "结果:新郎ID"(1成功; InvalidParam没有这场,
// NotJoinMySelfParty自己的婚宴, ZeroPlayerJoinCount今天已参加 SystemParams HunYanUseMaxNum 次,
// ZeroPartyJoinCount这场已参加 HunYanUseMaxNumEachField 次或这场的人次到了表的TotalParticipation), 成功后再发1054.
// 今天参加婚宴的次数(1058) "" -> "次数".
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Tools;

namespace GameServer
{
    public class WeddingReception
    {
        public int ID;
        public int CostType;
        public int CostNum;
        public int TotalParticipation;
    }

    public partial class RoleState
    {
        /// <summary>
        /// 参加婚宴的那天(WeddingPartyToday), 那天参加的次数; 各场(新郎ID)参加的次数
        /// </summary>
        public int WeddingPartyJoinDay;
        public int WeddingPartyJoinsToday;
        public Dictionary<int, int> WeddingPartyJoins = new Dictionary<int, int>();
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
                r.TotalParticipation = Int(x, "TotalParticipation");
                WeddingReceptions[r.ID] = r;
            }
        }
    }

    public partial class World
    {
        private const int LuxuryWeddingParty = 3;

        /// <summary>
        /// 各场婚宴(新郎ID)已参加的人次
        /// </summary>
        private Dictionary<int, int> _WeddingPartyJoins = new Dictionary<int, int>();

        private void RegisterWeddingParty()
        {
            Tables.LoadWeddingReceptions();
            On(TCPGameServerCmds.CMD_SPR_MARRY_PARTY_CREATE, CreateWeddingParty);
            On(TCPGameServerCmds.CMD_SPR_MARRY_PARTY_CAN_CREATE_LUXURYPARTY, LuxuryWeddingPartyOfToday);
            On(TCPGameServerCmds.CMD_SPR_MARRY_PARTY_PLAYER_JOINNUM, WeddingPartyJoinNum);
            On(TCPGameServerCmds.CMD_SPR_MARRY_PARTY_QUERY, WeddingPartyList);
            On(TCPGameServerCmds.CMD_SPR_MARRY_PARTY_JOIN, JoinWeddingParty);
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
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_PARTY_CREATE, (int)error, role.RoleID);
                return;
            }
            TakeMoney(role, r.CostType, r.CostNum);
            role.Marriage.HunYanStartDay = WeddingPartyToday() * 10 + type;
            spouse.Marriage.HunYanStartDay = role.Marriage.HunYanStartDay;
            SendMarriage(spouse);
            SendMarriage(role);
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_PARTY_CREATE, 1, role.RoleID);
        }

        private void LuxuryWeddingPartyOfToday(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState husband = LuxuryWeddingPartyHusband();
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_PARTY_CAN_CREATE_LUXURYPARTY, 1, null != husband ? husband.RoleID : 0, null != husband ? husband.SpouseID : 0);
        }

        private void WeddingPartyJoinNum(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_PARTY_PLAYER_JOINNUM, WeddingPartyJoinsToday(role));
            }
        }

        private int WeddingPartyJoinsToday(RoleState role)
        {
            return role.WeddingPartyJoinDay == WeddingPartyToday() ? role.WeddingPartyJoinsToday : 0;
        }

        /// <summary>
        /// 今天办婚宴的新郎(ID为husbandID的, 或者全部)
        /// </summary>
        private List<RoleState> WeddingPartyHusbands(int husbandID)
        {
            List<RoleState> list = new List<RoleState>();
            foreach (RoleState r in _Roles.Values)
            {
                if (IsMarried(r) && r.Marriage.byMarrytype == 1 && r.Marriage.HunYanStartDay / 10 == WeddingPartyToday() && (husbandID <= 0 || r.RoleID == husbandID))
                {
                    list.Add(r);
                }
            }
            return list;
        }

        private void WeddingPartyList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            MarryPartyDataToClient data = new MarryPartyDataToClient();
            data.playerTodayJoinCount = WeddingPartyJoinsToday(role);
            foreach (RoleState husband in WeddingPartyHusbands(0))
            {
                RoleState wife = GetRole(husband.SpouseID);
                MarryPartyDataEX ex = new MarryPartyDataEX();
                ex.partyData = new MarryPartyData();
                ex.partyData.RoleID = husband.RoleID;
                ex.partyData.PartyType = husband.Marriage.HunYanStartDay % 10;
                ex.partyData.ManName = husband.Data.RoleName;
                ex.partyData.WoManName = null != wife ? wife.Data.RoleName : string.Empty;
                _WeddingPartyJoins.TryGetValue(husband.RoleID, out ex.partyData.JoinCount);
                if (data.playerTodayJoinCount > 0)
                {
                    role.WeddingPartyJoins.TryGetValue(husband.RoleID, out ex.playerPerPartyJoinCount);
                }
                data.partyDataList.Add(ex);
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MARRY_PARTY_QUERY, data);
        }

        private void JoinWeddingParty(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<RoleState> found = WeddingPartyHusbands(req.Int(1));
            RoleState husband = found.Count > 0 ? found[0] : null;
            WeddingReception r = null;
            int partyJoins = 0;
            int myJoins = 0;
            if (null != husband)
            {
                Tables.WeddingReceptions.TryGetValue(husband.Marriage.HunYanStartDay % 10, out r);
                _WeddingPartyJoins.TryGetValue(husband.RoleID, out partyJoins);
                if (WeddingPartyJoinsToday(role) > 0)
                {
                    role.WeddingPartyJoins.TryGetValue(husband.RoleID, out myJoins);
                }
            }
            WeddingPartyErrorCode error = WeddingPartyErrorCode.Failed;
            if (null == husband || null == r)
            {
                error = WeddingPartyErrorCode.InvalidParam;
            }
            else if (husband == role || husband.SpouseID == role.RoleID)
            {
                error = WeddingPartyErrorCode.NotJoinMySelfParty;
            }
            else if (WeddingPartyJoinsToday(role) >= Tables.GetParamInt("HunYanUseMaxNum", 0))
            {
                error = WeddingPartyErrorCode.ZeroPlayerJoinCount;
            }
            else if (myJoins >= Tables.GetParamInt("HunYanUseMaxNumEachField", 0) || partyJoins >= r.TotalParticipation)
            {
                error = WeddingPartyErrorCode.ZeroPartyJoinCount;
            }
            else
            {
                if (WeddingPartyJoinsToday(role) == 0)
                {
                    role.WeddingPartyJoins.Clear();
                }
                role.WeddingPartyJoinsToday = WeddingPartyJoinsToday(role) + 1;
                role.WeddingPartyJoinDay = WeddingPartyToday();
                role.WeddingPartyJoins[husband.RoleID] = myJoins + 1;
                _WeddingPartyJoins[husband.RoleID] = partyJoins + 1;
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_PARTY_JOIN, 1, husband.RoleID);
                WeddingPartyList(conn, req);
                return;
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_PARTY_JOIN, (int)error, req.Int(1));
        }
    }
}
