// 游戏服务器的替身(stand-in for the game's servers): 女神赞美(活动列表的卡片). 祝福(1505 "RoleID") 回复"积分:今天赞美了的
// 次数:一天的次数"; 赞美(1504 "RoleID") 花 GoddessPraiseCost 钻石, 一天 GoddessPraiseTimes 次, 积分加 GoddessPraiseScore,
// 回复"结果:RoleID:排名:积分:今天的次数:排行为空:时间"(0 成功, 1 钻石不够, 2 今天的次数用完了); 排名按所有角色的积分.
using System;
using System.Collections.Generic;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 赞美女神的积分, 赞美的日子和那天的次数
        /// </summary>
        public int GoddessScore;
        public DateTime GoddessDay = DateTime.MinValue;
        public int GoddessTimes;
    }

    public partial class World
    {
        public const int GoddessPraiseCost = 10;
        public const int GoddessPraiseTimes = 2;
        public const int GoddessPraiseScore = 10;

        private void RegisterNvShen()
        {
            On(1505, GoddessBless);
            On(1504, GoddessPraise);
        }

        private int GoddessTimesToday(RoleState role)
        {
            return role.GoddessDay == DateTime.Today ? role.GoddessTimes : 0;
        }

        private void GoddessBless(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                conn.SendFields(1505, role.GoddessScore, GoddessTimesToday(role), GoddessPraiseTimes);
            }
        }

        private void GoddessPraise(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            int times = GoddessTimesToday(role);
            int status = 0;
            if (times >= GoddessPraiseTimes)
            {
                status = 2;
            }
            else if (role.Data.UserMoney < GoddessPraiseCost)
            {
                status = 1;
            }
            else
            {
                role.Data.UserMoney -= GoddessPraiseCost;
                SendUserMoney(role);
                role.GoddessScore += GoddessPraiseScore;
                role.GoddessDay = DateTime.Today;
                role.GoddessTimes = ++times;
            }
            int rank = 1;
            foreach (RoleState other in _Roles.Values)
            {
                if (other.GoddessScore > role.GoddessScore)
                {
                    rank++;
                }
            }
            conn.SendFields(1504, status, role.RoleID, rank, role.GoddessScore, times, role.GoddessScore > 0 ? 0 : 1, (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds);
        }
    }
}
