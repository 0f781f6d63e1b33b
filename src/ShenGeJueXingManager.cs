/*
 * Keeps the awakening feature's client state in static fields and in the role's common parameters,
 * shared by the awakening window and the main UI. Server replies arrive through the Respond
 * handlers, which store JieShu, level, stage, skin, end times and the reset counter. The queries
 * and RefreshShenGeJueXingRedPoint read that state back against the config tables. End times are
 * stored as absolute milliseconds on the corrected local clock, so remaining times are computed
 * fresh on every call. The SendMsg methods only send "RoleID" or "RoleID:value" strings and change
 * no local state.
 */
using AldaRix.GameFramework.Logic;
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 神格觉醒: 激活、阶数与等级、觉醒阶段 (GHAStageType)、觉醒与冷却时间, 以及与服务器之间的命令
/// </summary>
public class ShenGeJueXingManager
{
    /// <summary>
    /// Colour markup wrapped around text as RedColorString + text + BBCode_EndString; the end tag
    /// closes the colour.
    /// </summary>
    public const string RedColorString = "[f94f4f]";
    public const string WhiteColorString = "[ffffff]";
    public const string BBCode_EndString = "[-]";

    /// <summary>
    /// 主界面按钮刷新冷却与觉醒进度的间隔 (秒)
    /// </summary>
    public const float JueXingCDStateCheckTime = 1f;
    public const float JueXingStateCheckTime = 0.1f;

    /// <summary>
    /// 今日剩余重置冷却次数在 RoleCommonUseIntPamams 中的位置
    /// </summary>
    private const int RESET_CD_NUM_INDEX = 59;

    /// <summary>
    /// 是否已激活觉醒
    /// </summary>
    public static bool IsJueXing = false;

    /// <summary>
    /// 当前阶数
    /// </summary>
    public static int CurJieShu = 1;

    /// <summary>
    /// 当前等级
    /// </summary>
    public static int CurLevel = 0;

    /// <summary>
    /// 当前页签
    /// </summary>
    public static ShenGeJueXingTab CurTab = default(ShenGeJueXingTab);

    /// <summary>
    /// 一键升级中
    /// </summary>
    public static bool IsAutoLevelUp = false;

    /// <summary>
    /// 觉醒结束后是否继续消耗灵力保持觉醒 (服务器设置)
    /// </summary>
    public static bool IsKeepCostLingLi = false;

    /// <summary>
    /// 觉醒红点 (可激活或可升级)
    /// </summary>
    public static bool IsShowRedPoint = false;

    // 觉醒与冷却的结束时间 (服务器时间, 毫秒)
    private static long m_JueXingEndTicks = 0;
    /// <summary>
    /// Both stay 0 until the first stage message, and a successful reset sets the cooldown end back
    /// to 0; an end of 0 leaves no positive remainder on a non-negative clock, so it reads as 0
    /// seconds.
    /// </summary>
    private static long m_CDEndTicks = 0;

    /// <summary>
    /// 剩余灵力
    /// </summary>
    public static int LingLi
    {
        // Reads role data directly, without the null checks IsOpenShenGe makes, so Global.Data and
        // roleData must already be set.
        get { return Global.Data.roleData.LingLi; }
    }

    /// <summary>
    /// 神格系统已开放 (有神格等级)
    /// </summary>
    public static bool IsOpenShenGe
    {
        // Each null check short-circuits, so missing role data reports the system as closed
        // instead of throwing.
        get { return Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.GodHeadLevel > 0; }
    }

    /// <summary>
    /// 觉醒页签已开放: 神格等级达到 JueXingOpen
    /// </summary>
    public static bool IsSelectedJueXingTab
    {
        // IsOpenShenGe runs first, so GodHeadLevel is read only once role data exists; e.g. level
        // 30 against a JueXingOpen of 25 opens the tab.
        get { return IsOpenShenGe && Global.Data.roleData.GodHeadLevel >= ConfigSystemParam.GetSystemParamIntNumByName("JueXingOpen"); }
    }

    /// <summary>
    /// 当前觉醒阶段 (角色通用参数 GHAStageType)
    /// </summary>
    public static GHAStageType JueXingState
    {
        get
        {
            // Missing data and a missing GHAStageType entry both read as GHAStageType.None; a
            // stored int is cast to the enum as it is.
            if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.RoleCommonUseIntPamams == null)
            {
                return GHAStageType.None;
            }
            int stage;
            if (Global.Data.roleData.RoleCommonUseIntPamams.TryGetValue((int)RoleCommonUseIntParamsIndexs.GHAStageType, out stage))
            {
                return (GHAStageType)stage;
            }
            return GHAStageType.None;
        }
    }

    public static bool IsJueXingState(GHAStageType state)
    {
        return JueXingState == state;
    }

    /// <summary>
    /// 觉醒剩余时间 (秒)
    /// </summary>
    public static float GetJueXingRemainTime()
    {
        // End time minus now in milliseconds, turned into seconds: an end 12,500 ms after now
        // gives 12.5, and any time past the end gives 0.
        long left = m_JueXingEndTicks - Global.GetCorrectLocalTime();
        return left > 0 ? left / 1000f : 0f;
    }

    /// <summary>
    /// 冷却剩余时间 (秒)
    /// </summary>
    public static float GetCDRemainTime()
    {
        long left = m_CDEndTicks - Global.GetCorrectLocalTime();
        return left > 0 ? left / 1000f : 0f;
    }

    public static bool IsCDState()
    {
        // Any positive remainder, even 1 ms, counts as cooling down.
        return GetCDRemainTime() > 0f;
    }

    public static bool IsJueXingCD
    {
        // Same answer as IsCDState, offered as a property.
        get { return IsCDState(); }
    }

    /// <summary>
    /// 冷却剩余整秒数
    /// </summary>
    public static int JueXingCDTime
    {
        // Rounds up so the count never shows 0 while time is left: 12.1 s remaining shows 13, and
        // 0.001 s shows 1.
        get { return Mathf.CeilToInt(GetCDRemainTime()); }
    }

    #region 配置

    /// <summary>
    /// 觉醒激活的消耗: 当前皮肤的一行, 没有时为表中第一行
    /// </summary>
    public static ShenGeJueXingVO GetShenGeJueXingVO()
    {
        int skinID = 0;
        if (Global.Data.roleData.RoleCommonUseIntPamams != null)
        {
            // TryGetValue leaves skinID at 0 when the entry is missing, so a role without a stored
            // skin looks up ID 0.
            Global.Data.roleData.RoleCommonUseIntPamams.TryGetValue((int)RoleCommonUseIntParamsIndexs.GHASkinIndex, out skinID);
        }
        ShenGeJueXingVO vo = ConfigVO<ShenGeJueXingVO>.Instance.GetData(skinID);
        // With no row for the skin, the table's first row is used instead; the result is null only
        // when the table is empty.
        if (vo == null)
        {
            ListView<ShenGeJueXingVO> list = ConfigVO<ShenGeJueXingVO>.Instance.GetDataList();
            if (list.Count > 0)
            {
                vo = list[0];
            }
        }
        return vo;
    }

    /// <summary>
    /// 阶数 jieShu 等级 level 的升级消耗
    /// </summary>
    public static JueXingLevelCostVO GetJueXingLevelCostVo(int level, int jieShu)
    {
        // Linear scan for the exact JieShu and Level pair; the first matching row wins.
        ListView<JueXingLevelCostVO> list = ConfigVO<JueXingLevelCostVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].JieShu == jieShu && list[i].Level == level)
            {
                return list[i];
            }
        }
        // A missing row yields a fresh instance, not null, so callers such as
        // RefreshShenGeJueXingRedPoint read its fields without a null check.
        return new JueXingLevelCostVO();
    }

    /// <summary>
    /// 阶数 jieShu 的最高等级
    /// </summary>
    public static int GetCurJieShuMaxLevel(int jieShu)
    {
        // Highest Level among rows of this JieShu; it is 0 when the table has none, which makes
        // IsCurJieShuMaxLevel true for any level of 0 or more.
        int maxLevel = 0;
        ListView<JueXingLevelCostVO> list = ConfigVO<JueXingLevelCostVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].JieShu == jieShu && list[i].Level > maxLevel)
            {
                maxLevel = list[i].Level;
            }
        }
        return maxLevel;
    }

    /// <summary>
    /// 最高阶数
    /// </summary>
    public static int GetMaxJieShu()
    {
        // Highest JieShu in the table, or 0 when the table is empty.
        int maxJieShu = 0;
        ListView<JueXingLevelCostVO> list = ConfigVO<JueXingLevelCostVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].JieShu > maxJieShu)
            {
                maxJieShu = list[i].JieShu;
            }
        }
        return maxJieShu;
    }

    public static bool IsCurJieShuMaxLevel(int jieShu, int level)
    {
        // Uses >=, so a level above the table's maximum also counts as maxed.
        return level >= GetCurJieShuMaxLevel(jieShu);
    }

    public static bool IsMaxJieShuMaxLevel(int level)
    {
        // Compares only with the top level of the highest JieShu, whatever the current JieShu is.
        return level >= GetCurJieShuMaxLevel(GetMaxJieShu());
    }

    /// <summary>
    /// 觉醒中显示的幻兵器: 皮肤 skinID 对本职业的武器 (ShenGeJueXingVO.WeaponGoods "职业,物品ID|..."); 未觉醒时为空
    /// </summary>
    public static List<GoodsData> GetJueXingWeaponGoodsDataList(int skinID, GHAStageType stageType, Occupation occupation)
    {
        List<GoodsData> list = new List<GoodsData>();
        // A role that is not awakened gets an empty list before any config is read.
        if (stageType == GHAStageType.None)
        {
            return list;
        }
        ShenGeJueXingVO vo = ConfigVO<ShenGeJueXingVO>.Instance.GetData(skinID);
        if (vo == null || string.IsNullOrEmpty(vo.WeaponGoods))
        {
            return list;
        }
        // Entries are "occupation,goodsID" joined by '|'; e.g. "1,100|2,200" with an occupation
        // whose int value is 2 yields one GoodsData with GoodsID 200, GCount 1 and Using 1.
        string[] items = vo.WeaponGoods.Split('|');
        for (int i = 0; i < items.Length; i++)
        {
            string[] pair = items[i].Split(',');
            // Entries without exactly two parts and entries for other occupations are skipped;
            // several matching entries produce several items.
            if (pair.Length != 2 || Global.SafeConvertToInt32(pair[0]) != (int)occupation)
            {
                continue;
            }
            GoodsData goodsData = new GoodsData();
            goodsData.GoodsID = Global.SafeConvertToInt32(pair[1]);
            goodsData.GCount = 1;
            goodsData.Using = 1;
            list.Add(goodsData);
        }
        return list;
    }

    #endregion

    #region 检查

    /// <summary>
    /// 灵力耗尽后不能保持觉醒: 保持阶段中灵力为 0 时请求结束觉醒
    /// </summary>
    public static void CheckIsUseLingLi()
    {
        // A cancel is sent on every call while both conditions hold, so repeated checks before the
        // stage changes send repeated requests.
        if (IsJueXingState(GHAStageType.KeepActive) && LingLi <= 0)
        {
            CMD_SPR_GOD_HOOD_WAKEUP_SendMsg(ShenGeJueXingState.Cancel_JueXing);
        }
    }

    /// <summary>
    /// 今日剩余重置次数 (RoleCommonUseIntPamams[59]) 没有收到时记为 0; isInit 时向服务器查询冷却与设置
    /// </summary>
    public static void CheckIsResetUseNum(bool isInit)
    {
        if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.RoleCommonUseIntPamams == null)
        {
            return;
        }
        // Seeds the counter with 0 only when it is absent, so a count already received is kept.
        if (!Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey(RESET_CD_NUM_INDEX))
        {
            Global.Data.roleData.RoleCommonUseIntPamams[RESET_CD_NUM_INDEX] = 0;
        }
        if (isInit)
        {
            // Only the initial call asks the server; later calls just make sure the entry exists.
            GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), 3008);
        }
    }

    /// <summary>
    /// 觉醒红点: 可激活或可升级
    /// </summary>
    public static void RefreshShenGeJueXingRedPoint()
    {
        bool show = false;
        // The flag is rewritten on every call, so when the tab is not open a red point left from
        // earlier is cleared.
        if (IsSelectedJueXingTab)
        {
            if (!IsJueXing)
            {
                ShenGeJueXingVO vo = GetShenGeJueXingVO();
                // Activation needs Money1 of at least JinBi, enough LingLi and every listed goods
                // count at once; a null config row hides the point.
                show = vo != null && Global.Data.roleData.Money1 >= vo.JinBi && LingLi >= vo.LingLi && HasGoods(vo.GoodIdStrs);
            }
            else if (!IsCurJieShuMaxLevel(CurJieShu, CurLevel))
            {
                // Only the next level's cost in the current JieShu is checked; at that JieShu's
                // max level this branch is skipped and the point stays off.
                JueXingLevelCostVO cost = GetJueXingLevelCostVo(CurLevel + 1, CurJieShu);
                show = Global.Data.roleData.Money1 >= cost.JinBi && LingLi >= cost.LingLi;
            }
        }
        IsShowRedPoint = show;
    }

    private static bool HasGoods(string[] goodIdStrs)
    {
        // No goods list means no goods requirement.
        if (goodIdStrs == null)
        {
            return true;
        }
        for (int i = 0; i < goodIdStrs.Length; i++)
        {
            string[] info = goodIdStrs[i].Split(',');
            // Each entry is "goodsID,count"; entries with fewer than two parts are ignored, and
            // the first count not met fails the whole check, e.g. owning 3 of a required 5 returns
            // false.
            if (info.Length < 2)
            {
                continue;
            }
            if (GoodsManager.GetTotalGoodsCountByID(Global.SafeConvertToInt32(info[0])) < Global.SafeConvertToInt32(info[1]))
            {
                return false;
            }
        }
        return true;
    }

    #endregion

    #region 命令

    /// <summary>
    /// 激活觉醒或升级 (GODHOODOPT, ShenGeClientToServerType)
    /// </summary>
    public static void CMD_SPR_GODHOODOPT_SendMsg(int type)
    {
        // Sends "RoleID:type" only; CurJieShu, CurLevel and IsJueXing are left untouched here.
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, type), 3006);
    }

    /// <summary>
    /// 开始或结束觉醒 (ShenGeJueXingState)
    /// </summary>
    public static void CMD_SPR_GOD_HOOD_WAKEUP_SendMsg(int state)
    {
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, state), 3009);
    }

    /// <summary>
    /// 重置觉醒冷却
    /// </summary>
    public static void CMD_SPR_GOD_HOOD_RESET_CD_SendMsg()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), 3011);
    }

    /// <summary>
    /// 激活或升级的结果: "结果:类型:阶数:等级"
    /// </summary>
    public static void CMD_SPR_GODHOODOPT_Respond(MUSocketConnectEventArgs e)
    {
        // A reply with fewer than four fields is dropped without a hint, and all state stays as it
        // was.
        if (e.fields == null || e.fields.Length < 4)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        int type = Global.SafeConvertToInt32(e.fields[1]);
        if (result < 0)
        {
            // Any failure clears IsAutoLevelUp before the code is hinted, whatever the request
            // type was.
            IsAutoLevelUp = false;
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        // On success the reply's JieShu and level replace the local ones for both activation and
        // level-up.
        CurJieShu = Global.SafeConvertToInt32(e.fields[2]);
        CurLevel = Global.SafeConvertToInt32(e.fields[3]);
        if (type == ShenGeClientToServerType.JueXing)
        {
            IsJueXing = true;
        }
        // The awakening window registers under E_UiWindow_EquipForm, so this lookup and cast find
        // it; ReturnLevelUp is forwarded only for level-ups while the window is open.
        ShenGeJueXingUILogic window = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UiWindow_EquipForm) as ShenGeJueXingUILogic;
        if (type == ShenGeClientToServerType.LevelUp && window != null && window.isOpen())
        {
            window.ReturnLevelUp();
        }
        // The red point is recomputed here only when no main UI exists.
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainUI != null)
        {
            mainUI.RefreshShenGeJueXingBtnState();
        }
        else
        {
            RefreshShenGeJueXingRedPoint();
        }
    }

    /// <summary>
    /// 保持觉醒消耗灵力的设置: "设置(0/1)"
    /// </summary>
    public static void CMD_SPR_KEEPCOSTLLSETTING_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        // Any positive value turns the setting on; 0 or a negative value turns it off.
        IsKeepCostLingLi = Global.SafeConvertToInt32(e.fields[0]) > 0;
    }

    /// <summary>
    /// 开始或结束觉醒的结果: "结果:状态"
    /// </summary>
    public static void CMD_SPR_GOD_HOOD_WAKEUP_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 2)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        // Only a start reply plays the main UI effect; a successful cancel changes nothing here.
        int state = Global.SafeConvertToInt32(e.fields[1]);
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (state == ShenGeJueXingState.Start_JueXing && mainUI != null)
        {
            mainUI.PlayShenGeJueXingEffect();
        }
    }

    /// <summary>
    /// 觉醒阶段变化: "角色ID:阶段:皮肤:觉醒剩余毫秒:冷却剩余毫秒"
    /// </summary>
    public static void CMD_SPR_GOD_HOOD_WAKEUP_STAGE_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 5)
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        int stage = Global.SafeConvertToInt32(e.fields[1]);
        int skin = Global.SafeConvertToInt32(e.fields[2]);
        // Stage messages for other roles are ignored; only the local role's parameters and end
        // times are stored.
        RoleData roleData = roleID == Global.Data.RoleID ? Global.Data.roleData : null;
        if (roleData == null)
        {
            return;
        }
        // JueXingState and GetShenGeJueXingVO read these entries, so the new stage and skin take
        // effect on their next call.
        roleData.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamsIndexs.GHAStageType] = stage;
        roleData.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamsIndexs.GHASkinIndex] = skin;
        // The remaining milliseconds become absolute end times from one shared now; e.g. fields of
        // 30000 and 60000 put the awakening end 30 s and the cooldown end 60 s later.
        long now = Global.GetCorrectLocalTime();
        m_JueXingEndTicks = now + Global.SafeConvertToInt64(e.fields[3]);
        m_CDEndTicks = now + Global.SafeConvertToInt64(e.fields[4]);
        IsJueXing = true;
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainUI != null)
        {
            mainUI.RefreshShenGeJueXingBtnState();
        }
    }

    /// <summary>
    /// 重置冷却的结果: "结果:今日剩余重置次数"
    /// </summary>
    public static void CMD_SPR_GOD_HOOD_RESET_CD_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 2)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        // Stores the server's remaining count at RESET_CD_NUM_INDEX, then sets the cooldown end to
        // 0 so IsCDState turns false at once.
        Global.Data.roleData.RoleCommonUseIntPamams[RESET_CD_NUM_INDEX] = Global.SafeConvertToInt32(e.fields[1]);
        m_CDEndTicks = 0;
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (mainUI != null)
        {
            mainUI.RefreshShenGeJueXingBtnState();
        }
    }

    #endregion
}
