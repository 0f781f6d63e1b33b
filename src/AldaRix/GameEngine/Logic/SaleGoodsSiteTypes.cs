/*
 * Sale goods site kinds; only 账号灵晶仓库, value 0, is declared.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum SaleGoodsSiteTypes
    {
        账号灵晶仓库
    }
}
