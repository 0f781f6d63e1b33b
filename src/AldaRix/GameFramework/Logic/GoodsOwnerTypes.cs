using System;
using System.Collections.Generic;

namespace AldaRix.GameFramework.Logic
{
    public enum GoodsOwnerTypes
    {
        MingWenQiangHuaRight,
        SysGifts,
        OtherRole,
        packBag,
        JiaoYiShuo,
        mallSale,
        NPCSale,
        OtherOnSale,
        SelfPet,
        ChatGoods,
        Lianlu,
        AllOthersOnSale,
        FallGoods,
        SelfStall,
        None,
        ZhanMengZhiHuan,
        Own,
        SelfOnSale,
        Exchange,
        LianLuChuanChen,
        DaTianShi,
        HunQi,
        MingWenRight,
        YuansuBag,
        YuanSuBody,
        MingWenLeft,
        MingWenHuiShouLeft,
        MingWenHuiShouRight,
        SelfBag,
        SelfFashionSystemNoEquip,
        SelfFashionSystemEquip,
        Guide
    }
}
