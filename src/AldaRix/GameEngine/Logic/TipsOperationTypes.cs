using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 物品提示上的操作，作为 DPSelectedItemEventArgs.IDType 交给图标 (GGoodTips.5 只转 1..17)。行里给出的：
    /// 0 关闭，5 放入、6 取回 (ChuanChenLogic)，8 购买 (KuaFuStoreUILogic: IDType == 8 是购买)，12 上架 (GoodIconTip)；
    /// GEquipTips.7 把 Close 与 TouBao 之间的操作转给图标
    /// </summary>
    public enum TipsOperationTypes
    {
        Close = 0,
        Peidai = 1,
        Xiexia = 2,
        Jiagong = 3,
        Chushou = 4,
        Fangru = 5,
        Quhui = 6,
        TouBao = 7,
        Goumai = 8,
        CheckPet = 9,
        UsePet = 10,
        CuiHui = 11,
        ShangJia = 12,
        JiaoYiShuoGouMai = 13,
        HeCheng = 14,
        OtherStallGouMai = 15,
        Caifen = 16,
        CMax = 17
    }
}
