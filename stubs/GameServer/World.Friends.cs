// 游戏服务器的替身(stand-in for the game's servers): 好友.
// GETFRIENDS(142): "RoleID:SerchType", 回复List<FriendData>(在线状态取自当前连接).
// ADDFRIEND(143): "RoleID:OtherRoleID:OtherRoleName:FriendType[:DbID]", 回复FriendData
//     (DbID -10000找不到这个人, -10001名单满, -10002已经在名单中).
// REMOVEFRIEND(144): "RoleID:DbID", 回复"DbID:RoleID:结果".
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        private int _NextFriendDbID = 1;

        private void RegisterFriends()
        {
            On(142, GetFriends);
            On(143, AddFriend);
            On(144, RemoveFriend);
        }

        private FriendData FriendEntry(RoleState owner, FriendData f)
        {
            RoleState other = GetRole(f.OtherRoleID);
            if (null != other)
            {
                f.OtherRoleName = other.Data.RoleName;
                f.OtherLevel = other.Data.Level;
                f.Occupation = other.Data.Occupation;
                f.VipLv = other.Data.VIPLevel;
                f.FriendCombatForce = other.Data.CombatForce;
                f.OnlineState = other.Online ? 1 : 0;
            }
            f.m_nRoleID = owner.RoleID;
            return f;
        }

        private void GetFriends(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<FriendData> list = new List<FriendData>();
            foreach (FriendData f in role.Friends)
            {
                list.Add(FriendEntry(role, f));
            }
            conn.SendProto(142, list);
        }

        private void AddFriend(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int friendType = req.Int(3);
            RoleState other = GetRole(req.Int(1));
            if (null == other || other.Deleted)
            {
                other = FindRoleByChatName(req.Str(2));
            }
            FriendData ret = new FriendData();
            ret.FriendType = friendType;
            if (null == other || other == role)
            {
                ret.DbID = -10000;
                conn.SendProto(143, ret);
                return;
            }
            int count = 0;
            foreach (FriendData f in role.Friends)
            {
                if (f.OtherRoleID == other.RoleID)
                {
                    if (f.FriendType == friendType)
                    {
                        ret.DbID = -10002;
                        conn.SendProto(143, ret);
                        return;
                    }
                    // 换类型(如好友改为黑名单)
                    f.FriendType = friendType;
                    conn.SendProto(143, FriendEntry(role, f));
                    return;
                }
                if (f.FriendType == friendType)
                {
                    count++;
                }
            }
            if (count >= (friendType == 0 ? 50 : 20))
            {
                ret.DbID = -10001;
                conn.SendProto(143, ret);
                return;
            }
            FriendData added = new FriendData();
            added.DbID = _NextFriendDbID++;
            added.OtherRoleID = other.RoleID;
            added.FriendType = friendType;
            role.Friends.Add(added);
            conn.SendProto(143, FriendEntry(role, added));
        }

        private void RemoveFriend(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            long dbID = req.Long(1);
            for (int i = 0; i < role.Friends.Count; i++)
            {
                if (role.Friends[i].DbID == dbID)
                {
                    role.Friends.RemoveAt(i);
                    conn.SendFields(144, dbID, role.RoleID, 0);
                    return;
                }
            }
            conn.SendFields(144, dbID, role.RoleID, -1);
        }

        /// <summary>
        /// 上线/下线时告诉把他加为好友的在线的人(重新发好友列表)
        /// </summary>
        private void NotifyFriendsOfState(RoleState role)
        {
            foreach (RoleState r in OnlineRoles())
            {
                if (r == role)
                {
                    continue;
                }
                foreach (FriendData f in r.Friends)
                {
                    if (f.OtherRoleID == role.RoleID)
                    {
                        List<FriendData> list = new List<FriendData>();
                        foreach (FriendData g in r.Friends)
                        {
                            list.Add(FriendEntry(r, g));
                        }
                        r.Conn.SendProto(142, list);
                        break;
                    }
                }
            }
        }
    }
}
