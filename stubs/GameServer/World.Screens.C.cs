// 游戏服务器的替身(stand-in for the game's servers): 主界面入口打开的界面要的数据. 竞技场:
// JINGJI_DETAIL(579) "RoleID:类型", 回复JingJiDetailData: 自己的名次(AwardRank, 第一次打开竞技场时
// 排在最后)和上次领名次奖励的日子(lastRewardTime, 没有领过为0), 可以挑战的对手(见 World.Arena.cs); 接着推送今天的挑战次数.
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 上次领竞技场名次奖励的日子
        /// </summary>
        public int JingJiLastRewardDay = 0;
    }

    public partial class World
    {
        /// <summary>
        /// 竞技场的名次: 角色ID, 第一名在前
        /// </summary>
        public List<int> JingJiRanks = new List<int>();

        private void RegisterScreensC()
        {
            On(TCPGameServerCmds.CMD_SPR_JINGJI_DETAIL, JingJiDetail);
        }

        private void JingJiDetail(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            if (!JingJiRanks.Contains(role.RoleID))
            {
                JingJiRanks.Add(role.RoleID);
            }
            JingJiDetailData data = new JingJiDetailData();
            data.AwardRank = JingJiRanks.IndexOf(role.RoleID) + 1;
            data.lastRewardTime = role.JingJiLastRewardDay;
            data.beChallengerData = JingJiChallengers(role);
            conn.SendProto((int)TCPGameServerCmds.CMD_SPR_JINGJI_DETAIL, data);
            SendJingJiTimes(role);
        }
    }
}
