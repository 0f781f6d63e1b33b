// 游戏服务器的替身(stand-in for the game's servers): 穿脱装备. 穿上/脱下走物品的MOD_GOODS
// (World.Goods.cs 的 ModGoods: 1穿上, 2脱下), 穿上要本职业且等级够(Good.xml 的 ToOccupation, ToLevel);
// 穿脱之后重算属性再发(GETATTRIB2 111): 身上装备的 EquipProps (下标同 ExtProp) 加到二级属性上.
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Server.Data;

namespace GameServer
{
    public partial class Tables
    {
        /// <summary>
        /// 物品ID -> 穿戴要的等级
        /// </summary>
        public Dictionary<int, int> EquipLevels = new Dictionary<int, int>();

        /// <summary>
        /// 物品ID -> 装备的基础属性(EquipProps, 下标同 ExtProp)
        /// </summary>
        public Dictionary<int, double[]> EquipProps = new Dictionary<int, double[]>();

        public void LoadEquips()
        {
            foreach (XElement x in Elements(Path.Combine(ResDir, "Config", "Good.xml")))
            {
                string props = Str(x, "EquipProps");
                if (string.IsNullOrEmpty(props))
                {
                    continue;
                }
                string[] fields = props.Split(',');
                double[] values = new double[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    double.TryParse(fields[i], out values[i]);
                }
                EquipProps[Int(x, "ID")] = values;
                EquipLevels[Int(x, "ID")] = Int(x, "ToLevel");
            }
        }
    }

    public partial class World
    {
        private void RegisterEquip()
        {
            Tables.LoadEquips();
        }

        /// <summary>
        /// 能穿上吗: 本职业(或不限职业)的装备, 等级够
        /// </summary>
        private bool CanWear(RoleState role, GoodsInfo info)
        {
            int level;
            Tables.EquipLevels.TryGetValue(info.ID, out level);
            return (info.ToOccupation < 0 || info.ToOccupation == role.Data.Occupation) && role.Data.Level >= level;
        }

        /// <summary>
        /// 身上装备的基础属性加到二级属性上
        /// </summary>
        private void AddEquipProps(RoleState role, Dictionary<int, double> props)
        {
            foreach (GoodsData g in role.Data.GoodsDataList)
            {
                double[] values;
                if (g.Using <= 0 || !Tables.EquipProps.TryGetValue(g.GoodsID, out values))
                {
                    continue;
                }
                for (int i = 0; i < values.Length; i++)
                {
                    if (values[i] != 0)
                    {
                        double value;
                        props.TryGetValue(i, out value);
                        props[i] = value + values[i];
                    }
                }
            }
        }
    }
}
