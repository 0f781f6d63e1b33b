// 游戏服务器的替身(stand-in for the game's servers): 深渊争霸(跨服活动组 44, 活动表里它那一行的 HuoDongMap 是领地的地图).
// 领地读自 Config/ShenYuanZhengBa.xml (ID, MapLevel 领地等级 LingDiLevel) 和 Config/ZhengBaInfo.xml (同 ID 的 Max_people 人数上限).
// 只有 C 级的领地可以争夺.
// 争霸地图(30082 "RoleID") -> 10255 KFLDMapSimpleData: 每块领地, 争夺中(KFLDState 1), 占领它的战盟; 上次占领的最高等级 0.
// 领地信息(30083 "RoleID:领地ID") -> 10256 KFLDFightInfoRes: 没有战盟 KFLDSERVERRES_NOTOWNBH, 不能争夺的领地
//   KFLDSERVERRES_NOTATTLD; 可以时 KFLDFightInfo: 夺得旗帜的战盟和角色, 夺旗的时刻(毫秒), 领地里的人数和本战盟的人数.
// 进入领地(30084 "RoleID:领地ID") -> 10257 "结果"(同上, 人满了 KFLDSERVERRES_NUM), 成功时换到领地的地图.
// 在领地里(到了地图和杀了怪物时, 见 World.ActivityPanels.cs): 地图上的第一个怪物是旗帜, 杀了它的角色的战盟夺得旗帜;
//   领地里的每个人收到 10260 KFLDSceneSimpleInfo (领地, 夺旗的战盟和时刻, 人数, 本战盟的人数), 这个角色还收到
//   10261 KFLDQiZhiPos 旗帜的位置.
// 控制台的 "end 角色名 win|lose" 结束角色所在领地的争霸: 胜时角色的战盟, 负时夺得旗帜的别的战盟(没有时没有人)占领领地;
//   领地里的每个人收到 10259 KFLDJieSuanData (胜负, 按杀怪数的排名, 占领的战盟, 占位的战功和绑钻, 都给了角色).
// 专属奖励(30085 "RoleID") -> 10258 KFLDAwardData: 角色的战盟占领的每块领地和它的物品(没有战盟 KFLDSERVERRES_NOTOWNBH).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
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

        /// <summary>
        /// 各领地的占领者(争霸结束时胜了的战盟), 按领地ID
        /// </summary>
        private Dictionary<int, LingDiFlag> _LingDiOwners = new Dictionary<int, LingDiFlag>();

        private void RegisterShenYuanZhengBa()
        {
            Tables.LoadLingDis();
            On(TCPGameServerCmds.CMD_KFLD_GET_MAP_INFO, KFLDMapInfo);
            On(TCPGameServerCmds.CMD_KFLD_GET_LINGDI_INFO, KFLDLingDiInfo);
            On(TCPGameServerCmds.CMD_KFLD_ENTER_LINGDI, KFLDEnterLingDi);
            On(TCPGameServerCmds.CMD_KFLD_GET_AWARD_INFO, KFLDAwardInfo);
            _Enders.Add(EndShenYuanZhengBa);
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
                LingDiFlag owner;
                if (_LingDiOwners.TryGetValue(ld.ID, out owner))
                {
                    item.WinBangHuiID = owner.BangHuiID;
                    item.WinBangHuiName = owner.BangHuiName;
                    item.WinServerID = ZoneID;
                }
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

        /// <summary>
        /// 争霸结束(控制台的 end): 胜了的战盟占领领地, 领地里的每个人收到结算和奖励; 角色不在领地里时 false
        /// </summary>
        private bool EndShenYuanZhengBa(RoleState role, bool win)
        {
            if (ShenYuanZhengBaTeam != role.ActivityTeam || role.Data.MapCode != role.ActivityMap)
            {
                return false;
            }
            LingDiFlag owner;
            _LingDiFlags.TryGetValue(role.LingDiID, out owner);
            if (win)
            {
                owner = new LingDiFlag { BangHuiID = role.Data.Faction, BangHuiName = role.Data.BHName, RoleName = role.Data.RoleName };
            }
            else if (null != owner && owner.BangHuiID == role.Data.Faction)
            {
                owner = null;
            }
            _LingDiFlags.Remove(role.LingDiID);
            _LingDiOwners.Remove(role.LingDiID);
            if (null != owner)
            {
                _LingDiOwners[role.LingDiID] = owner;
            }
            List<RoleState> roles = RolesInLingDi(role.LingDiID);
            roles.Sort((a, b) => CopyKillCount(b, 0) - CopyKillCount(a, 0));
            List<KFLDJieSuanRankItem> ranks = new List<KFLDJieSuanRankItem>();
            foreach (RoleState r in roles)
            {
                ranks.Add(new KFLDJieSuanRankItem { Rank = ranks.Count + 1, RoleName = r.Data.RoleName, BHName = r.Data.BHName, KillNum = CopyKillCount(r, 0), ServerID = ZoneID, RoleID = r.RoleID });
            }
            for (int i = 0; i < roles.Count; i++)
            {
                RoleState r = roles[i];
                KFLDJieSuanData data = new KFLDJieSuanData();
                data.Win = null != owner && owner.BangHuiID == r.Data.Faction ? 1 : 0;
                data.JieSuanRank = ranks;
                data.ServerID = ZoneID;
                data.WinBangHuiName = null != owner ? owner.BangHuiName : string.Empty;
                data.Rank = i + 1;
                data.KillNum = ranks[i].KillNum;
                // 占位的奖励: 胜负的战功和绑钻, 每杀一个怪多 10 战功
                data.AddBangGong = (1 == data.Win ? 100 : 20) + 10 * data.KillNum;
                data.AddBindZuan = 1 == data.Win ? 50 : 10;
                data.AddGoods = new List<GoodsData>();
                data.LingDiId = role.LingDiID;
                r.Data.BangGong += data.AddBangGong;
                r.Conn.SendFields(317, r.RoleID, r.Data.BangGong);
                r.Data.Gold += data.AddBindZuan;
                SendGold(r);
                r.Conn.SendProto(10259, data);
            }
            return true;
        }

        /// <summary>
        /// 专属奖励: 角色的战盟占领的每块领地的物品(占位: 药水 1001, 领地等级 × 5 个)
        /// </summary>
        private void KFLDAwardInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            KFLDAwardData data = new KFLDAwardData();
            data.resultCode = (int)(role.Data.Faction <= 0 ? KFLDErrorCode.KFLDSERVERRES_NOTOWNBH : KFLDErrorCode.KFLDERROR_SUCC);
            data.awardDict = new Dictionary<int, List<GoodsData>>();
            foreach (KeyValuePair<int, LingDiFlag> kv in _LingDiOwners)
            {
                if (role.Data.Faction > 0 && kv.Value.BangHuiID == role.Data.Faction)
                {
                    data.awardDict[kv.Key] = new List<GoodsData> { new GoodsData { GoodsID = 1001, GCount = Tables.LingDis[kv.Key].Level * 5 } };
                }
            }
            conn.SendProto(10258, data);
        }
    }
}
