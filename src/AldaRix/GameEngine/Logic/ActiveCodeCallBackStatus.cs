using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ActiveCodeCallBackStatus
    {
        LiBaoMaBuKeYong,
        QiTaRenZhengZaiXiao,
        FuWuQiCuoWu,
        GongNengWeiKaiQi,
        LingQuHuoDongLiWu,
        BeiBaoKongJiaMan
    }
}
