// 游戏服务器的替身(stand-in for the game's servers): 深渊争霸(跨服活动组 44, 活动表里它那一行的 HuoDongMap 是领地的地图).
// 领地读自 Config/ShenYuanZhengBa.xml (ID, MapLevel 领地等级 LingDiLevel) 和 Config/ZhengBaInfo.xml (同 ID 的 Max_people 人数上限).
// 还没有哪个战盟占领过领地(替身没有争霸的结算), 所以只有 C 级的领地可以争夺.
// 争霸地图(30082 "RoleID") -> 10255 KFLDMapSimpleData: 每块领地, 争夺中(KFLDState 1), 没有占领者; 上次占领的最高等级 0.
// 领地信息(30083 "RoleID:领地ID") -> 10256 KFLDFightInfoRes: 没有战盟 KFLDSERVERRES_NOTOWNBH, 不能争夺的领地
//   KFLDSERVERRES_NOTATTLD; 可以时 KFLDFightInfo: 夺得旗帜的战盟和角色, 夺旗的时刻(毫秒), 领地里的人数和本战盟的人数.
// 进入领地(30084 "RoleID:领地ID") -> 10257 "结果"(同上, 人满了 KFLDSERVERRES_NUM), 成功时换到领地的地图.
// 在领地里(到了地图和杀了怪物时, 见 World.ActivityPanels.cs): 地图上的第一个怪物是旗帜, 杀了它的角色的战盟夺得旗帜;
//   领地里的每个人收到 10260 KFLDSceneSimpleInfo (领地, 夺旗的战盟和时刻, 人数, 本战盟的人数), 这个角色还收到
//   10261 KFLDQiZhiPos 旗帜的位置.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public class LingDiInfo
    {
        public int ID;
        public int Level;
        public int MaxPeople;
    }

    /// <summary>
    /// 领地的旗帜: 夺得它的战盟和角色, 夺旗的时刻(1970年起的毫秒)
    /// </summary>
    public class LingDiFlag
    {
        public int BangHuiID;
        public string BangHuiName;
        public string RoleName;
        public long TakeTick;
    }

    public partial class Tables
    {
        public Dictionary<int, LingDiInfo> LingDis = new Dictionary<int, LingDiInfo>();

        public void LoadLingDis()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ShenYuanZhengBa.xml")))
            {
                LingDiInfo ld = new LingDiInfo();
                ld.ID = Int(x, "ID");
                ld.Level = Int(x, "MapLevel");
                LingDis[ld.ID] = ld;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "ZhengBaInfo.xml")))
            {
                LingDiInfo ld;
                if (LingDis.TryGetValue(Int(x, "ID"), out ld))
                {
                    ld.MaxPeople = Int(x, "Max_people");
                }
            }
        }
    }

    public partial class RoleState
    {
        /// <summary>
        /// 进入的深渊争霸领地
        /// </summary>
        public int LingDiID;
    }

    public partial class World
    {
        public const int ShenYuanZhengBaTeam = 44;

        /// <summary>
        /// 各领地的旗帜, 按领地ID(没有人夺得时没有)
        /// </summary>
        private Dictionary<int, LingDiFlag> _LingDiFlags = new Dictionary<int, LingDiFlag>();

        private void RegisterShenYuanZhengBa()
        {
            Tables.LoadLingDis();
            On(30082, KFLDMapInfo);
            On(30083, KFLDLingDiInfo);
            On(30084, KFLDEnterLingDi);
        }

        private void KFLDMapInfo(ClientConnection conn, Request req)
        {
            if (null == Self(conn, req))
            {
                return;
            }
            KFLDMapSimpleData data = new KFLDMapSimpleData();
            data.MapItemInfos = new Dictionary<int, KFLDMapItem>();
            foreach (LingDiInfo ld in Tables.LingDis.Values)
            {
                KFLDMapItem item = new KFLDMapItem();
                item.LingDiID = ld.ID;
                item.KFLDState = 1;
                data.MapItemInfos[ld.ID] = item;
            }
            conn.SendProto(10255, data);
        }

        /// <summary>
        /// 角色能不能争夺这块领地: 要有战盟, 领地是 C 级
        /// </summary>
        private static KFLDErrorCode LingDiCheck(RoleState role, LingDiInfo ld)
        {
            if (role.Data.Faction <= 0)
            {
                return KFLDErrorCode.KFLDSERVERRES_NOTOWNBH;
            }
            if (null == ld || ld.Level != (int)LingDiLevel.LEVEL_C)
            {
                return KFLDErrorCode.KFLDSERVERRES_NOTATTLD;
            }
            return KFLDErrorCode.KFLDERROR_SUCC;
        }

        /// <summary>
        /// 在这块领地里的角色
        /// </summary>
        private List<RoleState> RolesInLingDi(int lingDiID)
        {
            List<RoleState> list = new List<RoleState>();
            ActivityInfo a = Tables.ActivityOfTeam(ShenYuanZhengBaTeam);
            if (null != a)
            {
                foreach (RoleState r in RolesInMap(a.Map, null))
                {
                    if (ShenYuanZhengBaTeam == r.ActivityTeam && r.LingDiID == lingDiID)
                    {
                        list.Add(r);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 领地里战盟 bangHuiID 的人数
        /// </summary>
        private int BangHuiNumInLingDi(List<RoleState> roles, int bangHuiID)
        {
            int num = 0;
            foreach (RoleState r in roles)
            {
                num += r.Data.Faction == bangHuiID ? 1 : 0;
            }
            return num;
        }

        private void KFLDLingDiInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            LingDiInfo ld;
            Tables.LingDis.TryGetValue(req.Int(1), out ld);
            KFLDFightInfoRes res = new KFLDFightInfoRes();
            res.Res = (int)LingDiCheck(role, ld);
            if (res.Res == (int)KFLDErrorCode.KFLDERROR_SUCC)
            {
                List<RoleState> roles = RolesInLingDi(ld.ID);
                LingDiFlag flag;
                _LingDiFlags.TryGetValue(ld.ID, out flag);
                res.FightInfo = new KFLDFightInfo();
                res.FightInfo.LingDiID = ld.ID;
                res.FightInfo.BangHuiName = null != flag ? flag.BangHuiName : string.Empty;
                res.FightInfo.ServerID = null != flag ? ZoneID : 0;
                res.FightInfo.RoleName = null != flag ? flag.RoleName : string.Empty;
                res.FightInfo.takeTick = null != flag ? flag.TakeTick : 0;
                res.FightInfo.CurrentNum = roles.Count;
                res.FightInfo.MinNum = BangHuiNumInLingDi(roles, role.Data.Faction);
            }
            conn.SendProto(10256, res);
        }

        private void KFLDEnterLingDi(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            LingDiInfo ld;
            Tables.LingDis.TryGetValue(req.Int(1), out ld);
            KFLDErrorCode result = LingDiCheck(role, ld);
            if (KFLDErrorCode.KFLDERROR_SUCC == result && RolesInLingDi(ld.ID).Count >= ld.MaxPeople)
            {
                result = KFLDErrorCode.KFLDSERVERRES_NUM;
            }
            conn.SendFields(10257, (int)result);
            if (KFLDErrorCode.KFLDERROR_SUCC == result)
            {
                role.LingDiID = ld.ID;
                EnterActivityMap(role, ShenYuanZhengBaTeam, false);
            }
        }

        /// <summary>
        /// 领地里: 刚杀了旗帜(地图上的第一个怪物)的角色的战盟夺得它; 发给领地里每个人场景信息, 给这个角色旗帜的位置
        /// </summary>
        private void SendLingDiScene(RoleState role)
        {
            MapInfo map;
            if (!Tables.Maps.TryGetValue(role.Data.MapCode, out map) || map.Monsters.Count == 0)
            {
                return;
            }
            LingDiFlag flag;
            _LingDiFlags.TryGetValue(role.LingDiID, out flag);
            if (role.CopyLastKill == map.Monsters[0][0] && (null == flag || flag.BangHuiID != role.Data.Faction))
            {
                flag = new LingDiFlag();
                flag.BangHuiID = role.Data.Faction;
                flag.BangHuiName = role.Data.BHName;
                flag.RoleName = role.Data.RoleName;
                flag.TakeTick = DateTimeOffset.Now.ToUnixTimeMilliseconds();
                _LingDiFlags[role.LingDiID] = flag;
            }
            List<RoleState> roles = RolesInLingDi(role.LingDiID);
            foreach (RoleState r in roles)
            {
                KFLDSceneSimpleInfo info = new KFLDSceneSimpleInfo();
                info.LingDiID = role.LingDiID;
                info.BangHuiName = null != flag ? flag.BangHuiName : string.Empty;
                info.takeTick = null != flag ? flag.TakeTick : 0;
                info.CurrentNum = roles.Count;
                info.MyNum = BangHuiNumInLingDi(roles, r.Data.Faction);
                r.Conn.SendProto(10260, info);
            }
            role.Conn.SendProto(10261, new KFLDQiZhiPos { Id = role.LingDiID, PosX = map.Monsters[0][1], PosY = map.Monsters[0][2] });
        }
    }
}
