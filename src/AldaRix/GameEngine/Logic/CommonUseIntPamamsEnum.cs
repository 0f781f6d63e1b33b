using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum CommonUseIntPamamsEnum
    {
        VIPTryHint = 23,
        // 战盟日常次数：ActivityItemZMRC 读参数 44，与系统参数 ZhanMengRiChangTimes 相比
        ZhanMengRiChangTimes = 44
    }
}
