// 游戏服务器的替身(stand-in for the game's servers): 入口界面的角色界面和饰品界面要的数据.
// GETATTRIB2(111): 进入游戏时推送主角的属性(EquipPropsData: 力量, 智力, 敏捷, 体力, 战斗力, 以及
// 按 src/Res/Config/PointToShuXing.xml (每职业一行: 每点一级属性加多少二级属性, 与客户端同读) 算出的二级属性,
// 生命上限为角色的 MaxLifeV); 升级时再发(World.Tasks.cs 的 SendLevel), 加点页的可用点数随之更新.
// 战斗力: 每项二级属性(含身上装备的)除以 src/Res/Config/CombatForceInfo.xml 里这一项的系数(ID 为属性下标,
// 与客户端算物品战力的 GoodsManager.GetGoodsDataZhanLiByWear 同读), 加起来取整; 进入游戏和属性每次变化时重算.
// CMD_CTOS_OrnamentSys_GetOranmentInfoInPlayer(30086): 饰品界面打开时, 回复3264
// (SOrnamentSys_OranmentInfoPlayer: 角色的饰品栏位).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>
        /// 四项一级属性(新角色各20)
        /// </summary>
        public int Strength = 20;
        public int Intelligence = 20;
        public int Dexterity = 20;
        public int Constitution = 20;
    }

    public partial class Tables
    {
        /// <summary>
        /// 职业 -> 四项一级属性(力量, 智力, 敏捷, 体力)各自每点加的二级属性
        /// </summary>
        public Dictionary<int, Dictionary<string, float>[]> PointToShuXings = new Dictionary<int, Dictionary<string, float>[]>();

        /// <summary>
        /// 属性下标 -> 战力系数
        /// </summary>
        public Dictionary<int, double> CombatForceInfos = new Dictionary<int, double>();

        public void LoadPointToShuXing()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "PointToShuXing.xml")))
            {
                string[] columns = { "Strength", "Intelligence", "Agile", "Vigor" };
                Dictionary<string, float>[] row = new Dictionary<string, float>[columns.Length];
                for (int i = 0; i < columns.Length; i++)
                {
                    row[i] = UIHelper.GetSplitDicStr(Str(x, columns[i]), '|', ',');
                }
                PointToShuXings[Int(x, "Occupation")] = row;
            }
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "CombatForceInfo.xml")))
            {
                CombatForceInfos[Int(x, "ID")] = double.Parse(Str(x, "Value"), CultureInfo.InvariantCulture);
            }
        }
    }

    public partial class World
    {
        /// <summary>
        /// 表里的二级属性名 -> 属性(其值即RoleTip的ID, 客户端按它读DicProperty)
        /// </summary>
        private static readonly Dictionary<string, ExtProp> ErJiProps = new Dictionary<string, ExtProp>()
        {
            { "MinAttack", ExtProp.PhysicAttackMin }, { "MaxAttack", ExtProp.PhysicAttackMax },
            { "MinMAttack", ExtProp.MagicAttackMin }, { "MaxMAttack", ExtProp.MagicAttackMax },
            { "MinDefense", ExtProp.PhysicDefenceMin }, { "MaxDefense", ExtProp.PhysicDefenceMax },
            { "MinMDefense", ExtProp.MagicDefenceMin }, { "MaxMDefense", ExtProp.MagicDefenceMax },
            { "Dodge", ExtProp.Dodge }, { "HitV", ExtProp.HitV },
        };

        private void RegisterScreensA()
        {
            Tables.LoadPointToShuXing();
            On(TCPGameServerCmds.CMD_CTOS_OrnamentSys_GetOranmentInfoInPlayer, OranmentInfo);
        }

        /// <summary>
        /// 主角的属性(GETATTRIB2)
        /// </summary>
        private void SendAttribs(RoleState role)
        {
            EquipPropsData data = new EquipPropsData();
            data.Strength = role.Strength;
            data.Intelligence = role.Intelligence;
            data.Dexterity = role.Dexterity;
            data.Constitution = role.Constitution;
            SetPropPoints(role, data);
            data.DicProperty = RoleProps(role);
            role.Data.CombatForce = CombatForceOf(data.DicProperty);
            data.CombatForce = role.Data.CombatForce;
            // 生命上限(加点页读 DicProperty[13]): 同属性页的 MaxLifeV, 不算进战斗力
            data.DicProperty[(int)ExtProp.MaxLifeV] = role.Data.MaxLifeV;
            role.Conn.SendProto(111, data);
        }

        /// <summary>
        /// 战斗力: 每项二级属性除以它的系数, 加起来取整
        /// </summary>
        private int CombatForceOf(Dictionary<int, double> props)
        {
            double sum = 0;
            foreach (KeyValuePair<int, double> kv in props)
            {
                double weight;
                if (Tables.CombatForceInfos.TryGetValue(kv.Key, out weight) && weight != 0)
                {
                    sum += kv.Value / weight;
                }
            }
            return (int)Math.Round(sum);
        }

        /// <summary>
        /// 主角的二级属性: 一级属性按表换算, 加上身上的装备
        /// </summary>
        private Dictionary<int, double> RoleProps(RoleState role)
        {
            Dictionary<int, double> props = new Dictionary<int, double>();
            Dictionary<string, float>[] row;
            if (Tables.PointToShuXings.TryGetValue(role.Data.Occupation, out row))
            {
                int[] points = { role.Strength, role.Intelligence, role.Dexterity, role.Constitution };
                for (int i = 0; i < points.Length; i++)
                {
                    foreach (KeyValuePair<string, float> kv in row[i])
                    {
                        ExtProp prop;
                        if (ErJiProps.TryGetValue(kv.Key, out prop))
                        {
                            double value;
                            props.TryGetValue((int)prop, out value);
                            props[(int)prop] = value + points[i] * kv.Value;
                        }
                    }
                }
            }
            AddEquipProps(role, props);
            return props;
        }

        private void OranmentInfo(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            SOrnamentSys_OranmentInfoPlayer ret = new SOrnamentSys_OranmentInfoPlayer();
            ret.listHoleInfo = OrnamentHoleInfos(role);
            conn.SendProto(3264, ret);
        }
    }
}
