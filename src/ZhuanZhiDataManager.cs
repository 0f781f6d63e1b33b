/*
 * Static store for the class-change level, the task progress toward the next change and the
 * equipped runes. The send methods post the role ID, plus slot and rune for 1510. The Recieve
 * handlers parse the reply fields back into this static state. Nothing changes until a reply
 * arrives. A successful submit also updates roleData.ZhuanZhiLv and refreshes the title and rune
 * windows, while rune replies change only Runes.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 转职与符文的数据。与服务器的字段(冒号分隔)：
///   1507 当前转职  上行 "roleID"             下行 "转职等级[:任务进度,任务进度…]"
///   1508 提交转职  上行 "roleID"             下行 "结果:新的转职等级"
///   1509 符文      上行 "roleID"             下行 "位置,符文ID|位置,符文ID…"
///   1510 装符文    上行 "roleID:位置:符文ID"  下行 "结果:位置:符文ID"
///   1511 重置符文  上行 "roleID"             下行 "结果"
/// 结果小于 0 为失败码。
/// </summary>
public class ZhuanZhiDataManager
{
    public const int CMD_CUR_ZHUANZHI = 1507;
    public const int CMD_SUBMIT_ZHUANZHI = 1508;
    public const int CMD_RUNE_DATA = 1509;
    public const int CMD_PUTON_RUNE = 1510;
    public const int CMD_RESET_RUNE = 1511;

    /// <summary>
    /// 服务器给的转职等级
    /// </summary>
    public static int CurZhuanZhiLv = 0;

    /// <summary>
    /// 下一转的各项任务进度
    /// </summary>
    public static List<int> ZhuanZhiTaskProgress = new List<int>();

    /// <summary>
    /// 装着的符文：位置 -> 符文ID
    /// </summary>
    public static Dictionary<int, int> Runes = new Dictionary<int, int>();

    /// <summary>
    /// 职业的头像
    /// </summary>
    public static string GetOccupationHeadIcon(Occupation occupation)
    {
        return PathUtils.GetOccupationHeadIcon(occupation);
    }

    #region 上行

    public static void RequestCurZhuanZhiData()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_CUR_ZHUANZHI);
    }

    public static void SubmitZhuanZhi()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_SUBMIT_ZHUANZHI);
    }

    public static void RequestRuneData()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_RUNE_DATA);
    }

    public static void PutOnRune(int slot, int runeID)
    {
        GameInstance.Game.SendData(string.Format("{0}:{1}:{2}", Global.Data.roleData.RoleID, slot, runeID), CMD_PUTON_RUNE);
    }

    public static void ResetRune()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_RESET_RUNE);
    }

    #endregion

    #region 下行

    public static void RecieveCurZhuanZhiData(MUSocketConnectEventArgs e)
    {
        // A reply with no fields leaves the level and the progress untouched.
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        // Level and progress are replaced together. For example, fields "3" and "10,0,5" give
        // level 3 and progress [10, 0, 5]. A missing or empty second field leaves the progress
        // empty.
        CurZhuanZhiLv = Global.SafeConvertToInt32(e.fields[0]);
        ZhuanZhiTaskProgress.Clear();
        if (e.fields.Length > 1 && !string.IsNullOrEmpty(e.fields[1]))
        {
            string[] items = e.fields[1].Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                ZhuanZhiTaskProgress.Add(Global.SafeConvertToInt32(items[i]));
            }
        }
        // This runs on every reply, whether or not the level changed.
        TouXianUILogic.OnPlayerLevelChange();
    }

    public static void RecieveSubmitZhuanZhiData(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // A negative code is appended to the failure text, and the level stays as it was.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        // Without a second field the success hint still shows, but neither level is updated.
        if (e.fields.Length > 1)
        {
            CurZhuanZhiLv = Global.SafeConvertToInt32(e.fields[1]);
            Global.Data.roleData.ZhuanZhiLv = CurZhuanZhiLv;
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        TouXianUILogic.OnPlayerLevelChange();
        TouXianUILogic touxian = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TouXian) as TouXianUILogic;
        // The title window is refreshed only while it is open; the rune window is refreshed
        // whenever an instance exists.
        if (touxian != null && touxian.isOpen())
        {
            touxian.RefreshUI();
        }
        ZhuanZhi_FuWenUILogic fuWen = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhuanZhiFuWen) as ZhuanZhi_FuWenUILogic;
        if (fuWen != null)
        {
            fuWen.RefreshUI();
        }
    }

    public static void RecieveRuneData(MUSocketConnectEventArgs e)
    {
        // Cleared first, so an empty or missing reply means that no runes are equipped.
        Runes.Clear();
        if (e.fields == null || e.fields.Length < 1 || string.IsNullOrEmpty(e.fields[0]))
        {
            return;
        }
        // For example, "1,501|2,502" gives slot 1 → 501 and slot 2 → 502. Entries without a comma
        // are skipped, and a repeated slot keeps the last rune.
        string[] items = e.fields[0].Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            string[] kv = items[i].Split(',');
            if (kv.Length >= 2)
            {
                Runes[Global.SafeConvertToInt32(kv[0])] = Global.SafeConvertToInt32(kv[1]);
            }
        }
    }

    public static void RecievePutOnRune(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        // Only the reported slot changes and the other slots stay as they were. A success reply
        // with fewer than three fields changes nothing and shows no hint.
        if (e.fields.Length >= 3)
        {
            Runes[Global.SafeConvertToInt32(e.fields[1])] = Global.SafeConvertToInt32(e.fields[2]);
        }
    }

    public static void RecieveResetRune(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        // All slots are emptied locally, but only after the server reports success.
        Runes.Clear();
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }

    #endregion
}
