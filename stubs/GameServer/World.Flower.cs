// 游戏服务器的替身(stand-in for the game's servers): 送花.
// 鲜花表 Config/XianHua.xml (ID 鲜花的物品ID, Charm 每朵加的魅力, Stalls 可送的档位"1,9,99", ZuanShi 缺一朵补的钻石,
// ZuanShiSwitch 1可以用钻石补).
// 对象信息(10248) "RoleID:对方ID" -> FlowerRoleRsp(resCode 1成功, -1对方不存在, -2对方不在线).
// 送花(10245) "RoleID:对方ID:鲜花ID:数量:匿名" -> FlowerSendRsp(resCode 1成功, 对方的魅力; -1对方不存在, -2对方不在线,
// -4送给自己, -7没有这种花, -8数量不是一个档位, -6花不够且钻石不够补): 先用背包里的花, 不够的用钻石补;
// 成功后通知(10246 FlowerSendNoticeInfo)所有在线的人, 双方的记录各加一条.
// 记录(10247) "RoleID" -> FlowerLogRsp(收到的, 送出的, resCode 1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public class FlowerInfo
    {
        public int ID;
        public int Charm;
        public List<int> Stalls = new List<int>();
        public int ZuanShi;
        public int ZuanShiSwitch;
    }

    public partial class Tables
    {
        public Dictionary<int, FlowerInfo> Flowers = new Dictionary<int, FlowerInfo>();

        public void LoadFlowers()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "XianHua.xml")))
            {
                FlowerInfo f = new FlowerInfo();
                f.ID = Int(x, "ID");
                f.Charm = Int(x, "Charm");
                f.ZuanShi = Int(x, "ZuanShi");
                f.ZuanShiSwitch = Int(x, "ZuanShiSwitch");
                foreach (string stall in Str(x, "Stalls").Split(','))
                {
                    int num;
                    if (int.TryParse(stall, out num))
                    {
                        f.Stalls.Add(num);
                    }
                }
                Flowers[f.ID] = f;
            }
        }
    }

    public partial class RoleState
    {
        /// <summary>
        /// 魅力(收到的花)
        /// </summary>
        public int MeiLi = 0;
        public List<FlowerLogInfo> FlowersReceived = new List<FlowerLogInfo>();
        public List<FlowerLogInfo> FlowersSent = new List<FlowerLogInfo>();
    }

    public partial class World
    {
        private void RegisterFlower()
        {
            Tables.LoadFlowers();
            On(10245, SendFlower);
            On(10247, FlowerLog);
            On(10248, FlowerTarget);
        }

        /// <summary>
        /// 送花的对象: 0可以送, 否则是错误码
        /// </summary>
        private int FlowerTargetState(RoleState target)
        {
            if (null == target || target.Deleted)
            {
                return -1;
            }
            return target.Online ? 0 : -2;
        }

        private void FlowerTarget(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState target = GetRole(req.Int(1));
            FlowerRoleRsp rsp = new FlowerRoleRsp();
            rsp.resCode = FlowerTargetState(target);
            if (rsp.resCode == 0)
            {
                rsp.resCode = 1;
                FlowerRoleMinitInfo info = new FlowerRoleMinitInfo();
                info.occupation = target.Data.Occupation;
                info.roleName = target.Data.RoleName;
                info.meili = target.MeiLi;
                info.toRoleId = target.RoleID;
                info.openId = target.UserID;
                info.headUrl = string.Empty;
                rsp.roleInfo = info;
            }
            conn.SendProto(10248, rsp);
        }

        private void SendFlower(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            RoleState target = GetRole(req.Int(1));
            int flowerID = req.Int(2);
            int count = req.Int(3);
            FlowerInfo flower;
            FlowerSendRsp rsp = new FlowerSendRsp();
            rsp.toRoleId = req.Int(1);
            rsp.resCode = FlowerTargetState(target);
            if (rsp.resCode == 0 && target == role)
            {
                rsp.resCode = -4;
            }
            else if (rsp.resCode == 0 && !Tables.Flowers.TryGetValue(flowerID, out flower))
            {
                rsp.resCode = -7;
            }
            else if (rsp.resCode == 0 && !Tables.Flowers[flowerID].Stalls.Contains(count))
            {
                rsp.resCode = -8;
            }
            if (rsp.resCode != 0)
            {
                conn.SendProto(10245, rsp);
                return;
            }
            flower = Tables.Flowers[flowerID];
            int have = Math.Min(BagCount(role, flowerID), count);
            int diamonds = 0;
            if (have < count)
            {
                diamonds = flower.ZuanShiSwitch == 1 ? flower.ZuanShi * (count - have) : int.MaxValue;
                if (role.Data.UserMoney < diamonds)
                {
                    rsp.resCode = -6;
                    conn.SendProto(10245, rsp);
                    return;
                }
            }
            TakeGoods(role, flowerID, have);
            SendBag(role);
            if (diamonds > 0)
            {
                role.Data.UserMoney -= diamonds;
                SendUserMoney(role);
            }
            target.MeiLi += count * flower.Charm;

            FlowerLogInfo log = new FlowerLogInfo();
            log.timeTick = DateTime.Now.Ticks / 10000;
            log.roleId = role.RoleID;
            log.roleName = role.Data.RoleName;
            log.toRoleId = target.RoleID;
            log.toRoleName = target.Data.RoleName;
            log.flowerId = flowerID;
            log.flowerNum = count;
            log.hideName = req.Int(4);
            role.FlowersSent.Add(log);
            target.FlowersReceived.Add(log);

            rsp.resCode = 1;
            rsp.toClientMeiLi = target.MeiLi;
            conn.SendProto(10245, rsp);

            FlowerSendNoticeInfo notice = new FlowerSendNoticeInfo();
            notice.flowerId = flowerID;
            notice.flowerNum = count;
            notice.roleId = role.RoleID;
            notice.roleName = log.hideName > 0 ? string.Empty : role.Data.RoleName;
            notice.toRoleId = target.RoleID;
            notice.toRoleName = target.Data.RoleName;
            foreach (RoleState r in OnlineRoles())
            {
                r.Conn.SendProto(10246, notice);
            }
        }

        private void FlowerLog(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            FlowerLogRsp rsp = new FlowerLogRsp();
            rsp.receiveLogInfoList = role.FlowersReceived;
            rsp.sendLogInfoList = role.FlowersSent;
            rsp.resCode = 1;
            conn.SendProto(10247, rsp);
        }
    }
}
