/*
 * Index of the HuaYuanHaoGan role common-use int parameter, fixed at slot 24.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum RoleCommonUseIntParamIndexes
    {
        // 没有行给出数值，取不与行里下标重叠的值 (见 RoleCommonUseIntParamsIndexs)
        HuaYuanHaoGan = 24
    }
}
