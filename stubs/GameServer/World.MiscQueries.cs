// 游戏服务器的替身(stand-in for the game's servers): 玩的时候界面和活动卡片顺带问的杂项, 各回客户端处理时读的样子.
// 活动的一些信息(502 "RoleID:活动类型", 恶魔广场的信息界面问) -> JiQingHuiKuiData; 新手公告页(678 "RoleID", 完成了第一个主线
// 任务的角色每次进地图时问) -> 公告的内容, 每个角色只一次(以后不回); 罗兰城主的龙塔(705 "RoleID", 没有战盟的角色打开战盟时问) -> LuoLanChengZhanLongTaOwnerData;
// 庆功宴(733 "RoleID", 活动界面的罗兰盛宴卡片问) -> "有宴会:不提示举办:档次": 今天的罗兰盛宴(World.CastleWar.cs)和它的档次(卡片的
// 前往去它的地点), 没有宴会时档次 0, 城主战盟的首领提示举办; 王者战场的活动页(1194 "RoleID", 战盟战场卡片问) -> KingOfBattlePageInfo: 没有开(UnOpen), 没报名;
// 恶魔广场的排名(30034 "RoleID") -> 1915 List<ArenaBattleRankData>: 同一活动地图上的角色按积分排;
// 运营H5活动(30110 "RoleID", 进跨服地图时问) -> 1370 YunYingActivityH5Data: 没有运营活动(空表).
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 新手公告页已经给过
        /// </summary>
        public bool NewPlayerNoticeShown = false;
    }

    public partial class World
    {
        private void RegisterMiscQueries()
        {
            On(502, (conn, req) => conn.SendProto(502, new JiQingHuiKuiData()));
            On(678, NewPlayerNotice);
            On(733, QingGongYanOpen);
            On(1194, KingOfBattlePage);
            On(TCPGameServerCmds.CMD_DAIMON_RANKLIST, DaimonRankList);
            On(TCPGameServerCmds.CMD_SPR_YUNYING_H5_ISSHOW, (conn, req) => conn.SendProto(1370, new YunYingActivityH5Data { listActivityH5Data = new List<ActivityH5Data>() }));
        }

        private void NewPlayerNotice(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role && !role.NewPlayerNoticeShown)
            {
                role.NewPlayerNoticeShown = true;
                conn.Send(678, string.Format("欢迎来到{0}", ZoneName));
            }
        }

        private void QingGongYanOpen(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null != role)
            {
                GleeFeast feast = TodaysGleeFeast();
                Guild g;
                bool holder = null == feast && _Guilds.TryGetValue(_CastleLordBHID, out g) && g.LeaderRoleID == role.RoleID;
                conn.SendFields(733, null != feast ? 1 : 0, holder ? 0 : 1, null != feast ? feast.Type : 0);
            }
        }

        private void KingOfBattlePage(ClientConnection conn, Request req)
        {
            if (null != Self(conn, req))
            {
                conn.SendProto(1194, new KingOfBattlePageInfo { states = (int)KingOfBattleGameStates.UnOpen, OtherTeamName = string.Empty });
            }
        }

        /// <summary>
        /// 活动地图上的角色按积分(上次结束时的)从高到低
        /// </summary>
        private void DaimonRankList(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            List<RoleState> roles = RolesInMap(role.Data.MapCode, null);
            roles.Sort((a, b) => b.ActivityScore - a.ActivityScore);
            List<ArenaBattleRankData> list = new List<ArenaBattleRankData>();
            for (int i = 0; i < roles.Count; i++)
            {
                RoleData d = roles[i].Data;
                list.Add(new ArenaBattleRankData { RoleId = d.RoleID, RoleName = d.RoleName, Rank = i + 1, Score = roles[i].ActivityScore, Occupation = d.Occupation });
            }
            conn.SendProto(1915, list);
        }
    }
}
