using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ExPropsIndex
    {
        // 属性下标 (同 ExtProp / ExtPropIndexes)：最大物攻 8、最大魔攻 10、第三种攻击 (SaGodAttack) 的最大值 48、
        // 最大物防 4、最大魔防 6、命中 19、闪避 18、生命上限 13
        MaxWPa = 8,
        MaxMA = 10,
        MaxTA = 48,
        MaxWDef = 4,
        MaxMD = 6,
        Hit = 19,
        Avoid = 18,
        MaxLife = 13
    }
}
