// 游戏服务器的替身(stand-in for the game's servers): 进入游戏和主界面上客户端问的杂项, 各回客户端处理时读的样子.
// 心跳(29) "RoleID:令牌:时间" -> SCClientHeart(新的令牌), 心跳时的冥想见 World.Growth.cs; 冥想(601) "RoleID:状态" -> 状态变了时 "RoleID:状态";
// 盾牌(890) "RoleID" -> ShieldData; 神格觉醒保留灵力(3008)
// "RoleID" -> "0"; 卖王的上一任(3105) "RoleID" -> 没有(空); 禁用功能(3114)
// "RoleID" -> ForbidFunInfoList(空, 都可用); 神秘商店(3293) 见 World.SecretStore.cs; 爆竹(14996) "RoleID" ->
// "总数:是否进行中"(0:0); 抢麦的主播(3109) -> QiangMaiRoleData(没有主播, roleID 0).
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        public int MeditateState = 0;
    }

    public partial class World
    {
        /// <summary>
        /// 开服的时间(新服狂欢从这天起)
        /// </summary>
        public DateTime OpenTime = DateTime.Now.Date;

        private void RegisterLoginQueries()
        {
            On(29, ClientHeart);
            On(601, StartMeditate);
            On(890, ShieldInfo);
            On(3008, (conn, req) => conn.SendFields(3008, 0));
            On(3105, (conn, req) => conn.Send(3105, string.Empty));
            On(3114, (conn, req) => conn.SendProto(3114, new ForbidFunInfoList { funList = new List<ForbidFunInfo>() }));
            On(14996, (conn, req) => conn.SendFields(14996, 0, 0));
            On(TCPGameServerCmds.CMD_SPR_QiangMai_WebCastPeopleData, (conn, req) => conn.SendProto((int)TCPGameServerCmds.CMD_SPR_QiangMai_WebCastPeopleData, new QiangMaiRoleData()));
        }

        private void ClientHeart(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                SCClientHeart heart = new SCClientHeart();
                heart.RoleID = role.RoleID;
                heart.RandToken = _Random.Next(1, int.MaxValue);
                heart.Ticks = req.Int(2);
                conn.SendProto(29, heart);
                Meditate(role);
            }
        }

        private void StartMeditate(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role && role.MeditateState != req.Int(1))
            {
                role.MeditateState = req.Int(1);
                conn.SendFields(601, role.RoleID, role.MeditateState);
            }
        }

        private void ShieldInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendProto(890, role.Data.MyShieldData ?? new ShieldData());
            }
        }
    }
}
