// 游戏服务器的替身(stand-in for the game's servers): 战盟日常任务(Task.xml 的 TaskClass 7)和它的分享.
// 战盟管理员给的(NEWTASK 110, World.Tasks.cs): 在战盟里、身上没有、今天做的(角色通用参数44)没到 SystemParams
// ZhanMengRiChangTimes 次时才给, 都是精英(Quality 2: 任务栏显示分享按钮); 交了时参数44加一. 领来的分享是普通的(Quality 0).
// 分享(1435) "RoleID:任务DbID" -> "结果:任务DbID"(0成功, 3没有这个战盟日常任务或没有战盟, 7这个任务已分享过);
// 成功时战盟在线的其他成员收到分享的列表(1436 List<BangHuiDailyTaskShareData>: 没领走的、不是自己的、自己没清除的).
// 领取(1437) "RoleID:分享ID" -> "结果:分享ID"(0成功: 任务给自己(110), 分享没了, 其他成员再收到1436; 3分享已没了,
// 4自己已有战盟日常任务, 8今天的战盟日常已做满 SystemParams ZhanMengRiChangTimes 次(角色通用参数44)).
// 清除(1438) "RoleID" -> "0": 现有的分享不再发给自己.
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public class GuildTaskShare
    {
        public long ShareID;
        public int TaskID;
        public RoleState Role;
        public DateTime Time;
    }

    public partial class Guild
    {
        /// <summary>
        /// 成员分享的、还没人领的战盟日常任务
        /// </summary>
        public List<GuildTaskShare> TaskShares = new List<GuildTaskShare>();
    }

    public partial class RoleState
    {
        /// <summary>
        /// 清除了的分享
        /// </summary>
        public HashSet<long> ClearedTaskShares = new HashSet<long>();
    }

    public partial class World
    {
        private const int ZhanMengDailyTaskClass = 7;
        private const int ZhanMengRiChangTimesIndex = 44;
        private const int GuildDailyTaskQuality = 2;
        private long _NextTaskShareID = 1;

        private void RegisterGuildTasks()
        {
            On(1435, ShareGuildTask);
            On(1437, TakeGuildTaskShare);
            On(1438, ClearGuildTaskShares);
        }

        /// <summary>
        /// 角色的战盟日常任务, 没有时为null
        /// </summary>
        private TaskData GuildDailyTask(RoleState role, int dbID)
        {
            foreach (TaskData t in role.Data.TaskDataList)
            {
                TaskInfo info = Tables.GetTask(t.DoingTaskID);
                if (null != info && info.TaskClass == ZhanMengDailyTaskClass && (dbID <= 0 || t.DbID == dbID))
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// 能接战盟日常: 在战盟里, 今天做的没到 ZhanMengRiChangTimes 次
        /// </summary>
        private bool CanTakeGuildDailyTask(RoleState role)
        {
            return null != GuildOf(role) && RoleParam(role, ZhanMengRiChangTimesIndex) < Tables.GetParamInt("ZhanMengRiChangTimes", 0);
        }

        /// <summary>
        /// 战盟在线的成员(除了自己)收到给他们看的分享
        /// </summary>
        private void SendGuildTaskShares(Guild g)
        {
            foreach (int id in g.Members.Keys)
            {
                RoleState member = GetRole(id);
                if (null == member || !member.Online)
                {
                    continue;
                }
                List<BangHuiDailyTaskShareData> list = new List<BangHuiDailyTaskShareData>();
                foreach (GuildTaskShare share in g.TaskShares)
                {
                    if (share.Role != member && !member.ClearedTaskShares.Contains(share.ShareID))
                    {
                        BangHuiDailyTaskShareData d = new BangHuiDailyTaskShareData();
                        d.ShareID = share.ShareID;
                        d.ShareTime = share.Time;
                        d.TaskID = share.TaskID;
                        d.RoleName = share.Role.Data.RoleName;
                        list.Add(d);
                    }
                }
                member.Conn.SendProto(1436, list);
            }
        }

        private void ShareGuildTask(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            Guild g = GuildOf(role);
            TaskData t = GuildDailyTask(role, req.Int(1));
            if (null == g || null == t)
            {
                conn.SendFields(1435, 3, req.Int(1));
                return;
            }
            if (t.ShareTimes > 0)
            {
                conn.SendFields(1435, 7, t.DbID);
                return;
            }
            t.ShareTimes = 1;
            GuildTaskShare share = new GuildTaskShare();
            share.ShareID = _NextTaskShareID++;
            share.TaskID = t.DoingTaskID;
            share.Role = role;
            share.Time = DateTime.Now;
            g.TaskShares.Add(share);
            conn.SendFields(1435, 0, t.DbID);
            SendGuildTaskShares(g);
        }

        private void TakeGuildTaskShare(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            Guild g = GuildOf(role);
            GuildTaskShare share = null;
            if (null != g)
            {
                foreach (GuildTaskShare one in g.TaskShares)
                {
                    if (one.ShareID == req.Long(1) && one.Role != role)
                    {
                        share = one;
                    }
                }
            }
            int result = 0;
            if (null == share)
            {
                result = 3;
            }
            else if (null != GuildDailyTask(role, 0))
            {
                result = 4;
            }
            else if (!CanTakeGuildDailyTask(role))
            {
                result = 8;
            }
            conn.SendFields(1437, result, req.Long(1));
            if (result == 0)
            {
                g.TaskShares.Remove(share);
                conn.SendProto(110, AddTask(role, share.TaskID));
                SendGuildTaskShares(g);
            }
        }

        private void ClearGuildTaskShares(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            Guild g = GuildOf(role);
            if (null != g)
            {
                foreach (GuildTaskShare share in g.TaskShares)
                {
                    role.ClearedTaskShares.Add(share.ShareID);
                }
            }
            conn.SendFields(1438, 0);
        }
    }
}
