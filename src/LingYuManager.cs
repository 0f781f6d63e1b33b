/*
 * Holds the wing jade levels and their red-point flag in static state. The list message replaces
 * the whole level map, and the upgrade message updates one entry. Both handlers then recompute
 * IsShowRedPoint from the current wing and the map, so readers see the flag refreshed after every
 * server update.
 */
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using System.Collections.Generic;
using UnityEngine;

public class LingYuManager
{

    /// <summary>
    /// 翅膀灵玉的等级 (灵玉类型, 等级), 服务器字段 "类型,等级|..."
    /// </summary>
    public static Dictionary<int, int> LingYuLevels = new Dictionary<int, int>();

    /// <summary>
    /// 灵玉红点
    /// </summary>
    public static bool IsShowRedPoint = false;

    /// <summary>
    /// 灵玉列表 (3075): "类型,等级|类型,等级..."
    /// </summary>
    public static void CMD_SPR_GET_WINGLINGYU_LIST_DOWNMSG(MUSocketConnectEventArgs e)
    {
        // The map is cleared before parsing, so an empty or missing field leaves no levels at all
        // instead of keeping stale ones.
        LingYuLevels.Clear();
        if (e.fields == null || e.fields.Length < 1 || string.IsNullOrEmpty(e.fields[0]))
        {
            return;
        }
        // For example, "1,3|2,5" gives {1:3, 2:5}. An item without exactly two parts, such as "7",
        // is skipped. A repeated type keeps the last level seen.
        string[] items = e.fields[0].Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            string[] pair = items[i].Split(',');
            if (pair.Length == 2)
            {
                LingYuLevels[Global.SafeConvertToInt32(pair[0])] = Global.SafeConvertToInt32(pair[1]);
            }
        }
        DetectionLingYuRedPoint();
    }

    /// <summary>
    /// 灵玉升级的结果 (3076): "结果:类型:等级"
    /// </summary>
    public static void CMD_SPR_WINGLINGYU_UPLEVEL_DOWNMSG(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // A negative result shows the failure hint with the numeric code appended and leaves the
        // levels unchanged.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        // With fields {"0","2","4"}, type 2 is set to level 4. A success reply with fewer than
        // three fields still shows the success hint but changes no level.
        if (e.fields.Length >= 3)
        {
            LingYuLevels[Global.SafeConvertToInt32(e.fields[1])] = Global.SafeConvertToInt32(e.fields[2]);
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        DetectionLingYuRedPoint();
    }

    /// <summary>
    /// 灵玉红点: 有翅膀且灵玉功能开放时, 还有没升过级的灵玉
    /// </summary>
    public static void DetectionLingYuRedPoint()
    {
        bool show = false;
        // The flag is true only when the role has a wing with WingID above 0 and no jade level is
        // recorded. Every missing link in the chain counts as false.
        if (Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.MyWingData != null
            && Global.Data.roleData.MyWingData.WingID > 0)
        {
            show = LingYuLevels.Count == 0;
        }
        IsShowRedPoint = show;
    }
}
