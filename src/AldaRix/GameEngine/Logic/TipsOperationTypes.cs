using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 物品提示上的操作，作为 DPSelectedItemEventArgs.IDType 交给图标 (GGoodTips.Fashion 只转 1..17)。行里给出的：
    /// 0 关闭，5 放入、6 取回 (ChuanChenLogic)，8 购买 (KuaFuStoreUILogic: IDType == 8 是购买)；
    /// GEquipTips.CompareAndPets 把 Close 与 TouBao 之间的操作(商城的装备也在那里买)以及 CheckPet、UsePet、CuiHui 转给图标，
    /// 交易所购买和上架另有分支，所以在 TouBao 之后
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
        Goumai = 8,
        TouBao,
        CheckPet,
        UsePet,
        CuiHui,
        ShangJia,
        JiaoYiShuoGouMai,
        HeCheng,
        OtherStallGouMai,
        Caifen,
        CMax
    }
}
