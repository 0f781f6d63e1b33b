/*
 * One quick-bar slot made of a type and an ID; the parameterless constructor leaves it as type 0
 * with ID -1.
 */
using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 主界面快捷栏的一格: 类型(技能或物品)和ID
    /// </summary>
    public class QuickKeyItem
    {
        /// <summary>
        /// 0: 技能, 1: 物品
        /// </summary>
        public int Type = 0;

        public int ID = -1;

        public QuickKeyItem()
        {
        }

        public QuickKeyItem(int type, int id)
        {
            Type = type;
            ID = id;
        }
    }
}
