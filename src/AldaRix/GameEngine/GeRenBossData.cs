/*
 * Plain holder that pairs a GeRenBossVO entry with its MonsterVO and an open flag; it contains no
 * logic.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine
{
    public class GeRenBossData
    {
        public GeRenBossVO data;

        public bool isOpen;

        public MonsterVO bossData;
    }
}
