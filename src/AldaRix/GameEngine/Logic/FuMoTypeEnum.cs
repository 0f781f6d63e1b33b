/*
 * Explicit values PROP 1 and SKILL 2. No member is 0, so default(FuMoTypeEnum) matches neither.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum FuMoTypeEnum
    {
        // GoodsManager.Attributes: FuMoType == 1 是附魔属性
        PROP = 1,
        SKILL = 2
    }
}
