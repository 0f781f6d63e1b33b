/*
 * Main-thread timers polled by a static driver. Constructing a timer registers it. Start arms it
 * with a due time one Interval after now in real time. ExecuteTimers, called once per frame,
 * copies the registry and calls Update on each timer, and Update fires Tick at most once per call.
 * Stop only disables a timer, which stays registered and can still be found by name; Dispose
 * removes it and drops its handler. An exception from one Tick is logged and does not stop the
 * others.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 定时器事件的参数
    /// </summary>
    public class DispatcherTimerEventArgs : EventArgs
    {
        /// <summary>
        /// 定时器启动后的触发次数
        /// </summary>
        public int TickCount;
    }

    /// <summary>
    /// Update passes a DispatcherTimerEventArgs, so handlers cast e to read TickCount.
    /// </summary>
    public delegate void DispatcherTimerEventHandler(object sender, EventArgs e);

    /// <summary>
    /// 主线程上的定时器: Start后每隔Interval触发一次Tick, 直到Stop或Dispose.
    /// 由DispatcherTimerDriver每帧检查(MainGame.Update中调用), 同名的定时器可以用DispatcherTimerDriver.GetTimer取到.
    /// </summary>
    public class DispatcherTimer
    {
        private string m_Name;
        private bool m_IsEnabled = false;
        private float m_NextTickTime = 0f;
        private int m_TickCount = 0;

        /// <summary>
        /// 触发的间隔
        /// </summary>
        public TimeSpan Interval = TimeSpan.FromSeconds(1);

        /// <summary>
        /// 触发时执行
        /// </summary>
        public DispatcherTimerEventHandler Tick = null;

        /// <summary>
        /// 附加的数据
        /// </summary>
        public object Tag = null;

        public DispatcherTimer(string name)
        {
            m_Name = name ?? string.Empty;
            // Registered at once, so GetTimer finds the timer even before Start.
            DispatcherTimerDriver.AddTimer(this);
        }

        public string Name
        {
            get { return m_Name; }
        }

        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set
            {
                if (value)
                {
                    Start();
                }
                else
                {
                    Stop();
                }
            }
        }

        public void Start()
        {
            m_IsEnabled = true;
            // Restarting resets the count, so the first Tick after any Start reports 1.
            m_TickCount = 0;
            // Uses realtimeSinceStartup, which Time.timeScale does not affect, so timers keep
            // running while game time is paused.
            m_NextTickTime = Time.realtimeSinceStartup + (float)Interval.TotalSeconds;
            // Registers the timer again after Dispose or ClearAll; AddTimer skips a timer that is
            // already listed.
            DispatcherTimerDriver.AddTimer(this);
        }

        public void Stop()
        {
            m_IsEnabled = false;
        }

        /// <summary>
        /// 停止并从DispatcherTimerDriver中去掉
        /// </summary>
        public void Dispose()
        {
            m_IsEnabled = false;
            Tick = null;
            DispatcherTimerDriver.RemoveTimer(this);
        }

        /// <summary>
        /// 到时间时触发一次Tick
        /// </summary>
        internal void Update(float now)
        {
            if (!m_IsEnabled || now < m_NextTickTime)
            {
                return;
            }
            // A zero or negative Interval is treated as 1 ms.
            float interval = Math.Max(0.001f, (float)Interval.TotalSeconds);
            // Keeps the schedule's phase. With interval 1 s, due at 10.0 and a frame at 10.3, the
            // next due time is 11.0. After a stall to 13.5 it becomes 13.5, so the next frame
            // fires once more and the schedule then runs from 14.5 without replaying the missed
            // ticks.
            m_NextTickTime = Math.Max(m_NextTickTime + interval, now);
            m_TickCount++;
            // Copied before the call because a handler may Dispose the timer, which clears Tick.
            DispatcherTimerEventHandler tick = Tick;
            if (null != tick)
            {
                DispatcherTimerEventArgs e = new DispatcherTimerEventArgs();
                e.TickCount = m_TickCount;
                tick(this, e);
            }
        }
    }

    /// <summary>
    /// 所有DispatcherTimer: 按名字登记, 每帧触发到时间的定时器
    /// </summary>
    public static class DispatcherTimerDriver
    {
        /// <summary>
        /// Every registered timer, in registration order.
        /// </summary>
        private static List<DispatcherTimer> s_Timers = new List<DispatcherTimer>();
        /// <summary>
        /// Per-frame copy of s_Timers, so handlers can add or dispose timers during a pass; timers
        /// added during a pass wait until the next frame.
        /// </summary>
        private static List<DispatcherTimer> s_Running = new List<DispatcherTimer>();

        internal static void AddTimer(DispatcherTimer timer)
        {
            if (!s_Timers.Contains(timer))
            {
                s_Timers.Add(timer);
            }
        }

        internal static void RemoveTimer(DispatcherTimer timer)
        {
            s_Timers.Remove(timer);
        }

        /// <summary>
        /// 名字为name的定时器, 没有时为null
        /// </summary>
        public static DispatcherTimer GetTimer(string name)
        {
            for (int i = 0; i < s_Timers.Count; i++)
            {
                // Names need not be unique, because AddTimer compares references, so the earliest
                // registered timer with the name wins.
                if (s_Timers[i].Name == name)
                {
                    return s_Timers[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 停止并去掉所有定时器(退出游戏时)
        /// </summary>
        public static void ClearAll()
        {
            for (int i = 0; i < s_Timers.Count; i++)
            {
                // Handlers are kept, so a cleared timer that is started again registers itself and
                // fires as before.
                s_Timers[i].Stop();
            }
            s_Timers.Clear();
        }

        /// <summary>
        /// 触发到时间的定时器, 每帧调用一次
        /// </summary>
        public static void ExecuteTimers()
        {
            float now = Time.realtimeSinceStartup;
            s_Running.Clear();
            s_Running.AddRange(s_Timers);
            for (int i = 0; i < s_Running.Count; i++)
            {
                try
                {
                    // A timer disposed earlier in the same pass is still called, but Update
                    // returns at once because Dispose cleared IsEnabled.
                    s_Running[i].Update(now);
                }
                catch (Exception ex)
                {
                    MUDebug.LogException(ex);
                }
            }
            s_Running.Clear();
        }
    }
}
