// 游戏服务器的替身(stand-in for the game's servers): 好友.
// GETFRIENDS(142): "RoleID:SerchType", 回复List<FriendData>(在线状态取自当前连接).
// ONEKEYFINDFRIEND(556): "RoleID:来源:名字", 回复SearchFriendData: 来源为搜索(好友/宿敌/屏蔽)时是名字相同的角色,
//     推荐/一键征友时是不在自己名单里的在线角色.
// ADDFRIEND(143): "RoleID:OtherRoleID:OtherRoleName:FriendType[:DbID]". 屏蔽(1)和宿敌(2)直接加, 回复FriendData
//     (DbID -10000找不到这个人, -10001名单满, -10002已经在名单中); 已在名单中的换类型. 好友(0)要对方同意:
//     对方的申请列表里加上自己并发给对方(1513), 回复FRIEND_REQUEST_RESULT(1516) "10"(请求已发出)或"错误码:对方名字"
//     (4对方不在线, 7已经申请过); 对方已经申请加自己时直接成为好友.
// 申请列表(1513): "RoleID", 回复List<FriendapplyProperty>.
// 处理申请(CMD_SPR_TRANSLATE_FRIEND, FriendTranslate): nOpType 0同意 1拒绝, 回复1907 FriendTranslateResult
//     (nResult 10成功, 8没有选人, 3自己名单满); 申请人收到1516 "1:名字"(同意, 并收到新的好友列表)或"0:名字"(拒绝).
// REMOVEFRIEND(144): "RoleID:DbID", 回复"DbID:RoleID:结果".
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using Share.Protocol;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 申请加自己为好友、还没有处理的人
        /// </summary>
        public List<FriendapplyProperty> FriendApplies = new List<FriendapplyProperty>();
    }

    public partial class World
    {
        public const int MaxFriends = 50;
        public const int MaxShieldsOrEnemies = 20;
        private int _NextFriendDbID = 1;

        private void RegisterFriends()
        {
            On(142, GetFriends);
            On(143, AddFriend);
            On(144, RemoveFriend);
            On(556, SearchFriend);
            On(1513, FriendApplyList);
            On(TCPGameServerCmds.CMD_SPR_TRANSLATE_FRIEND, TranslateFriend);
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

        private List<FriendData> FriendList(RoleState role)
        {
            List<FriendData> list = new List<FriendData>();
            foreach (FriendData f in role.Friends)
            {
                list.Add(FriendEntry(role, f));
            }
            return list;
        }

        private FriendData FindFriend(RoleState role, int otherRoleID)
        {
            foreach (FriendData f in role.Friends)
            {
                if (f.OtherRoleID == otherRoleID)
                {
                    return f;
                }
            }
            return null;
        }

        private int CountFriends(RoleState role, int friendType)
        {
            int count = 0;
            foreach (FriendData f in role.Friends)
            {
                if (f.FriendType == friendType)
                {
                    count++;
                }
            }
            return count;
        }

        private static int MaxOfType(int friendType)
        {
            return friendType == 0 ? MaxFriends : MaxShieldsOrEnemies;
        }

        private void GetFriends(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            conn.SendProto(142, FriendList(role));
        }

        private void SearchFriend(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            FriendsSearchResultDataSource source = (FriendsSearchResultDataSource)req.Int(1);
            string name = req.Rest(2);
            SearchFriendData data = new SearchFriendData();
            data.FriendDataList = new List<FriendData>();
            foreach (RoleState r in _Roles.Values)
            {
                if (r == role || r.Deleted)
                {
                    continue;
                }
                bool match;
                if (source == FriendsSearchResultDataSource.Recommend || source == FriendsSearchResultDataSource.OneKeyFriends)
                {
                    match = r.Online && null == FindFriend(role, r.RoleID);
                }
                else
                {
                    match = r == FindRoleByChatName(name);
                }
                if (match)
                {
                    FriendData f = new FriendData();
                    f.OtherRoleID = r.RoleID;
                    data.FriendDataList.Add(FriendEntry(role, f));
                }
            }
            conn.SendProto(556, data);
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
            FriendData old = FindFriend(role, other.RoleID);
            if (null != old)
            {
                if (old.FriendType == friendType)
                {
                    ret.DbID = -10002;
                    conn.SendProto(143, ret);
                    return;
                }
                // 换类型(如好友改为黑名单)
                old.FriendType = friendType;
                conn.SendProto(143, FriendEntry(role, old));
                return;
            }
            if (CountFriends(role, friendType) >= MaxOfType(friendType))
            {
                ret.DbID = -10001;
                conn.SendProto(143, ret);
                return;
            }
            if (friendType != 0)
            {
                conn.SendProto(143, FriendEntry(role, NewFriend(role, other, friendType)));
                return;
            }

            // 加好友: 对方已经申请加自己时直接成为好友, 否则请对方同意
            if (RemoveApply(role, other.RoleID))
            {
                MakeFriends(role, other);
                conn.SendFields(1516, (int)FriendRequestResultCode.FRRC_PASS, other.Data.RoleName);
                SendFriendApplies(role);
                return;
            }
            if (!other.Online)
            {
                conn.SendFields(1516, (int)FriendRequestResultCode.FRRC_OTHER_NOT_ONLINE, other.Data.RoleName);
                return;
            }
            foreach (FriendapplyProperty a in other.FriendApplies)
            {
                if (a.applicant_roleid == role.RoleID)
                {
                    conn.SendFields(1516, (int)FriendRequestResultCode.FRRC_REPEAT_REQUEST, other.Data.RoleName);
                    return;
                }
            }
            FriendapplyProperty apply = new FriendapplyProperty();
            apply.apply_datetime = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            apply.applicant_roleid = role.RoleID;
            apply.applicant_rolename = role.Data.RoleName;
            apply.applicant_occ = role.Data.Occupation;
            apply.applicant_level = role.Data.Level;
            apply.applicant_fight = role.Data.CombatForce;
            other.FriendApplies.Add(apply);
            SendFriendApplies(other);
            conn.SendFields(1516, (int)FriendRequestResultCode.FRRC_OK);
        }

        private FriendData NewFriend(RoleState role, RoleState other, int friendType)
        {
            FriendData added = new FriendData();
            added.DbID = _NextFriendDbID++;
            added.OtherRoleID = other.RoleID;
            added.FriendType = friendType;
            role.Friends.Add(added);
            return added;
        }

        /// <summary>
        /// 两人互为好友(已有的屏蔽/宿敌改为好友), 在线的一方收到新的好友列表
        /// </summary>
        private void MakeFriends(RoleState a, RoleState b)
        {
            RoleState[] pair = new RoleState[] { a, b };
            for (int i = 0; i < 2; i++)
            {
                RoleState owner = pair[i];
                RoleState other = pair[1 - i];
                FriendData f = FindFriend(owner, other.RoleID);
                if (null == f)
                {
                    NewFriend(owner, other, 0);
                }
                else
                {
                    f.FriendType = 0;
                }
                if (owner.Online)
                {
                    owner.Conn.SendProto(142, FriendList(owner));
                }
            }
        }

        private bool RemoveApply(RoleState role, int applicantRoleID)
        {
            for (int i = 0; i < role.FriendApplies.Count; i++)
            {
                if (role.FriendApplies[i].applicant_roleid == applicantRoleID)
                {
                    role.FriendApplies.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        private void SendFriendApplies(RoleState role)
        {
            if (role.Online)
            {
                role.Conn.SendProto(1513, new List<FriendapplyProperty>(role.FriendApplies));
            }
        }

        private void FriendApplyList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                SendFriendApplies(role);
            }
        }

        private void TranslateFriend(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            FriendTranslate data = req.Proto<FriendTranslate>();
            if (null == role || null == data)
            {
                return;
            }
            FriendTranslateResult ret = new FriendTranslateResult();
            ret.nOpType = data.nOpType;
            ret.strTargetName = string.Empty;
            if (null == data.nTargetRoleIDs || data.nTargetRoleIDs.Count == 0)
            {
                ret.nResult = (int)FriendRequestResultCode.FRRC_NO_SELECT_FRIEND;
                conn.SendProto(1907, ret);
                return;
            }
            ret.nResult = (int)FriendRequestResultCode.FRRC_OK;
            foreach (int applicantID in data.nTargetRoleIDs)
            {
                RoleState applicant = GetRole(applicantID);
                if (null == applicant || !RemoveApply(role, applicantID))
                {
                    continue;
                }
                ret.strTargetName = applicant.Data.RoleName;
                if (data.nOpType != 0)
                {
                    if (applicant.Online)
                    {
                        applicant.Conn.SendFields(1516, (int)FriendRequestResultCode.FRRC_REFUSE, role.Data.RoleName);
                    }
                    continue;
                }
                if (CountFriends(role, 0) >= MaxFriends)
                {
                    ret.nResult = (int)FriendRequestResultCode.FRRC_MY_FRIEND_LIMIT;
                    break;
                }
                if (CountFriends(applicant, 0) >= MaxFriends)
                {
                    if (applicant.Online)
                    {
                        applicant.Conn.SendFields(1516, (int)FriendRequestResultCode.FRRC_MY_FRIEND_LIMIT, role.Data.RoleName);
                    }
                    continue;
                }
                MakeFriends(role, applicant);
                if (applicant.Online)
                {
                    applicant.Conn.SendFields(1516, (int)FriendRequestResultCode.FRRC_PASS, role.Data.RoleName);
                }
            }
            conn.SendProto(1907, ret);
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
                if (r != role && null != FindFriend(r, role.RoleID))
                {
                    r.Conn.SendProto(142, FriendList(r));
                }
            }
        }
    }
}
