/*
 * Event arguments that carry one untyped value in Tag for handlers to cast.
 */
using System;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 带一个附加值的事件参数
    /// </summary>
    public class BaseEventArgs : EventArgs
    {
        public object Tag;
    }
}
