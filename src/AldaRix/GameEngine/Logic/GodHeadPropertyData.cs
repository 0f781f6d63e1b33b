/*
 * One attribute entry for a god head: the property id, its value, and the battle force that entry
 * contributes.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public class GodHeadPropertyData
    {
        public int PropertyId;

        public float PropertyValue;

        /// <summary>
        /// 这条属性的战力
        /// </summary>
        public float BattleForce;
    }
}
