/*
 * Keeps the awakening-power totals for the whole client in two static fields and updates them from
 * three server replies. 15165 sets the current power, 15167 sets today's refined amount, and 15166
 * reports a refine result that may carry both values. Each handler reads the event's split fields
 * and returns early when the first field is missing, which leaves the stored values unchanged.
 */
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

/// <summary>
/// 装备觉醒的提炼：觉醒之力与今天已提炼的量
/// </summary>
public static class EquipRefineData
{
    /// <summary>
    /// 当前的觉醒之力
    /// </summary>
    public static int power = 0;

    /// <summary>
    /// 今天已提炼的觉醒之力（换号、重登时清零）
    /// </summary>
    public static int powerDaily = 0;

    /// <summary>
    /// 觉醒之力变化 (15165): 觉醒之力
    /// </summary>
    public static void CMD_EQUIPPOWER_CHANGE_Respond(MUSocketConnectEventArgs e)
    {
        if (null == e.fields || e.fields.Length < 1)
        {
            return;
        }

        power = Global.SafeConvertToInt32(e.fields[0]);
    }

    /// <summary>
    /// 今天已提炼的量 (15167): 数量
    /// </summary>
    public static void CMD_EQUIPAWAKE_TODAYTILIAN_Respond(MUSocketConnectEventArgs e)
    {
        if (null == e.fields || e.fields.Length < 1)
        {
            return;
        }

        powerDaily = Global.SafeConvertToInt32(e.fields[0]);
    }

    /// <summary>
    /// 提炼结果 (15166): 结果:觉醒之力:今天已提炼的量
    /// </summary>
    public static void CMD_EQUIPAWAKE_TILIAN_Respond(MUSocketConnectEventArgs e)
    {
        if (null == e.fields || e.fields.Length < 1)
        {
            return;
        }

        // A negative result is a failure code. It is shown in brackets after the failure text, for
        // example "...(-3)", and neither total changes.
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI4589") + "(" + result + ")", 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        // Fields 1 and 2 are each optional. A reply of "0:120" sets power to 120 and keeps the
        // previous powerDaily.
        if (e.fields.Length >= 2)
        {
            power = Global.SafeConvertToInt32(e.fields[1]);
        }

        if (e.fields.Length >= 3)
        {
            powerDaily = Global.SafeConvertToInt32(e.fields[2]);
        }
    }
}
