/*
 * Holds the bit count and one display name per excellence property. The name list is built once,
 * when the class is first used, by running MakeNames over all Max indexes.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 卓越属性的下标（GoodsData.ExcellenceInfo 的位）与显示名
    /// </summary>
    public static class ZhuoyuePropIndexes
    {
        public const int Max = 32;

        /// <summary>
        /// 各位的显示名：“卓越属性+序号”
        /// </summary>
        public static List<string> ZhuoyuePropIndexChineseNames = MakeNames();

        private static List<string> MakeNames()
        {
            List<string> names = new List<string>();
            for (int i = 0; i < Max; i++)
            {
                // Names are one-based: index 0 gives 卓越属性1 and index 31 gives 卓越属性32.
                names.Add("卓越属性" + (i + 1));
            }

            return names;
        }
    }
}
