// 游戏服务器的替身(stand-in for the game's servers): 报名匹配的组队战 铁血炼狱(活动组 1009; 王者峡谷即冰火战场, 龙战见
// World.Activities.cs, 同样的报名和信息). 信息(1928) "RoleID" -> "上次积分:最高积分:本服最高者:本服最高分:今天剩余次数:是否已报名:
// 报名时间"; 报名(30096) "RoleID:报名(1)或取消(0):0" -> 1927 "结果(BingHuo_Error):时间", 报名即匹配成功, 进入活动表里这个活动的
// HuoDongMap (次数按 FuBen.xml 同号的行记, 用完时 NoTimes); 到了战场发开战倒计时(1931 秒数), 结束(控制台 end)发 1932 IronBloodResultData.
using AldaRix.GameEngine.Network;

namespace GameServer
{
    public partial class World
    {
        public const int TieXueLuJingTeam = 1009;

        private void RegisterTeamBattles()
        {
            On(TCPGameServerCmds.CMD_SPR_IRONBLOOD_QUERY_POINT_INFO, (conn, req) => SendBattleInfo(conn, req, TieXueLuJingTeam, (int)TCPGameServerCmds.CMD_SPR_IRONBLOOD_QUERY_POINT_INFO));
            On(TCPGameServerCmds.CMD_SPR_IRONBLOOD_SINGUP, (conn, req) => BattleSignUp(conn, req, TieXueLuJingTeam, 1927));
        }
    }
}
