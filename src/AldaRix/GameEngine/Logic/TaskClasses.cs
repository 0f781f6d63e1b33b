using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 任务类型 (TaskVO.TaskClass): 战盟日常 7、日常 8、物资采集 12、深渊赏金 13 (TaskBoxMiniUILogic 按这些编号查任务)
    /// </summary>
    public enum TaskClasses
    {
        Main = 0,
        ZhiXian = 1,
        MainTask = 2,
        PanelComplete = 3,
        ActivityTask = 4,
        RePeat = 5,
        Zhuanshen = 6,
        ZhanMengDaily = 7,
        DailyTask = 8,
        Reward = 9,         // 赏金任务 (在悬赏任务面板中显示)
        WuZiCaiJi = 12,
        ShenYuanShangJin = 13,

        Branch = ZhiXian,   // 支线
        Daily = DailyTask,  // 日常委派任务
    }
}
