using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum BuffStatus
    {
        XuanYun,
        DingShen,
        JianSu,
        FangZhu,
        ChuanDao,
        None,
        JiaoXie,
        JinYan,
        MianShang,
        YinShen,
        HuiMing,
        Fighting,
        VIPTeQuanTry
    }
}
