/*
 * Carries one hint's message, goods ID, count and type; Msg starts empty rather than null.
 */
using System;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 一条排队显示的获得物品提示
    /// </summary>
    public class HintTextdata
    {
        public string Msg = string.Empty;
        public int GoodsID;
        public int Count;
        public int HintType;
    }
}
