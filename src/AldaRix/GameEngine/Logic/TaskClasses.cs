using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum TaskClasses
    {
        WuZiCaiJi,
        ZhiXian,
        Main,
        MainTask,
        DailyTask,
        PanelComplete,
        ActivityTask,
        ShenYuanShangJin,
        ZhanMengDaily,
        RePeat,
        Zhuanshen
    }
}
