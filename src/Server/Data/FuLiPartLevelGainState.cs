using System;
using System.Collections.Generic;

namespace Server.Data
{
    /// <summary>
    /// 等级礼包的状态, 按等级礼包页的排序(FuLiPartLevelItemData.CompareTo): 可领取, 未达成, 已领取
    /// </summary>
    public enum FuLiPartLevelGainState
    {
        CanGain,
        CanNotGain,
        Gained
    }
}
