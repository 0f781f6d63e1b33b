/*
 * Tracks connection failures and turns them into a wait before the next login attempt.
 * ProcessSockect, fed by socket events, resets the state on a successful connect and calls
 * OnFailed on a failure or disconnect, which moves m_CanConnectTime forward. GetConnectLeftTime
 * reads that time back. Both paths take m_Lock because they run on different threads.
 */
using System;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// 连接失败后的等待: 每次连不上(或被断开), 下次登录前要等的时间翻倍 (BaseWaitSeconds 起, 最多
    /// MaxWaitSeconds); 连上后清零. 连接事件来自网络线程, 所以用系统时间并加锁.
    /// </summary>
    public class ConnectStrategy
    {
        public const float BaseWaitSeconds = 2f;
        public const float MaxWaitSeconds = 60f;

        private static ConnectStrategy s_Instance;

        private readonly object m_Lock = new object();
        private int m_FailedTimes = 0;
        /// <summary>
        /// MinValue means no wait: it is always in the past, so the left time comes out as 0.
        /// </summary>
        private DateTime m_CanConnectTime = DateTime.MinValue;

        public static ConnectStrategy Instance
        {
            get
            {
                if (null == s_Instance)
                {
                    s_Instance = new ConnectStrategy();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// 还要等多少秒才能再连, 不用等时为0
        /// </summary>
        public float GetConnectLeftTime()
        {
            lock (m_Lock)
            {
                double left = (m_CanConnectTime - DateTime.UtcNow).TotalSeconds;
                return left > 0 ? (float)left : 0f;
            }
        }

        /// <summary>
        /// TCPClient.SocketConnect 的处理: 记下连接的成败
        /// </summary>
        public void ProcessSockect(object sender, MUSocketConnectEventArgs e)
        {
            if (null == e)
            {
                return;
            }
            lock (m_Lock)
            {
                switch ((EnumSocketType)e.NetSocketType)
                {
                    case EnumSocketType.Connect:
                        // Any Connect event whose Error is not exactly "Success", such as a
                        // timeout message, counts as a failure.
                        if (e.Error == "Success")
                        {
                            m_FailedTimes = 0;
                            m_CanConnectTime = DateTime.MinValue;
                        }
                        else
                        {
                            OnFailed();
                        }
                        break;
                    case EnumSocketType.ConnectFailed:
                    case EnumSocketType.Disconnect:
                        OnFailed();
                        break;
                }
            }
        }

        /// <summary>
        /// Has no lock of its own and is only called from ProcessSockect while m_Lock is held.
        /// </summary>
        private void OnFailed()
        {
            m_FailedTimes++;
            // Failures 1 to 6 give waits of 2, 4, 8, 16, 32 and 64 seconds, and the last is
            // clipped to 60. The Min keeps the exponent at 10 or less, so Pow stays at 2048 or
            // below however many failures pile up.
            double wait = BaseWaitSeconds * Math.Pow(2, Math.Min(m_FailedTimes - 1, 10));
            if (wait > MaxWaitSeconds)
            {
                wait = MaxWaitSeconds;
            }
            m_CanConnectTime = DateTime.UtcNow.AddSeconds(wait);
        }
    }
}
