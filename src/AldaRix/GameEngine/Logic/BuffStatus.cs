/*
 * Flags can be combined with | and tested with &. For example, XuanYun | JianSu is 1 + 4 = 5, and
 * 5 & DingShen (2) is 0.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 角色/怪物的 BuffStatus 按位记录的状态：NewBuffManager 用 "BuffStatus & (int)BuffStatus.X" 检查，
    /// "BuffStatus == 0" 为没有状态，所以每个状态占一位，按声明顺序
    /// </summary>
    public enum BuffStatus
    {
        None = 0,
        XuanYun = 1 << 0,
        DingShen = 1 << 1,
        JianSu = 1 << 2,
        FangZhu = 1 << 3,
        ChuanDao = 1 << 4,
        JiaoXie = 1 << 5,
        JinYan = 1 << 6,
        MianShang = 1 << 7,
        YinShen = 1 << 8,
        HuiMing = 1 << 9,
        Fighting = 1 << 10,
        /// <summary>
        /// The highest bit in use is 11 (2048). A new flag needs an unused power of two no higher
        /// than bit 31.
        /// </summary>
        VIPTeQuanTry = 1 << 11
    }
}
