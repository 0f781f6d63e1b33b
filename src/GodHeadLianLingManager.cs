/*
 * Static requests and reply handlers for LianLing. Each request sends the role ID, and sometimes
 * an item DbID, under commands 15154, 15156 or 15161. Both result replies go through
 * ProcessLianLingResult, which writes roleData.LingLi, shows a hint and recomputes IsShowRedPoint.
 * The record reply replaces LianLingRecords and redraws the GodHeadLianLingUILogic window if it is
 * open. The exp reply also refreshes that window's LingLi label and requests the records again, so
 * a second round trip ends in RespondLianLingRecord.
 */
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using System.Collections.Generic;
using UnityEngine;

public class GodHeadLianLingManager
{

    /// <summary>
    /// 神格炼灵的记录 (服务器发来的每条文字)
    /// </summary>
    public static List<string> LianLingRecords = new List<string>();

    /// <summary>
    /// 炼灵红点: 有灵力可用时显示
    /// </summary>
    public static bool IsShowRedPoint = false;

    /// <summary>
    /// 用物品炼灵: 背包里的一个器灵物品炼成灵力 (15154 "RoleID:DbID")
    /// </summary>
    public static void RequestGoodLianLing(long dbID)
    {
        // The payload is the role ID and the item DbID joined by a colon; for example, role 123
        // and item 456 give "123:456".
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, dbID), 15154);
    }

    /// <summary>
    /// 用物品炼灵的结果 (15154): "结果:灵力"
    /// </summary>
    public static void RespondGoodLianLing(MUSocketConnectEventArgs e)
    {
        // Unlike the exp path, this reply does not refresh an open window or request the records
        // again.
        ProcessLianLingResult(e);
    }

    /// <summary>
    /// 用经验炼灵 (15156 "RoleID")
    /// </summary>
    public static void RequestExpLianLing()
    {
        GameInstance.Game.SendData(Global.Data.RoleID.ToString(), 15156);
    }

    /// <summary>
    /// 取炼灵记录 (15161 "RoleID")
    /// </summary>
    public static void RequestLianLingRecord()
    {
        GameInstance.Game.SendData(Global.Data.RoleID.ToString(), 15161);
    }

    /// <summary>
    /// 用经验炼灵的结果 (15156): "结果:灵力"; 打开的祭坛显示新的灵力, 记录再取一次
    /// </summary>
    public static void RespondExpLianLing(MUSocketConnectEventArgs e)
    {
        ProcessLianLingResult(e);
        GodHeadLianLingUILogic ui = GodHeadLianLingUILogic.Instance;
        // Runs only while the window is open. Requesting the records here makes
        // RespondLianLingRecord redraw the list when the reply arrives.
        if (ui != null && ui.isOpen())
        {
            ui.ShowLingLi();
            RequestLianLingRecord();
        }
    }

    private static void ProcessLianLingResult(MUSocketConnectEventArgs e)
    {
        // A reply with no fields is ignored with no hint, and LingLi and the red point stay
        // unchanged.
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // A negative result is a failure code. It is appended to the failure hint, and LingLi and
        // the red point are left as they were.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        // LingLi is overwritten only when a second field is present. With the result alone, the
        // old value stays but the success hint still shows.
        if (e.fields.Length > 1)
        {
            Global.Data.roleData.LingLi = Global.SafeConvertToInt32(e.fields[1]);
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        // Recomputed after LingLi may have changed, so the flag follows the new value.
        UpdateRedPoint();
    }

    /// <summary>
    /// 炼灵记录 (15161): 每个字段一条
    /// </summary>
    public static void RespondLianLingRecord(MUSocketConnectEventArgs e)
    {
        // The list is cleared first, so a reply with null fields leaves it empty, and blank
        // entries below are skipped.
        LianLingRecords.Clear();
        if (e.fields == null)
        {
            return;
        }
        for (int i = 0; i < e.fields.Length; i++)
        {
            if (!string.IsNullOrEmpty(e.fields[i]))
            {
                LianLingRecords.Add(e.fields[i]);
            }
        }
        GodHeadLianLingUILogic ui = GodHeadLianLingUILogic.Instance;
        if (ui != null && ui.isOpen())
        {
            ui.ShowRecords();
        }
    }

    /// <summary>
    /// 重新计算炼灵红点
    /// </summary>
    public static void UpdateRedPoint()
    {
        // All conditions must hold. The null checks come first, so a missing Global.Data or
        // roleData gives false before LingLi is read.
        IsShowRedPoint = Global.Data != null && Global.Data.roleData != null
            && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GodHead, false, false)
            && Global.Data.roleData.LingLi > 0;
    }
}
