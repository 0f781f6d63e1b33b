// 游戏服务器的替身(stand-in for the game's servers): 传功(灵魂传道). BANGHUI_CHUANGONG_MSG(1414) protobuf
// ReqChuanGongData: Operation 0 请求, 转给对方 NTF_BANGHUI_REQUEST_CHUANGONGER(1413); 1 同意, 双方收到 1414
// protobuf ChuanGongData(结束时间, 1970年起的本地毫秒, 传功时长 SystemParams 的 ChuanDaoTimes 秒); 2 拒绝, 不回.
using System;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        private void RegisterChuanGong()
        {
            On(1414, ChuanGong);
        }

        private void ChuanGong(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            ReqChuanGongData data = req.Proto<ReqChuanGongData>();
            if (null == role || null == data)
            {
                return;
            }
            if (0 == data.Operation)
            {
                RoleState to = GetRole(data.ToRoleID);
                if (null != to && to.Online)
                {
                    data.FromRoleID = role.RoleID;
                    data.FromRoleName = role.Data.RoleName;
                    data.ToRoleName = to.Data.RoleName;
                    to.Conn.SendProto(1413, data);
                }
            }
            else if (1 == data.Operation)
            {
                ChuanGongData msg = new ChuanGongData();
                msg.EndTime = (DateTime.Now.Ticks - new DateTime(1970, 1, 1).Ticks) / 10000 + Tables.GetParamInt("ChuanDaoTimes", 0) * 1000L;
                foreach (int roleID in new int[] { data.FromRoleID, data.ToRoleID })
                {
                    RoleState r = GetRole(roleID);
                    if (null != r && r.Online)
                    {
                        r.Conn.SendProto(1414, msg);
                    }
                }
            }
        }
    }
}
