/*
 * Event data and the matching handler delegate for a goods pack notification, carrying only the
 * pack's AutoID.
 */
using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 点到地上的物品包裹: AutoID 是包裹的编号
    /// </summary>
    public class GoodsPackNotifyEventArgs : EventArgs
    {
        public int AutoID;
    }

    public delegate void GoodsPackNotifyEventHandler(object sender, GoodsPackNotifyEventArgs e);
}
