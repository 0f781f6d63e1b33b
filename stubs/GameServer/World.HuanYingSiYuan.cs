// 游戏服务器的替身(stand-in for the game's servers): 幻影寺院(跨服活动; 活动表里按等级的那一行为活动组 8100, 它的 HuoDongMap
// 是战场, ActivityTime 每天的次数, 次数按 FuBen.xml 同号的行记). 信息(30046 "RoleID") -> 10216 "进入次数:今天胜利次数:是否已报名:
// 报名时间:最低等级:最高等级"; 报名(30044 "RoleID:报名(1)或取消(0):0") -> 10212 "结果(BingHuo_Error):时间", 报名即匹配成功, 进入
// 战场(同铁血炼狱, 次数用完时 NoTimes); 战场的信息(30047 "RoleID") -> 10217 HYSYCopyBattleInfo 双方的积分(自己在蓝方, 每杀一个怪
// 10 分) 和 10220 HYSYSelfBattleInfo 自己的积分和杀敌数, 杀怪时也发; 结束(控制台 end) 发 10218 HYSYResultData: 只有自己, 在蓝方.
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        public const int HuanYingSiYuanTeam = 8100;

        private void RegisterHuanYingSiYuan()
        {
            On(TCPGameServerCmds.CMD_SPR_HYSY_QUERY_UI_INFO, HuanYingSiYuanInfo);
            On(TCPGameServerCmds.CMD_SPR_HYSY_SINGUP, (conn, req) => BattleSignUp(conn, req, HuanYingSiYuanTeam, 10212));
            On(TCPGameServerCmds.CMD_SPR_HYSY_QUERY_BATTLE_INFO, (conn, req) => SendHuanYingSiYuanBattle(Self(conn, req)));
        }

        /// <summary>
        /// 战场的信息: 蓝方(这个角色的一方)的积分, 每杀一个怪 10 分, 红方 0; 自己的积分和杀敌数
        /// </summary>
        private void SendHuanYingSiYuanBattle(RoleState role)
        {
            if (null == role || HuanYingSiYuanTeam != role.ActivityTeam)
            {
                return;
            }
            int kills = CopyKillCount(role, 0);
            role.Conn.SendProto(10217, new HYSYCopyBattleInfo { nBlueScore = kills * 10, nRedScore = 0 });
            role.Conn.SendProto(10220, new HYSYSelfBattleInfo { nScore = kills * 10, nKillNum = kills });
        }

        private void HuanYingSiYuanInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            ActivityInfo a = Tables.ActivityOfTeam(HuanYingSiYuanTeam);
            if (null != role && null != a)
            {
                conn.SendFields(10216, ActivityEnterNum(role, HuanYingSiYuanTeam), 0, 0, 0, 1, 400);
            }
        }

        private static HYSYResultData HuanYingSiYuanResult(RoleState role, bool win)
        {
            HYSYResultInfo me = new HYSYResultInfo();
            me.nRoleID = role.RoleID;
            me.nResult = win ? 1 : 0;
            me.nAwardExp = win ? 1000 : 100;
            me.nAwardGoods = new List<KeyValuePair<int, int>>();
            me.nStrRoleName = role.Data.RoleName;
            me.nOccupation = role.Data.Occupation;
            HYSYResultData data = new HYSYResultData();
            data.nBlueResultList = new List<HYSYResultInfo>() { me };
            data.nRedResultList = new List<HYSYResultInfo>();
            data.nBlueTotalScore = win ? 100 : 0;
            data.nRedTotalScore = win ? 0 : 100;
            return data;
        }
    }
}
