/*
 * Tower types with explicit values 60 and 65, so reordering the members does not change them.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 爬塔的类型 (ShengTianTaUILogic/ActivityItemSTT 60, ActivityItemZSSL 65)
    /// </summary>
    public enum TowerTypes
    {
        ShengTianTa = 60,
        ZhuShenShengLian = 65
    }
}
