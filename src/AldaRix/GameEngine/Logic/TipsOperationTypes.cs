using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum TipsOperationTypes
    {
        Close,
        Peidai,
        Xiexia,
        Jiagong,
        Chushou,
        Fangru,
        Quhui,
        TouBao,
        CheckPet,
        UsePet,
        CuiHui,
        JiaoYiShuoGouMai,
        ShangJia,
        Goumai,
        HeCheng,
        OtherStallGouMai,
        Caifen,
        CMax
    }
}
