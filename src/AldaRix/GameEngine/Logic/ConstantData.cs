using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class ConstantData
    {
        /// <summary>
        /// 副本难度：从 1（普通）起，到 4（炼狱）止，与 TeamManager 的四个难度名一一对应
        /// </summary>
        public enum FUBEN_LEVEL
        {
            FUBEN_NORMAL = 1,
            FUBEN_BERSERKER = 4,
        }
    }
}
