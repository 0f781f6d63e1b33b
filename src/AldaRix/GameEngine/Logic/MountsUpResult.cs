/*
 * Mount operation results numbered from 0 by declaration order, so MountsUpSuccess is 0 and every
 * other code is nonzero. Adding a member anywhere but the end renumbers the ones after it.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum MountsUpResult
    {
        MountsUpSuccess,
        MountsEquipRepeat,
        MountsEquipNoExist,
        MountsCannotTakeOffWhenUpLevel,
        MountsCannotTakeOffWhenTakeOn,
        MountsCannotTakeOnWhenTakeOn,
        MountsDBIDListNotExists,
        MountsNotSameTypeGoods,
        MountsCannotTakeOffWhenNotTakeOn,
        MountsLevelNotEnough,
        MountsCannotTakeOffWhenConflict,
        MountsCannotTakeOffWhenLanShang,
        MountsGradeEquipNotEqual,
        MountsNotSetZero,
        MountsUpFailGold,
        MountsUpFailGoods,
        MountsUpFailDiamond,
        MountsSubGoldFail,
        MountsSubGoodsFail,
        MountsSubDiamondFail,
        MountsSubBindYBFail,
        MountsSubNotEnoughItem,
        MountsSubDBIDListNotExists,
        MountsSubGoodsNotFull,
        MountsSubHuanhuaFail,
        MountsDuihuanFail,
        MountsNoMounts,
        MountsNotEnoughJuLongBi,
        MountsNotEnoughItem,
        MountsNotActive,
        MountsNotInMap,
        MountsLevelNotAllow,
        MountsAlreadyMaxLevel,
        MountsNotFindNextLevelVO,
        /// <summary>
        /// The four Fusion codes are the last values, 34 to 37.
        /// </summary>
        FusionNotFindItem,
        FusionNotSameLevel,
        FusionMountsIsAdvance,
        FusionDBIDListNotExists
    }
}
