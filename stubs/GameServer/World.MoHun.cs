// 游戏服务器的替身(stand-in for the game's servers): 魔魂觉醒. 等级表 src/Res/Config/MoHun.xml (ID 等级, NeedJiFen 点燃到
// 这一级要的寻宝积分); 角色的等级为 RoleData.MoHunFireProperty, 寻宝积分记在服务器上(积分不够时客户端的指引叫它
// 祈福积分; 测试面板的祈福积分行发的 -zjd 加上它, World.GmCommands.cs). 查询(1502 "RoleID") 和点燃(1501 "RoleID")
// 都回复 MoHunFireLogicData(错误码, 等级, 积分); 点燃到下一级扣积分, 积分不够错误码3, 没有下一级错误码4.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 寻宝积分(祈福积分)
        /// </summary>
        public int XunBaoJiFen;
    }

    public partial class Tables
    {
        /// <summary>
        /// 魔魂等级 -> 点燃到这一级要的积分
        /// </summary>
        public Dictionary<int, int> MoHunJiFens = new Dictionary<int, int>();

        public void LoadMoHun()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "MoHun.xml")))
            {
                MoHunJiFens[Int(x, "ID")] = Int(x, "NeedJiFen");
            }
        }
    }

    public partial class World
    {
        private void RegisterMoHun()
        {
            Tables.LoadMoHun();
            On(1501, MoHunFire);
            On(1502, MoHunFlush);
        }

        private MoHunFireLogicData MoHunData(RoleState role, int errorCode)
        {
            MoHunFireLogicData data = new MoHunFireLogicData();
            data.ErrorCode = errorCode;
            data.FireLevel = role.Data.MoHunFireProperty;
            data.XunBaoJiFen = role.XunBaoJiFen;
            return data;
        }

        private void MoHunFlush(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto(1502, MoHunData(role, 0));
            }
        }

        private void MoHunFire(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int need;
            if (!Tables.MoHunJiFens.TryGetValue(role.Data.MoHunFireProperty + 1, out need))
            {
                conn.SendProto(1501, MoHunData(role, 4));
                return;
            }
            if (role.XunBaoJiFen < need)
            {
                conn.SendProto(1501, MoHunData(role, 3));
                return;
            }
            role.XunBaoJiFen -= need;
            role.Data.MoHunFireProperty++;
            conn.SendProto(1501, MoHunData(role, 0));
        }
    }
}
