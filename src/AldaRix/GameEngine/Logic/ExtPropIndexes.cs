using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 装备扩展属性的下标（共 119 项）：1 单独成项，3 到 10 为（最小, 最大）成对的项，11 起为单项
    /// </summary>
    public static class ExtPropIndexes
    {
        public const int WarriorAttackMin = 5;
        public const int WarriorAttackMax = 6;
        public const int SaGodAttackMin = 7;
        public const int SaGodAttackMax = 8;
        public const int MasterAttackMin = 9;
        public const int MasterAttackMax = 10;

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
                names[i] = "属性" + i;
            }

            names[3] = "最小防御";
            names[4] = "最大防御";
            names[5] = "最小物理攻击";
            names[6] = "最大物理攻击";
            names[7] = "最小神圣攻击";
            names[8] = "最大神圣攻击";
            names[9] = "最小魔法攻击";
            names[10] = "最大魔法攻击";

            return names;
        }
    }
}
