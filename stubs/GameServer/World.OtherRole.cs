// 游戏服务器的替身(stand-in for the game's servers): 查看他人角色.
// GETOTHERATTRIB(164) "RoleID:OtherRoleID:显示界面[:服务器ID]": 对方在线时先发 OTHER_ROLE_DATA(115, RoleData: 角色ID, 名字,
// 等级, 职业, 性别, 转职, 战斗力, 穿戴的装备), 再回复164 "0"; 不在线(或没有这个角色) "-1".
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        private void RegisterOtherRole()
        {
            On(164, GetOtherAttrib);
        }

        private void GetOtherAttrib(ClientConnection conn, Request req)
        {
            if (null == Self(conn, req))
            {
                return;
            }
            RoleState other = GetRole(req.Int(1));
            if (null == other || !other.Online)
            {
                conn.SendFields(164, -1);
                return;
            }
            RoleData view = new RoleData();
            view.RoleID = other.RoleID;
            view.RoleName = other.Data.RoleName;
            view.Level = other.Data.Level;
            view.Occupation = other.Data.Occupation;
            view.RoleSex = other.Data.RoleSex;
            view.ZhuanZhiLv = other.Data.ZhuanZhiLv;
            view.CombatForce = other.Data.CombatForce;
            view.GoodsDataList = new List<GoodsData>();
            foreach (GoodsData g in other.Data.GoodsDataList)
            {
                if (g.Using > 0)
                {
                    view.GoodsDataList.Add(g);
                }
            }
            conn.SendProto(115, view);
            conn.SendFields(164, 0);
        }
    }
}
