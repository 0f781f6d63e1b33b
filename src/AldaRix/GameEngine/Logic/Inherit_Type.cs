/*
 * Each member is one bit, so a combination like QiangHua | Gem is 9, and None (0) means nothing
 * carries over.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 换装备时可以传承的内容（按位组合）
    /// </summary>
    [Flags]
    public enum Inherit_Type
    {
        None = 0,
        QiangHua = 1,
        ZhuiJia = 2,
        JingLian = 4,
        Gem = 8,
        JueXing = 16,
    }
}
