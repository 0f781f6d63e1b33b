using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ActiveCodeCallBackStatusCode
    {
        CanShuCuoWu,
        QingQiuChao,
        YiJingShiYong,
        ChouShu,
        FuWuQiFenQu,
        JiHuoMaChaoShi,
        JiHuoMaBuDuimei,
        FenLeiWei7,
        YiJingShiYongGongGemail,
        LiPinMaYongJinChao,
        LiPinMaBuCunZai,
        LiPinMaCuoWu,
        Success
    }
}
