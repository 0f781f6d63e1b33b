/*
 * Result codes for the ornament system. They are numbered implicitly from 0 in declaration order,
 * so eErrCode_Success is 0.
 */
using System;
using System.Collections.Generic;

namespace Mellalia.Contract.Data
{
    public enum ErrCode_OrnamentSys
    {
        /// <summary>
        /// Values are positional, so inserting or reordering a member shifts every later code.
        /// Anything that exchanges these numbers would then read them differently.
        /// </summary>
        eErrCode_Success,
        eErrCode_ItemCate,
        eErrCode_ItemNotExist,
        eErrCode_UnLocked,
        eErrCode_NotMoney,
        eErrCode_NotEnoughGoods,
        eErrCode_HoleNoFound,
        eErrCode_InlayNo1,
        eErrCode_InlayNo2,
        eErrCode_InlayNo3,
        eErrCode_InlayNo4,
        eErrCode_InlayNo5,
        eErrCode_InlayNo6,
        eErrCode_TakeOffNo,
        eErrCode_TakeOffNo2,
        eErrCode_TakeOffNo3,
        eErrCode_TakeOffNo4,
        eErrCode_TakeOffNo5,
        eErrCode_LevelUpNo,
        eErrCode_LevelUpNo2,
        eErrCode_LevelUpNo3,
        eErrCode_LevelUpNo4,
        eErrCode_LevelUpNo5,
        eErrCode_LevelUpNo6,
        eErrCode_LevelUpNo7,
        eErrCode_LevelUpNo8,
        eErrCode_GradeUpNo,
        eErrCode_GradeUpNo2,
        eErrCode_GradeUpNo3,
        eErrCode_GradeUpNo4,
        eErrCode_GradeUpNo5,
        eErrCode_GradeUpNo6,
        eErrCode_GradeUpNo7,
        eErrCode_CallBackNo,
        eErrCode_CallBackNo2,
        eErrCode_CallBackNo3,
        eErrCode_CallBackNo4,
        eErrCode_CallBackNo5,
        eErrCode_InlayLevelLimit
    }
}
