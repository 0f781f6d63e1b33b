// 游戏服务器的替身(stand-in for the game's servers): 红包.
// 表 Config/RedBag.xml (ID 1世界 2战盟 3个人: ZuanShiMin/ZuanShiMax 钻石, PlayerMin/PlayerMax 个数),
// Config/RedBagParam.xml (ID 货币类型, Params 一个钻石换多少这种货币).
// 发(1420, protobuf SendRedPacket) -> "结果"(0成功, -10钻石不够, -18钻石或个数不合规矩, -12没有战盟, -20没有这个领取者):
// 扣发的人的钻石, 红包里是 钻石*Params 的MoneyType货币, 平分成PacketCount份(余数归最后一份), 24小时内可抢.
// 列表(1421) "RoleID:类型" -> QueryRedPacketList(世界的全部, 战盟的同战盟, 个人的自己发的和发给自己的; 抢过的ID).
// 抢(1422) "RoleID:红包ID:1看 2拆": 看 -> RedPacketLookUpData(ErrorCode -20没有这个红包, -12不能抢);
// 拆 -> 货币记给自己; 看或拆一个已抢过、已抢光或自己发的个人红包时回记录(1423 RedPacketPickData).
// 自己的记录(1424) "RoleID:类型" -> RedPacketMyRecordData(这种红包自己发了几个、花的钻石, 抢到的: 发的人和抢到多少).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using GameServer.Logic;
using Server.Data;

namespace GameServer
{
    public class RedBagRule
    {
        public int ZuanShiMin;
        public int ZuanShiMax;
        public int PlayerMin;
        public int PlayerMax;
    }

    public class RedPacket
    {
        public long ID;
        public RoleState Sender;
        public SendRedPacket Req;
        public int BHID;
        public int TotalMoney;
        public int PickedMoney;
        public DateTime SendTime;
        public List<RedPacketPickBaseData> Picks = new List<RedPacketPickBaseData>();
    }

    public partial class Tables
    {
        public Dictionary<int, RedBagRule> RedBagRules = new Dictionary<int, RedBagRule>();
        public Dictionary<int, int> RedBagParams = new Dictionary<int, int>();

        public void LoadRedBags()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "RedBag.xml")))
            {
                RedBagRule r = new RedBagRule();
                r.ZuanShiMin = Int(x, "ZuanShiMin");
                r.ZuanShiMax = Int(x, "ZuanShiMax");
                r.PlayerMin = Int(x, "PlayerMin");
                r.PlayerMax = Int(x, "PlayerMax");
                RedBagRules[Int(x, "ID")] = r;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "RedBagParam.xml")))
            {
                RedBagParams[Int(x, "ID")] = Int(x, "Params");
            }
        }
    }

    public partial class World
    {
        public const string RedPacketTimeFormat = "yyyy-MM-dd HH:mm:ss";
        private List<RedPacket> _RedPackets = new List<RedPacket>();
        private long _NextRedPacketID = 1;

        private void RegisterRedBag()
        {
            Tables.LoadRedBags();
            On(1420, SendRedPacket);
            On(1421, RedPacketList);
            On(1422, PickRedPacket);
            On(1424, RedPacketMyRecord);
        }

        private static RolePacketBaseData PacketRole(RoleState role)
        {
            RolePacketBaseData d = new RolePacketBaseData();
            d.RoleId = role.RoleID;
            d.RoleName = role.Data.RoleName;
            d.Occupation = role.Data.Occupation;
            d.UserID = role.UserID;
            d.HeadURL = string.Empty;
            d.RoleVIP = role.Data.VIPLevel;
            d.RoleLevel = role.Data.Level;
            return d;
        }

        private RedPacketData PacketData(RedPacket p)
        {
            RedPacketData d = new RedPacketData();
            d.PacketId = p.ID;
            d.Sender = PacketRole(p.Sender);
            d.RoleData = d.Sender;
            d.RedPacket = new RedPacketBaseData();
            d.RedPacket.RedPacketType = p.Req.RedPacketType;
            d.RedPacket.MoneyType = p.Req.MoneyType;
            d.RedPacket.TotalZuanShi = p.Req.TotalMoneyCount;
            d.RedPacket.TotalMoneyCount = p.TotalMoney;
            d.RedPacket.PacketCount = p.Req.PacketCount;
            d.RedPacket.LuckyTxt = p.Req.LuckyTxt ?? string.Empty;
            d.HadPickedTimes = p.Picks.Count;
            d.HadPickedMoneyCount = p.PickedMoney;
            d.SendPacketTime = p.SendTime.ToString(RedPacketTimeFormat);
            d.EndPacketTime = p.SendTime.AddHours(24).ToString(RedPacketTimeFormat);
            d.EndRecordPacketTime = p.SendTime.AddHours(48).ToString(RedPacketTimeFormat);
            return d;
        }

        /// <summary>
        /// role能看到(能抢)这个红包
        /// </summary>
        private bool CanSeeRedPacket(RoleState role, RedPacket p)
        {
            switch (p.Req.RedPacketType)
            {
                case 1:
                    return true;
                case 2:
                    return role.Data.Faction > 0 && role.Data.Faction == p.BHID;
                default:
                    return p.Sender == role || p.Req.ReceiverRid == role.RoleID;
            }
        }

        private RedPacketPickBaseData PickOf(RedPacket p, RoleState role)
        {
            foreach (RedPacketPickBaseData pick in p.Picks)
            {
                if (pick.RoleData.RoleId == role.RoleID)
                {
                    return pick;
                }
            }
            return null;
        }

        private void SendRedPacket(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            SendRedPacket send = req.Proto<SendRedPacket>();
            RedBagRule rule;
            int rate;
            int result = 0;
            if (null == send || !Tables.RedBagRules.TryGetValue(send.RedPacketType, out rule) || !Tables.RedBagParams.TryGetValue(send.MoneyType, out rate)
                || send.TotalMoneyCount < rule.ZuanShiMin || send.TotalMoneyCount > rule.ZuanShiMax
                || send.PacketCount < rule.PlayerMin || send.PacketCount > rule.PlayerMax || send.PacketCount > send.TotalMoneyCount * rate)
            {
                result = StdErrorCode.Error_Invalid_Params;
            }
            else if (send.RedPacketType == 2 && role.Data.Faction <= 0)
            {
                result = StdErrorCode.Error_Operation_Denied;
            }
            else if (send.RedPacketType == 3 && null == GetRole(send.ReceiverRid))
            {
                result = StdErrorCode.Error_Not_Exist;
            }
            else if (role.Data.UserMoney < send.TotalMoneyCount)
            {
                result = StdErrorCode.Error_ZuanShi_Not_Enough;
            }
            if (result < 0)
            {
                conn.SendFields(1420, result);
                return;
            }
            role.Data.UserMoney -= send.TotalMoneyCount;
            SendUserMoney(role);
            RedPacket p = new RedPacket();
            p.ID = _NextRedPacketID++;
            p.Sender = role;
            p.Req = send;
            p.BHID = role.Data.Faction;
            p.TotalMoney = send.TotalMoneyCount * Tables.RedBagParams[send.MoneyType];
            p.SendTime = DateTime.Now;
            _RedPackets.Add(p);
            conn.SendFields(1420, 0);
        }

        private void RedPacketList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            QueryRedPacketList list = new QueryRedPacketList();
            list.RedPackets = new List<RedPacketData>();
            list.HadPickedList = new List<long>();
            foreach (RedPacket p in _RedPackets)
            {
                if (p.Req.RedPacketType == req.Int(1) && CanSeeRedPacket(role, p))
                {
                    list.RedPackets.Add(PacketData(p));
                    if (null != PickOf(p, role))
                    {
                        list.HadPickedList.Add(p.ID);
                    }
                }
            }
            conn.SendProto(1421, list);
        }

        private void PickRedPacket(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RedPacket p = null;
            foreach (RedPacket x in _RedPackets)
            {
                if (x.ID == req.Long(1))
                {
                    p = x;
                }
            }
            RedPacketLookUpData look = new RedPacketLookUpData();
            look.RedPacketId = req.Long(1);
            look.OperationType = req.Int(2);
            if (null == p)
            {
                look.ErrorCode = StdErrorCode.Error_Not_Exist;
                conn.SendProto(1422, look);
                return;
            }
            if (!CanSeeRedPacket(role, p))
            {
                look.ErrorCode = StdErrorCode.Error_Operation_Denied;
                conn.SendProto(1422, look);
                return;
            }
            bool over = null != PickOf(p, role) || p.Picks.Count >= p.Req.PacketCount || (p.Req.RedPacketType == 3 && p.Sender == role);
            if (!over && look.OperationType == 1)
            {
                look.RedPacket = PacketData(p).RedPacket;
                look.RoleData = PacketRole(p.Sender);
                conn.SendProto(1422, look);
                return;
            }
            if (!over)
            {
                int left = p.Req.PacketCount - p.Picks.Count;
                int money = left == 1 ? p.TotalMoney - p.PickedMoney : (p.TotalMoney - p.PickedMoney) / left;
                RedPacketPickBaseData pick = new RedPacketPickBaseData();
                pick.RoleData = PacketRole(role);
                pick.PickMoneyCount = money;
                p.Picks.Add(pick);
                p.PickedMoney += money;
                AddRedPacketMoney(role, p.Req.MoneyType, money);
            }
            RedPacketPickData data = new RedPacketPickData();
            data.PacketData = PacketData(p);
            data.RoleMyData = PickOf(p, role);
            data.RoleDataList = p.Picks;
            conn.SendProto(1423, data);
        }

        private void RedPacketMyRecord(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RedPacketMyRecordData data = new RedPacketMyRecordData();
            data.PickList = new List<RedPacketPickBaseData>();
            foreach (RedPacket p in _RedPackets)
            {
                if (p.Req.RedPacketType != req.Int(1))
                {
                    continue;
                }
                if (p.Sender.RoleID == role.RoleID)
                {
                    data.SendCount++;
                    data.SendZuanShi += p.Req.TotalMoneyCount;
                }
                RedPacketPickBaseData mine = PickOf(p, role);
                if (null != mine)
                {
                    RedPacketPickBaseData pick = new RedPacketPickBaseData();
                    pick.RoleData = PacketRole(p.Sender);
                    pick.IsBest = mine.IsBest;
                    pick.PickMoneyCount = mine.PickMoneyCount;
                    data.PickList.Add(pick);
                }
            }
            conn.SendProto(1424, data);
        }

        private void AddRedPacketMoney(RoleState role, int moneyType, int money)
        {
            switch (moneyType)
            {
                case 1:
                    role.Data.Money1 += money;
                    SendMoney(role);
                    break;
                case 8:
                    role.Data.YinLiang += money;
                    SendYinLiang(role);
                    break;
                case 40:
                    role.Data.UserMoney += money;
                    SendUserMoney(role);
                    break;
                case 50:
                    role.Data.Gold += money;
                    SendGold(role);
                    break;
            }
        }
    }
}
