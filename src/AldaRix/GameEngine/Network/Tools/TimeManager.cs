/*
 * Reads the local clock and corrects it by a stored server offset. The offset is set elsewhere
 * during time sync. GetCorrectDateTime and GetCorrectLocalTime subtract the offset, and
 * GetTimeStamp uses the raw clock; the last two count from MyDateTime.Before1970Ticks.
 */
using System;

namespace AldaRix.GameEngine.Network.Tools
{
    /// <summary>
    /// 与服务器对时后的时间
    /// </summary>
    public static class TimeManager
    {
        /// <summary>
        /// 本地时间减服务器时间(Ticks), 对时(SYNC_TIME)时设置
        /// </summary>
        public static long LocalTimeSubServerTime = 0;

        /// <summary>
        /// 按服务器校正后的当前时间
        /// </summary>
        public static DateTime GetCorrectDateTime()
        {
            return new DateTime(MyDateTime.Now().Ticks - LocalTimeSubServerTime);
        }

        /// <summary>
        /// 按服务器校正后的当前时间, 1970年起的毫秒数
        /// </summary>
        public static long GetCorrectLocalTime()
        {
            // Ticks are DateTime units of 100 ns, so dividing by 10000 gives milliseconds; an
            // offset of 50,000,000 ticks shifts the result by 5000 ms.
            return (MyDateTime.Now().Ticks - LocalTimeSubServerTime - MyDateTime.Before1970Ticks) / 10000;
        }

        /// <summary>
        /// 本地时间, 1970年起的秒数
        /// </summary>
        public static long GetTimeStamp()
        {
            // There is no server correction here, and dividing by 10,000,000 ticks gives whole
            // seconds, truncated.
            return (MyDateTime.Now().Ticks - MyDateTime.Before1970Ticks) / 10000000;
        }
    }
}
