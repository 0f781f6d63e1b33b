/*
 * Provides the current local time and a shared, settable tick count marking the start of 1970.
 */
using System;

namespace AldaRix.GameEngine.Network.Tools
{
    /// <summary>
    /// 本地时间
    /// </summary>
    public static class MyDateTime
    {
        /// <summary>
        /// 1970年1月1日的Ticks(按地区可调整时区)
        /// </summary>
        public static long Before1970Ticks = new DateTime(1970, 1, 1, 8, 0, 0).Ticks;

        public static DateTime Now()
        {
            return DateTime.Now;
        }
    }
}
