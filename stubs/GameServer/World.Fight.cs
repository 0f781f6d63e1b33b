// 游戏服务器的替身(stand-in for the game's servers): 地图上的战斗. 怪物的生命, 防御和经验读自 Monster.xml
// (MaxLifeV, Defense, Experience), 每张地图按 MapSettings/<地图>/Monsters.xml 摆放, 状态在内存中.
// MAGICCODE(122) protobuf SpriteMagicCodeData: 主角放技能, 转给同地图的其他人(他们的客户端播放施法);
//     目标(attackRoleID)是同地图活着的怪物时, 伤害 = 主角的攻击(职业的那一种, 同角色界面: 战士和刺客物理,
//     法师和弓箭手魔法; 最小最大的平均) * (1 + (技能等级 - 1) / 10) - 怪物的防御, 至少1;
//     同地图的人收到 INJURE(103) protobuf SpriteInjuredData(剩余生命). 生命到0时怪物死亡: 攻击者得怪物的经验
//     (World.Tasks.cs 的 AddExperience), 杀这种怪的任务(Task.xml TargetType1 1, TargetNPC1 为怪物ID)计数加一
//     (MODTASK 139), 同地图的人收到怪物离开(112 "怪物ID:精灵类型"); 死了 MonsterRebornSeconds 秒以后,
//     有人进入这张地图或在地图上攻击时重生(107 MonsterData). 怪物不还手. 副本和活动里杀的怪物另见 World.ActivityPanels.cs.
// AUTOFIGHT(183) "RoleID:挂机类型:1 开始/0 结束:技能或结束原因": 开始时回复 protobuf SCAutoFight(State 0, 同样的类型),
//     客户端自己找附近的怪打(发122); 结束不回复(回复会让客户端重新挂机).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using Server.Data;

namespace GameServer
{
    public class MonsterInfo
    {
        public int ID;
        public int Level;
        public int MaxLifeV;
        public int Defense;
        public int Experience;
    }

    public partial class Tables
    {
        /// <summary>
        /// 怪物ID -> 怪物表的一行
        /// </summary>
        public Dictionary<int, MonsterInfo> MonsterInfos = new Dictionary<int, MonsterInfo>();

        public void LoadMonsters()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Monster.xml")))
            {
                MonsterInfo m = new MonsterInfo();
                m.ID = Int(x, "ID");
                m.Level = Int(x, "MonsterLevel");
                m.MaxLifeV = Int(x, "MaxLifeV");
                m.Defense = Int(x, "Defense");
                m.Experience = Int(x, "Experience");
                MonsterInfos[m.ID] = m;
            }
        }
    }

    public partial class World
    {
        /// <summary>
        /// 任务目标类型: 杀怪
        /// </summary>
        public const int TaskTargetKillMonster = 1;

        /// <summary>
        /// 怪物死后多少秒重生
        /// </summary>
        public const int MonsterRebornSeconds = 5;

        /// <summary>
        /// 地图ID -> 地图上的怪物(下标同 Monsters.xml 的行)
        /// </summary>
        private Dictionary<int, List<MonsterData>> _MapMonsters = new Dictionary<int, List<MonsterData>>();

        /// <summary>
        /// 死了的怪物ID -> 死的时刻
        /// </summary>
        private Dictionary<int, DateTime> _MonsterDeaths = new Dictionary<int, DateTime>();

        private void RegisterFight()
        {
            Tables.LoadMonsters();
            On(122, MagicCode);
            On(183, AutoFight);
        }

        /// <summary>
        /// 地图上第 index 个怪物, 满生命
        /// </summary>
        private MonsterData NewMonster(MapInfo map, int index)
        {
            int[] m = map.Monsters[index];
            MonsterData md = new MonsterData();
            md.RoleID = MonsterIDBase + map.ID * 1000 + index;
            md.ExtensionID = m[0];
            md.PosX = m[1];
            md.PosY = m[2];
            md.MonsterType = (int)MonsterTypes.Noraml;
            string name;
            md.RoleName = Tables.MonsterNames.TryGetValue(m[0], out name) ? name : string.Empty;
            MonsterInfo info;
            if (Tables.MonsterInfos.TryGetValue(m[0], out info))
            {
                md.Level = info.Level;
                md.MonsterLevel = info.Level;
                md.MaxLifeV = info.MaxLifeV;
                md.LifeV = info.MaxLifeV;
            }
            return md;
        }

        /// <summary>
        /// 地图上的怪物(第一次用时按表摆上); 死够了时间的重生, 告诉地图上除 except 以外的人
        /// </summary>
        private List<MonsterData> MapMonsters(MapInfo map, RoleState except)
        {
            List<MonsterData> list;
            if (!_MapMonsters.TryGetValue(map.ID, out list))
            {
                list = new List<MonsterData>();
                for (int i = 0; i < map.Monsters.Count; i++)
                {
                    list.Add(NewMonster(map, i));
                }
                _MapMonsters[map.ID] = list;
            }
            for (int i = 0; i < list.Count; i++)
            {
                DateTime died;
                if (_MonsterDeaths.TryGetValue(list[i].RoleID, out died) && (DateTime.Now - died).TotalSeconds >= MonsterRebornSeconds)
                {
                    _MonsterDeaths.Remove(list[i].RoleID);
                    list[i] = NewMonster(map, i);
                    foreach (RoleState r in RolesInMap(map.ID, except))
                    {
                        r.Conn.SendProto(107, list[i]);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 主角的攻击: 职业的那一种(战士和刺客物理, 法师和弓箭手魔法)的最小最大攻击的平均
        /// </summary>
        private double RoleAttack(RoleState role)
        {
            Dictionary<int, double> props = RoleProps(role);
            int occupation = role.Data.Occupation;
            bool magic = occupation == (int)EPlayerOccu.EPlayer_Magic || occupation == (int)EPlayerOccu.EPlayer_Archer;
            double min, max;
            props.TryGetValue((int)(magic ? ExtProp.MagicAttackMin : ExtProp.PhysicAttackMin), out min);
            props.TryGetValue((int)(magic ? ExtProp.MagicAttackMax : ExtProp.PhysicAttackMax), out max);
            return (min + max) / 2;
        }

        private void MagicCode(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            SpriteMagicCodeData data = req.Proto<SpriteMagicCodeData>();
            MapInfo map;
            if (null == role || null == data || !Tables.Maps.TryGetValue(role.Data.MapCode, out map))
            {
                return;
            }
            data.roleID = role.RoleID;
            data.mapCode = map.ID;
            foreach (RoleState other in RolesInMap(map.ID, role))
            {
                other.Conn.SendProto(122, data);
            }

            MonsterData target = null;
            foreach (MonsterData md in MapMonsters(map, null))
            {
                if (md.RoleID == data.attackRoleID && md.LifeV > 0)
                {
                    target = md;
                }
            }
            MonsterInfo info;
            if (null == target || !Tables.MonsterInfos.TryGetValue(target.ExtensionID, out info))
            {
                return;
            }
            int skillLevel = 1;
            foreach (SkillData sd in role.Data.SkillDataList)
            {
                if (sd.SkillID == data.magicCode)
                {
                    skillLevel = sd.SkillLevel;
                }
            }
            int injure = Math.Max(1, (int)(RoleAttack(role) * (1 + (skillLevel - 1) / 10.0)) - info.Defense);
            target.LifeV = Math.Max(0, target.LifeV - injure);

            SpriteInjuredData hurt = new SpriteInjuredData();
            hurt.attackerRoleID = role.RoleID;
            hurt.injuredRoleID = target.RoleID;
            hurt.injure = injure;
            hurt.injuredRoleLife = (int)target.LifeV;
            hurt.attackerLevel = role.Data.Level;
            List<RoleState> seeing = RolesInMap(map.ID, null);
            foreach (RoleState r in seeing)
            {
                r.Conn.SendProto(103, hurt);
            }
            if (target.LifeV > 0)
            {
                return;
            }

            // 死了: 经验, 杀怪任务的计数, 从地图上去掉
            _MonsterDeaths[target.RoleID] = DateTime.Now;
            AddExperience(role, info.Experience);
            KilledInCopy(role, info);
            foreach (TaskData t in role.Data.TaskDataList)
            {
                TaskInfo task = Tables.GetTask(t.DoingTaskID);
                if (null != task && task.TargetType == TaskTargetKillMonster && task.TargetNPC == target.ExtensionID && t.DoingTaskVal1 < task.TargetNum)
                {
                    t.DoingTaskVal1++;
                    conn.SendFields(139, 1, t.DoingTaskID, t.DoingTaskVal1, t.DoingTaskVal2, t.DoingTaskFocus, t.Quality);
                }
            }
            foreach (RoleState r in seeing)
            {
                r.Conn.SendFields(112, target.RoleID, (int)GSpriteTypes.Monster);
            }
        }

        private void AutoFight(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role || 1 != req.Int(2))
            {
                return;
            }
            SCAutoFight ret = new SCAutoFight();
            ret.RoleID = role.RoleID;
            ret.FightType = req.Int(1);
            ret.State = 0;
            conn.SendProto(183, ret);
        }
    }
}
