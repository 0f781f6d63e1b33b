using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 四大属性在 Global.GetCurrentRoleProp 第 1、4、5、6 级的下标（力量、智力、敏捷、体质）
    /// </summary>
    public enum PropTypes
    {
        Str = 0,
        Int = 1,
        Dex = 2,
        Con = 3
    }
}
