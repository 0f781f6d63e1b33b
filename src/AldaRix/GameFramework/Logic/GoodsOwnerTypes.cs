/*
 * Names who or where a goods tip is opened for; members take implicit values from 0 in declaration
 * order.
 */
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
        // 自己背包: 背包和获得装备提示按SelfBag打开提示, 装备提示按Own给出穿戴等按钮, 同一个值
        SelfBag = Own,
        /// <summary>
        /// Because SelfBag equals Own (16), numbering continues here at 17, and a switch cannot
        /// list both names as cases.
        /// </summary>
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
        SelfFashionSystemNoEquip,
        SelfFashionSystemEquip,
        Guide
    }
}
