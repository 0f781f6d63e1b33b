// 游戏服务器的替身(stand-in for the game's servers): 求婚和婚姻.
// 求婚(1060) "RoleID:对方ID" -> "结果:RoleID:对方ID"(MarryResult: 1成功, -1自己已婚, -2自己等级不够, -4对方已婚,
// -6对方等级不够(SystemParams RequestMarryLimitLv), -7对方不在线, -8性别相同(职业0,1与2,3各为一边), -9已经求过,
// -17对方拒绝一切求婚, -21对方不存在, -29钻戒不够(SystemParams JieHunCost "物品ID,数量")); 成功时对方收到
// 通知(1064) "0:RoleID:名字:0".
// 答复(1061) "RoleID:求婚者ID:1同意/0拒绝" -> "结果:求婚者ID:答复"(-33没有这个求婚); 同意时拿走求婚者的钻戒,
// 双方收到结婚数据(1065 MarriageData, byMarrytype 1丈夫 2妻子, nRingID 钻戒物品ID); 拒绝时求婚者收到通知(1064) "1:RoleID:名字:0".
// 离婚(1062) "RoleID:类型": 0强制 -> 双方单身, 回"-22:0:0"; 1协议 -> 对方收到通知(1064) "5:RoleID:名字:0", 回"1:1:0";
// 2同意协议 -> 双方单身, 回"-23:2:0"; 3拒绝协议 -> 对方收到通知(1064) "2:RoleID:名字:0", 回"1:3:0"; 没结婚回"-16:类型:0",
// 配偶没有提出协议离婚时同意或拒绝回"-34:类型:0".
// 求婚列表(1071) "RoleID" -> List<MarryApplyPlayerData>(向自己求婚、还没有答复的人; 没有时为空).
// 单身的byMarrytype为-1, 上线时发结婚数据(1065). 自动拒绝(1063) "RoleID:1开/0关" -> "1:开关".
// 买钻戒(1070) "RoleID" -> "结果:0"(-13钻石不够; SystemParams HunJieCostDiamond).
// 婚戒(表 Config/WeddingRingCulture.xml: 每阶(Grade)每心(Heart)一行, Exp 升一心要的经验, GoodsCost "物品ID,数量",
// CostMoney 金币, GoodsToExp/ZuanShiToExp 一次得的经验, ZuanShiCost 缺一个物品补的钻石; 结婚时为1阶0心):
// 信息(1072) "RoleID" -> "阶:心:配偶的阶:配偶的心:经验"(没结婚回"-16:0:0:0:0");
// 升(1073) "RoleID:1缺的物品用钻石补/0不补" -> "结果:阶:心:经验:0"(1成功; -16没结婚, -11金币不够, -29物品不够,
// -13钻石不够; 经验满了升一心, 10心后升一阶到0心).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public class RingCulture
    {
        public int Grade;
        public int Heart;
        public int Exp;
        public int GoodsID;
        public int GoodsCount;
        public int CostMoney;
        public int GoodsToExp;
        public int ZuanShiToExp;
        public int ZuanShiCost;
    }

    public partial class Tables
    {
        public List<RingCulture> RingCultures = new List<RingCulture>();

        public void LoadRingCultures()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "WeddingRingCulture.xml")))
            {
                RingCulture r = new RingCulture();
                r.Grade = Int(x, "Grade");
                r.Heart = Int(x, "Heart");
                r.Exp = Int(x, "Exp");
                string[] cost = Str(x, "GoodsCost").Split(',');
                int.TryParse(cost[0], out r.GoodsID);
                if (cost.Length > 1)
                {
                    int.TryParse(cost[1], out r.GoodsCount);
                }
                r.CostMoney = Int(x, "CostMoney");
                r.GoodsToExp = Int(x, "GoodsToExp");
                r.ZuanShiToExp = Int(x, "ZuanShiToExp");
                r.ZuanShiCost = Int(x, "ZuanShiCost");
                RingCultures.Add(r);
            }
        }

        public RingCulture GetRingCulture(int grade, int heart)
        {
            foreach (RingCulture r in RingCultures)
            {
                if (r.Grade == grade && r.Heart == heart)
                {
                    return r;
                }
            }
            return null;
        }
    }

    public partial class RoleState
    {
        public int RingGrade = 1;
        public int RingHeart = 0;
        public int RingExp = 0;
        public int SpouseID = 0;
        public MarriageData Marriage = null;
        public bool AutoRejectMarry = false;
        /// <summary>
        /// 提出了协议离婚, 等配偶答复
        /// </summary>
        public bool DivorceAsked = false;
        /// <summary>
        /// 向自己求婚、还没有答复的人
        /// </summary>
        public List<int> MarryApplies = new List<int>();
    }

    public partial class World
    {
        private void RegisterMarry()
        {
            On(TCPGameServerCmds.CMD_SPR_MARRY_INIT, RequestMarry);
            On(TCPGameServerCmds.CMD_SPR_MARRY_REPLY, ReplyMarry);
            On(TCPGameServerCmds.CMD_SPR_MARRY_DIVORCE, Divorce);
            On(1063, AutoRejectMarry);
            On(TCPGameServerCmds.CMD_SPR_MARRY_BUY_RINGGOODS, BuyMarryRing);
            On(TCPGameServerCmds.CMD_SPR_MARRY_GETMARRYAPPLY, MarryApplyList);
            Tables.LoadRingCultures();
            On(1072, RingInfo);
            On(1073, RingUpLevel);
            RegisterWeddingParty();
        }

        private bool IsMarried(RoleState role)
        {
            return null != role.Marriage && role.Marriage.byMarrytype > 0;
        }

        /// <summary>
        /// 求婚要用的钻戒: 物品ID, 数量
        /// </summary>
        private int[] MarryRing()
        {
            string value;
            int[] ring = new int[] { 0, 1 };
            if (Tables.SystemParams.TryGetValue("JieHunCost", out value))
            {
                string[] fields = value.Split(',');
                int.TryParse(fields[0], out ring[0]);
                if (fields.Length > 1)
                {
                    int.TryParse(fields[1], out ring[1]);
                }
            }
            return ring;
        }

        private static int MarrySide(RoleState role)
        {
            return role.Data.Occupation <= 1 ? 1 : 2;
        }

        private void SetMarriage(RoleState role, int type, int ringID)
        {
            role.Marriage = new MarriageData();
            role.Marriage.byMarrytype = type;
            role.Marriage.nRingID = ringID;
            SendMarriage(role);
        }

        /// <summary>
        /// 结婚数据(1065), 上线时也发: 单身的byMarrytype和nRingID为-1
        /// </summary>
        private void SendMarriage(RoleState role)
        {
            if (null == role.Marriage)
            {
                role.Marriage = new MarriageData();
                role.Marriage.byMarrytype = -1;
                role.Marriage.nRingID = -1;
            }
            if (role.Online)
            {
                role.Conn.SendProto(1065, role.Marriage);
            }
        }

        private void RequestMarry(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState other = GetRole(req.Int(1));
            int limit = Tables.GetParamInt("RequestMarryLimitLv", 200);
            int[] ring = MarryRing();
            int result = 1;
            if (IsMarried(role))
            {
                result = -1;
            }
            else if (role.Data.Level < limit)
            {
                result = -2;
            }
            else if (null == other || other.Deleted)
            {
                result = -21;
            }
            else if (IsMarried(other))
            {
                result = -4;
            }
            else if (other.Data.Level < limit)
            {
                result = -6;
            }
            else if (!other.Online)
            {
                result = -7;
            }
            else if (MarrySide(role) == MarrySide(other))
            {
                result = -8;
            }
            else if (other.MarryApplies.Contains(role.RoleID))
            {
                result = -9;
            }
            else if (other.AutoRejectMarry)
            {
                result = -17;
            }
            else if (BagCount(role, ring[0]) < ring[1])
            {
                result = -29;
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_INIT, result, role.RoleID, req.Int(1));
            if (result == 1)
            {
                other.MarryApplies.Add(role.RoleID);
                other.Conn.SendFields(1064, 0, role.RoleID, role.Data.RoleName, 0);
            }
        }

        private void MarryApplyList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<MarryApplyPlayerData> list = new List<MarryApplyPlayerData>();
            foreach (int id in role.MarryApplies)
            {
                RoleState other = GetRole(id);
                if (null == other)
                {
                    continue;
                }
                MarryApplyPlayerData d = new MarryApplyPlayerData();
                d.m_nRoleID = other.RoleID;
                d.m_nRoleName = other.Data.RoleName;
                d.m_nLevel = other.Data.Level;
                d.m_nOccupation = other.Data.Occupation;
                d.m_nChangeLifeLev = other.Data.ChangeLifeCount;
                d.VipLv = other.Data.VIPLevel;
                d.m_nCombatForce = other.Data.CombatForce;
                list.Add(d);
            }
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_MARRY_GETMARRYAPPLY, list);
        }

        private void ReplyMarry(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState other = GetRole(req.Int(1));
            int agree = req.Int(2);
            int[] ring = MarryRing();
            int result = 1;
            if (null == other || !role.MarryApplies.Contains(other.RoleID))
            {
                result = -33;
            }
            else if (agree == 1 && (IsMarried(role) || IsMarried(other)))
            {
                result = IsMarried(role) ? -1 : -4;
            }
            else if (agree == 1 && BagCount(other, ring[0]) < ring[1])
            {
                result = -30;
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_REPLY, result, req.Int(1), agree);
            if (null != other)
            {
                role.MarryApplies.Remove(other.RoleID);
            }
            if (result != 1)
            {
                return;
            }
            if (agree != 1)
            {
                if (other.Online)
                {
                    other.Conn.SendFields(1064, 1, role.RoleID, role.Data.RoleName, 0);
                }
                return;
            }
            TakeGoods(other, ring[0], ring[1]);
            if (other.Online)
            {
                SendBag(other);
            }
            role.SpouseID = other.RoleID;
            other.SpouseID = role.RoleID;
            SetMarriage(other, MarrySide(other), ring[0]);
            SetMarriage(role, MarrySide(role), ring[0]);
        }

        private void Divorce(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int type = req.Int(1);
            RoleState spouse = GetRole(role.SpouseID);
            if (!IsMarried(role) || null == spouse)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_DIVORCE, -16, type, 0);
                return;
            }
            if ((type == 2 || type == 3) && !spouse.DivorceAsked)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_DIVORCE, -34, type, 0);
                return;
            }
            role.DivorceAsked = type == 1;
            spouse.DivorceAsked = false;
            if (type == 1 || type == 3)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_DIVORCE, 1, type, 0);
                if (spouse.Online)
                {
                    spouse.Conn.SendFields(1064, type == 1 ? 5 : 2, role.RoleID, role.Data.RoleName, 0);
                }
                return;
            }
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_DIVORCE, type == 0 ? -22 : -23, type, 0);
            role.SpouseID = 0;
            spouse.SpouseID = 0;
            SetMarriage(role, -1, -1);
            SetMarriage(spouse, -1, -1);
        }

        private void AutoRejectMarry(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            role.AutoRejectMarry = req.Int(1) == 1;
            conn.SendFields(1063, 1, req.Int(1));
        }

        private void BuyMarryRing(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int cost = Tables.GetParamInt("HunJieCostDiamond", 0);
            int[] ring = MarryRing();
            if (role.Data.UserMoney < cost)
            {
                conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_BUY_RINGGOODS, -13, 0);
                return;
            }
            role.Data.UserMoney -= cost;
            SendUserMoney(role);
            AddGoods(role, ring[0], ring[1], true);
            conn.SendFields((int)TCPGameServerCmds.CMD_SPR_MARRY_BUY_RINGGOODS, 1, 0);
        }

        private void RingInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState spouse = GetRole(role.SpouseID);
            if (!IsMarried(role) || null == spouse)
            {
                conn.SendFields(1072, -16, 0, 0, 0, 0);
                return;
            }
            conn.SendFields(1072, role.RingGrade, role.RingHeart, spouse.RingGrade, spouse.RingHeart, role.RingExp);
        }

        private void RingUpLevel(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RingCulture r = Tables.GetRingCulture(role.RingGrade, role.RingHeart);
            RingCulture next = role.RingHeart < 10 ? Tables.GetRingCulture(role.RingGrade, role.RingHeart + 1) : Tables.GetRingCulture(role.RingGrade + 1, 0);
            bool useDiamonds = req.Int(1) == 1;
            int goods = null != r ? Math.Min(BagCount(role, r.GoodsID), r.GoodsCount) : 0;
            int diamonds = null != r && useDiamonds ? (r.GoodsCount - goods) * r.ZuanShiCost : 0;
            int result = 1;
            if (!IsMarried(role) || null == r || null == next)
            {
                result = -16;
            }
            else if (role.Data.Money1 < r.CostMoney)
            {
                result = -11;
            }
            else if (!useDiamonds && goods < r.GoodsCount)
            {
                result = -29;
            }
            else if (role.Data.UserMoney < diamonds)
            {
                result = -13;
            }
            if (result != 1)
            {
                conn.SendFields(1073, result, role.RingGrade, role.RingHeart, role.RingExp, 0);
                return;
            }
            role.Data.Money1 -= r.CostMoney;
            SendMoney(role);
            if (goods > 0)
            {
                TakeGoods(role, r.GoodsID, goods);
                SendBag(role);
            }
            if (diamonds > 0)
            {
                role.Data.UserMoney -= diamonds;
                SendUserMoney(role);
            }
            role.RingExp += useDiamonds ? r.ZuanShiToExp : r.GoodsToExp;
            if (role.RingExp >= r.Exp)
            {
                role.RingExp = 0;
                role.RingGrade = next.Grade;
                role.RingHeart = next.Heart;
            }
            conn.SendFields(1073, result, role.RingGrade, role.RingHeart, role.RingExp, 0);
        }
    }
}
