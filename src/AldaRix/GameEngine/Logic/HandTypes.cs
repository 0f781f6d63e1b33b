/*
 * Hand kinds, numbered 0 to 6 in declaration order, with None as 0.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum HandTypes
    {
        None,
        YouShou,
        Hand_Left,
        Hand_Right,
        Both_Hand,
        ZuoShou,
        ShuangShou
    }
}
