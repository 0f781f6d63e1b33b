/*
 * Fixes the extended-property indexes used for equipment and builds two parallel tables of length
 * Max: display names and percent flags. Both tables are indexed by the same property index, so
 * valid indexes run from 0 to 118. The names are built once when the type initializes. Every slot
 * first gets a generic label, then the known indexes are overwritten.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 装备扩展属性的下标（共 119 项）：1 单独成项，3 到 10 为（最小, 最大）成对的项，11 起为单项
    /// </summary>
    public static class ExtPropIndexes
    {
        // GoodsManager.Attributes 的战力计算：equipFields[7]/[8] WarriorAttack，[9]/[10] MasterAttack，[47]/[48] SaGodAttack
        public const int WarriorAttackMin = 7;
        public const int WarriorAttackMax = 8;
        public const int SaGodAttackMin = 47;
        public const int SaGodAttackMax = 48;
        public const int MasterAttackMin = 9;
        public const int MasterAttackMax = 10;

        /// <summary>
        /// This is the table length, not a valid index; the highest index is 118.
        /// </summary>
        public const int Max = 119;

        /// <summary>
        /// 各下标的显示名，没有单独名字的项显示为“属性+下标”
        /// </summary>
        public static string[] ExtPropIndexChineseNames = MakeNames();

        /// <summary>
        /// 各下标的值是否按百分比显示（1 是，0 否）
        /// </summary>
        public static List<int> ExtPropIndexPercents = new List<int>(new int[Max]);

        private static string[] MakeNames()
        {
            string[] names = new string[Max];
            for (int i = 0; i < Max; i++)
            {
                // For example, index 20 becomes "属性20" unless it is overwritten below.
                names[i] = "属性" + i;
            }

            // 与角色属性同一套下标 (DataStatistics.ReportData_1, Global.GetCurrentRolePropOutGuoShi 第 4 级)
            names[3] = "最小物理防御";
            names[4] = "最大物理防御";
            names[5] = "最小魔法防御";
            names[6] = "最大魔法防御";
            names[7] = "最小物理攻击";
            names[8] = "最大物理攻击";
            names[9] = "最小魔法攻击";
            names[10] = "最大魔法攻击";
            names[13] = "生命上限";
            names[47] = "最小神圣攻击";
            names[48] = "最大神圣攻击";

            return names;
        }
    }
}
