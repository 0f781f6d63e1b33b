/*
 * Decides whether each game feature is unlocked from the SystemOpenVO table, and tracks which
 * features have become unlocked. The ref overload of IsGongNengOpened holds the rule for every
 * trigger condition. The hint overload, the window-type overload, UpdateIcons, GetNextGongNeng and
 * the preview window all build on it. m_OpenedIDs is the shared state: UpdateIcons adds every
 * newly unlocked row and refreshes the open preview window, RefreshAllIcons can clear the set
 * first, and the GetNewIcon helpers add the row matching an event. Rows absent from the table and
 * unknown trigger conditions count as unlocked.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 功能开启与功能预告: 按 SystemOpenVO (行 ID 为 GongNengIDs, TriggerCondition 为开启条件, TimeParameters 为条件的值)
/// 判断功能是否已开启, 以及完成任务、接任务、升级时新开的功能
/// </summary>
public class GongnengYugaoMgr
{
    /// <summary>
    /// 开启条件 (SystemOpenVO.TriggerCondition)
    /// </summary>
    public const int TRIGGER_ROLE_LEVEL = 1;
    public const int TRIGGER_COMPLETE_TASK = 7;
    public const int TRIGGER_SHENGWANG_LEVEL = 12;
    public const int TRIGGER_WING_LEVEL = 13;
    public const int TRIGGER_NEW_TASK = 18;

    /// <summary>
    /// 上次刷新时已开启的功能
    /// </summary>
    private static HashSet<int> m_OpenedIDs = new HashSet<int>();

    /// <summary>
    /// 功能是否已开启; 未开启时 showHint 提示开启条件 (showMsgBox 时用对话框)。表中没有的功能总是开启
    /// </summary>
    public static bool IsGongNengOpened(GongNengIDs id, bool _isPlayCondNotEnoPrompt = true, bool showMsgBox = false)
    {
        bool showHint = _isPlayCondNotEnoPrompt;
        int needLevel = 0;
        int needTaskID = 0;
        int roleLevel = 0;
        // The ref outputs exist only to feed the hint text, and a true result returns before any
        // hint is shown.
        if (IsGongNengOpened(id, ref needLevel, ref needTaskID, ref roleLevel))
        {
            return true;
        }
        if (showHint)
        {
            UIHelper.HintGongNengOpenCondition(id, needLevel, needTaskID, roleLevel, showMsgBox);
        }
        return false;
    }

    /// <summary>
    /// 界面对应的功能；表里没有的界面不受功能开启限制
    /// </summary>
    public static Dictionary<E_UIWindows_Type, GongNengIDs> WindowGongNengs = new Dictionary<E_UIWindows_Type, GongNengIDs>()
    {
        { E_UIWindows_Type.E_UIWindows_GodHeadUI, GongNengIDs.GodHead },
        { E_UIWindows_Type.E_UIWindows_MingWenUI, GongNengIDs.MingWen },
        { E_UIWindows_Type.E_UIWindows_NewMountEquip, GongNengIDs.MountEquip },
        { E_UIWindows_Type.E_UIWindows_NewMountMain, GongNengIDs.ZuoQi },
        { E_UIWindows_Type.E_UIWindows_EquipBaoShi, GongNengIDs.BaoShiEquip },
        { E_UIWindows_Type.E_UIWindows_JingLian, GongNengIDs.JingLian },
        { E_UIWindows_Type.E_UIWindows_JingJiChang, GongNengIDs.JingJiChang },
        { E_UIWindows_Type.E_UIWindow_JingJiChang, GongNengIDs.JingJiChang },
        { E_UIWindows_Type.E_UIWindow_ZhuLing, GongNengIDs.ZhuLing },
        { E_UIWindows_Type.E_UIWindows_Fashion_Cloth, GongNengIDs.Fashion },
        { E_UIWindows_Type.E_UIWindows_Fashion_QiangHua, GongNengIDs.WaiGuanQiangHuaSystem },
        { E_UIWindows_Type.E_UIWindows_HeCheng_Equip, GongNengIDs.HeChengEquip },
        { E_UIWindows_Type.E_UIWindows_ShiPin_List, GongNengIDs.Ornament },
        { E_UIWindows_Type.E_UIWindows_FriendUIFriends, GongNengIDs.FriendSystem },
    };

    /// <summary>
    /// 界面 windowType 的功能是否已开启；未开启时 showHint 提示开启条件
    /// </summary>
    public static bool IsGongNengOpened(E_UIWindows_Type windowType, bool showHint = false)
    {
        GongNengIDs id;
        if (!WindowGongNengs.TryGetValue(windowType, out id))
        {
            return true;
        }
        // The showMsgBox flag is fixed to false here, so a hint from this overload is never shown
        // as a dialog.
        return IsGongNengOpened(id, showHint, false);
    }

    /// <summary>
    /// 功能是否已开启, 并给出需要的等级或任务和自己的等级
    /// </summary>
    public static bool IsGongNengOpened(GongNengIDs id, ref int needLevel, ref int needTaskID, ref int roleLevel)
    {
        // Without role data the role level is 0, so a level condition then fails for any positive
        // required level.
        roleLevel = (Global.Data != null && Global.Data.roleData != null) ? Global.Data.roleData.Level : 0;
        SystemOpenVO vo = ConfigVO<SystemOpenVO>.Instance.GetData((int)id);
        if (vo == null)
        {
            return true;
        }
        // Only the level and task branches write needLevel or needTaskID; the other branches leave
        // the caller's values unchanged, which are usually 0.
        switch (vo.TriggerCondition)
        {
            case TRIGGER_ROLE_LEVEL:
                needLevel = vo.TimeParameters;
                return roleLevel >= needLevel;
            case TRIGGER_COMPLETE_TASK:
                needTaskID = vo.TimeParameters;
                return Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.CompletedMainTaskID >= needTaskID;
            case TRIGGER_NEW_TASK:
                needTaskID = vo.TimeParameters;
                // This case needs one less than the complete-task case: with TimeParameters 105, a
                // CompletedMainTaskID of 104 already opens the feature.
                return Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.CompletedMainTaskID >= needTaskID - 1;
            case TRIGGER_SHENGWANG_LEVEL:
                // Compares the role's ShengWangLevel common parameter with the row value, and
                // writes none of the ref outputs.
                return Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWangLevel) >= vo.TimeParameters;
            case TRIGGER_WING_LEVEL:
                // Compares WingID itself with the row value, so missing wing data counts as
                // locked.
                return Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.MyWingData != null
                    && Global.Data.roleData.MyWingData.WingID >= vo.TimeParameters;
        }
        // A trigger condition not handled above counts as already open.
        return true;
    }

    /// <summary>
    /// 条件 triggerCondition 的值为 value 时新开的功能, 没有时为 -1
    /// </summary>
    private static int GetNewIcon(int triggerCondition, int value)
    {
        // Scans rows in table order and stops at the first one whose condition and value both
        // match. When several rows share them, only the first is reported and recorded.
        ListView<SystemOpenVO> list = ConfigVO<SystemOpenVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].TriggerCondition == triggerCondition && list[i].TimeParameters == value)
            {
                // Recording the ID here keeps a later UpdateIcons pass from counting this feature
                // as newly opened again.
                m_OpenedIDs.Add(list[i].ID);
                return list[i].ID;
            }
        }
        return -1;
    }

    public static int GetNewIconOnCompleteTask(int taskID)
    {
        return GetNewIcon(TRIGGER_COMPLETE_TASK, taskID);
    }

    public static int GetNewIconOnNewTask(int taskID)
    {
        return GetNewIcon(TRIGGER_NEW_TASK, taskID);
    }

    public static int GetNewIconOnShengWangLevelUp(int shengWangLevel)
    {
        return GetNewIcon(TRIGGER_SHENGWANG_LEVEL, shengWangLevel);
    }

    public static int GetNewIconOnWingUp(int wingID)
    {
        return GetNewIcon(TRIGGER_WING_LEVEL, wingID);
    }

    /// <summary>
    /// 新开功能 id 的图标飞向主界面: 打开飞图界面; 已在飞或没有这个功能时为 false
    /// </summary>
    public static bool ReadyFlyingImgAnimation(SpriteSL root, int id, bool isNewOpen)
    {
        if (ConfigVO<SystemOpenVO>.Instance.GetData(id) == null)
        {
            return false;
        }
        GFyingImageExUILogic flying = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GFyingImage) as GFyingImageExUILogic;
        // A visible, open flying-image window causes the request to be refused. A window that is
        // open but hidden is reused.
        if (flying == null || (flying.isOpen() && !flying.isHide))
        {
            return false;
        }
        flying.SetIcon(id);
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GFyingImage, true, false, false, false);
        // Reports whether the window actually ended up open after the open request.
        return flying.isOpen();
    }

    /// <summary>
    /// 重新记下所有已开启的功能 (isReset 时先清空), 并刷新功能预告
    /// </summary>
    public static void RefreshAllIcons(bool isReset)
    {
        if (isReset)
        {
            // After clearing, the next pass treats every currently open feature as newly opened,
            // so changed becomes true whenever any feature is open.
            m_OpenedIDs.Clear();
        }
        UpdateIcons(false);
    }

    /// <summary>
    /// 检查新开的功能; 有新开时 (或 force) 刷新打开中的功能预告
    /// </summary>
    public static void UpdateIcons(bool force)
    {
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return;
        }
        bool changed = force;
        ListView<SystemOpenVO> list = ConfigVO<SystemOpenVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            int needLevel = 0;
            int needTaskID = 0;
            int roleLevel = 0;
            // IDs already recorded are never rechecked, so a feature counts as new at most once
            // until the set is cleared.
            if (!m_OpenedIDs.Contains(list[i].ID) && IsGongNengOpened((GongNengIDs)list[i].ID, ref needLevel, ref needTaskID, ref roleLevel))
            {
                m_OpenedIDs.Add(list[i].ID);
                changed = true;
            }
        }
        GongNengYuGaoUILogic yuGao = GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic;
        if (changed && yuGao != null && yuGao.isOpen())
        {
            yuGao.Show();
        }
    }

    /// <summary>
    /// 下一个将开启的功能 (还没开启的行中需要的等级或任务最低的一个), 没有时为 null
    /// </summary>
    public static SystemOpenVO GetNextGongNeng()
    {
        SystemOpenVO next = null;
        ListView<SystemOpenVO> list = ConfigVO<SystemOpenVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            int needLevel = 0;
            int needTaskID = 0;
            int roleLevel = 0;
            if (IsGongNengOpened((GongNengIDs)list[i].ID, ref needLevel, ref needTaskID, ref roleLevel))
            {
                continue;
            }
            // The first locked row becomes the pick. A later row replaces it only when it has the
            // same trigger condition and a smaller value. Example: locked rows level 40, task 300,
            // level 30, in that order, give the level 30 row; the task row never replaces a level
            // pick.
            if (next == null || (list[i].TriggerCondition == next.TriggerCondition && list[i].TimeParameters < next.TimeParameters))
            {
                next = list[i];
            }
        }
        return next;
    }
}
