/*
 * Singleton that holds the player's GodHead data: the main divinity ID, the fighting force, and
 * saved and unsaved refining values per divinity. Reply handlers parse the server fields into
 * GodHeadInfo, call RebuildLists, and then notify the open GodHeadUILogic. RebuildLists combines
 * those values with the stage row for GodHeadLevel, the next stage row, and each divinity's
 * RoleProperty to fill the derived per-attribute tables. The first data request is sent lazily
 * from GetMaxStageRefiningDic. m_DataReceived and m_DataRequested keep it to one request until
 * ClearData resets everything; Dispose clears only the derived tables.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Mellalia.Xml;
using UnityEngine;

/// <summary>
/// 神格：各神格(DivinityVO)的精炼值、未保存的精炼结果、主神格和阶段表。
/// 神格界面(GodHeadUILogic)只读这里的数据，服务器的回复由这里写入后再通知界面。
///
/// 与服务器的字段格式(冒号分隔；属性表为 "神格ID,值|神格ID,值")：
///   15152 数据      上行 "roleID"            下行 "主神格ID:战力:已保存表:未保存表"
///   15146 精炼      上行 "roleID:方式"        下行 "结果:方式:战力:已保存表:未保存表"
///   15147 保存      上行 "roleID"            下行 "结果:战力:已保存表"
///   15158 设主神格  上行 "roleID:神格ID"      下行 "结果:主神格ID"
///   15153 进阶      上行 "roleID"            下行 "结果:新阶数[:战力]"
/// 方式：0=点击，1=金币，2=钻石，3=自动(钻石)。结果小于 0 为失败码。
/// </summary>
public class GodHeadManager
{
    /// <summary>
    /// 神格阶段表 Config/GodHeadRefining.xml 的一行：ID 为阶数。
    /// RefiningLimit = "神格ID,本阶精炼上限;…"；DivinityProperty = "神格ID,属性ID,加成;…"
    /// </summary>
    public class RefiningVO : TableVO
    {
        public string Name = string.Empty;
        public int JinBi;
        public int LingLi;
        public int ZuanShi;
        public string RefiningLimit = string.Empty;
        public string DivinityProperty = string.Empty;

        public override void CopyFrom(XElement xml)
        {
            base.CopyFrom(xml);
            xml.ParseStr("Name", ref Name);
            // The raw value is used as a localization key and replaced by its text when the row
            // loads.
            Name = TMLocalization.Get(Name);
            xml.ParseInt("JinBi", ref JinBi);
            xml.ParseInt("LingLi", ref LingLi);
            xml.ParseInt("ZuanShi", ref ZuanShi);
            xml.ParseStr("RefiningLimit", ref RefiningLimit);
            xml.ParseStr("DivinityProperty", ref DivinityProperty);
        }

        /// <summary>
        /// 神格ID -> 本阶精炼上限
        /// </summary>
        public Dictionary<int, int> GetLimits()
        {
            Dictionary<int, int> dic = new Dictionary<int, int>();
            if (string.IsNullOrEmpty(RefiningLimit))
            {
                return dic;
            }
            // Both ';' and '|' separate entries. Empty entries and entries with fewer than two
            // comma parts are skipped, and a repeated divinity ID keeps its last value. For
            // example, "1,10;2,20" gives {1:10, 2:20}.
            string[] items = RefiningLimit.Split(new char[] { ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < items.Length; i++)
            {
                string[] kv = items[i].Split(',');
                if (kv.Length >= 2)
                {
                    dic[Global.SafeConvertToInt32(kv[0])] = Global.SafeConvertToInt32(kv[1]);
                }
            }
            return dic;
        }

        /// <summary>
        /// 本阶某神格的加成(属性ID, 值)；没有时为 null
        /// </summary>
        public GodHeadPropertyData GetDivinityProperty(int divinityId)
        {
            if (string.IsNullOrEmpty(DivinityProperty))
            {
                return null;
            }
            // The first entry with at least three parts whose first part equals divinityId wins.
            // For example, "1,5,2.5" with divinityId 1 gives PropertyId 5 and value 2.5.
            string[] items = DivinityProperty.Split(new char[] { ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < items.Length; i++)
            {
                string[] kv = items[i].Split(',');
                if (kv.Length >= 3 && Global.SafeConvertToInt32(kv[0]) == divinityId)
                {
                    GodHeadPropertyData data = new GodHeadPropertyData();
                    data.PropertyId = Global.SafeConvertToInt32(kv[1]);
                    float val = 0f;
                    // Invariant culture means "2.5" parses with a dot whatever the device locale;
                    // a failed parse leaves 0.
                    float.TryParse(kv[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val);
                    data.PropertyValue = val;
                    return data;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 玩家的神格数据
    /// </summary>
    public class GodHeadInfo
    {
        /// <summary>
        /// 主神格ID，0 为未设置
        /// </summary>
        public int MainPersonalityId;

        /// <summary>
        /// 已保存的精炼值：神格ID -> 值
        /// </summary>
        public Dictionary<int, int> RefiningProps = new Dictionary<int, int>();

        /// <summary>
        /// 未保存的精炼变化：神格ID -> 变化量(可为负)
        /// </summary>
        public Dictionary<int, int> RefiningNoSaveProps = new Dictionary<int, int>();

        /// <summary>
        /// 战力(服务器给出)
        /// </summary>
        public double FightingForce;

        /// <summary>
        /// 各神格已保存精炼值之和
        /// </summary>
        public int PersonalityCount
        {
            get
            {
                // Only saved values are counted; unsaved changes are not. For example, {1:10,
                // 2:20} gives 30.
                int count = 0;
                foreach (var kv in RefiningProps)
                {
                    count += kv.Value;
                }
                return count;
            }
        }

        /// <summary>
        /// 当前阶的消耗与名字；阶段表里没有当前阶时为空行
        /// </summary>
        public RefiningVO RefiningVo
        {
            get
            {
                // Looks up the row for the current GodHeadLevel. When there is none, it returns
                // the shared EmptyRefiningVo, whose costs are 0 and strings empty, so callers must
                // not modify the returned row.
                RefiningVO vo = null;
                if (GodHeadManager.Instance.RefiningVODic.TryGetValue(Global.Data.roleData.GodHeadLevel, out vo) && vo != null)
                {
                    return vo;
                }
                return EmptyRefiningVo;
            }
        }

        /// <summary>
        /// 每个神格的已保存精炼值都达到了本阶上限
        /// </summary>
        public bool WhetherAllReachLimit
        {
            get
            {
                // This is the same dictionary object that RebuildLists clears and refills in
                // place. After GetMaxStageRefiningDic runs, the second Count check sees the
                // refilled contents.
                Dictionary<int, GodHeadPropertyData> limits = GodHeadManager.Instance.CurrentStageRefiningDic;
                if (limits.Count == 0)
                {
                    GodHeadManager.Instance.GetMaxStageRefiningDic();
                }
                if (limits.Count == 0)
                {
                    return false;
                }
                foreach (var kv in limits)
                {
                    int value = 0;
                    // A divinity with no saved value counts as 0 against its limit.
                    RefiningProps.TryGetValue(kv.Key, out value);
                    if (value < kv.Value.PropertyValue)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// 已到最高阶(阶段表里没有下一阶)
        /// </summary>
        public bool WhetherFullStage
        {
            get
            {
                // Counts as full whenever no row exists for the next level, including when the
                // stage numbering has a gap.
                return !GodHeadManager.Instance.RefiningVODic.ContainsKey(Global.Data.roleData.GodHeadLevel + 1);
            }
        }
    }

    /// <summary>
    /// Shared fallback row returned by GodHeadInfo.RefiningVo.
    /// </summary>
    private static readonly RefiningVO EmptyRefiningVo = new RefiningVO();

    /// <summary>
    /// Each command ID is used both for the request and for its reply.
    /// </summary>
    public const int CMD_SHENGE_REFINING = 15146;
    public const int CMD_SHENGE_REFINING_SAVE = 15147;
    public const int CMD_SHENGE_DATA = 15152;
    public const int CMD_SHENGE_ADVANCE = 15153;
    public const int CMD_SHENGE_SET_MAIN = 15158;

    private static GodHeadManager m_Instance;

    /// <summary>
    /// Created on first access. The static reply handlers write through this instance.
    /// </summary>
    public static GodHeadManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GodHeadManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// ClearData replaces this object, so a reference kept across logout points at stale data.
    /// </summary>
    public GodHeadInfo GodHeadData = new GodHeadInfo();

    /// <summary>
    /// 是否已收到过 15152
    /// </summary>
    private bool m_DataReceived = false;

    /// <summary>
    /// Set when the first data request is sent. Together with m_DataReceived it stops
    /// GetMaxStageRefiningDic from sending again until ClearData.
    /// </summary>
    private bool m_DataRequested = false;

    /// <summary>
    /// 本阶各神格的精炼上限：神格ID -> (PropertyId=神格ID, PropertyValue=上限)
    /// </summary>
    public Dictionary<int, GodHeadPropertyData> CurrentStageRefiningDic = new Dictionary<int, GodHeadPropertyData>();

    /// <summary>
    /// 二级属性：属性ID -> (BattleForce=当前值, PropertyValue=本阶上限)
    /// </summary>
    public Dictionary<int, GodHeadPropertyData> SecondRefiningProList = new Dictionary<int, GodHeadPropertyData>();

    /// <summary>
    /// 未保存的二级属性变化：属性ID -> (BattleForce=变化量)
    /// </summary>
    public Dictionary<int, GodHeadPropertyData> SecondNotSaveProList = new Dictionary<int, GodHeadPropertyData>();

    /// <summary>
    /// 进阶后的二级属性增量：属性ID -> (PropertyValue=下一阶上限减本阶上限)
    /// </summary>
    public Dictionary<int, GodHeadPropertyData> SecondAdvanceProList = new Dictionary<int, GodHeadPropertyData>();

    /// <summary>
    /// 神格表
    /// </summary>
    public DictionaryView<int, DivinityVO> DivinityVODic
    {
        get { return ConfigVO<DivinityVO>.Instance.GetData(); }
    }

    /// <summary>
    /// 进阶表：阶数 -> 进阶条件
    /// </summary>
    public DictionaryView<int, GodHeadAdvancedVO> AdvancedVODic
    {
        get { return ConfigVO<GodHeadAdvancedVO>.Instance.GetData(); }
    }

    /// <summary>
    /// 阶段表：阶数 -> 消耗、名字、上限
    /// </summary>
    public DictionaryView<int, RefiningVO> RefiningVODic
    {
        // Reads the table instance named "GodHeadRefining" rather than the default instance for
        // RefiningVO.
        get { return ConfigVO<RefiningVO>.GetInstance("GodHeadRefining").GetData(); }
    }

    #region 查询

    /// <summary>
    /// 某神格在某阶(默认当前阶)的加成；阶段表里没有时为 null
    /// </summary>
    public GodHeadPropertyData GetDivinityPropertyById(int divinityId, int stage = -1)
    {
        // Only a negative stage means the current level; stage 0 is looked up as given.
        if (stage < 0)
        {
            stage = Global.Data.roleData.GodHeadLevel;
        }

        RefiningVO vo = null;
        // Also falls through when the stage row exists but has no entry for this divinity.
        if (RefiningVODic.TryGetValue(stage, out vo) && vo != null)
        {
            GodHeadPropertyData data = vo.GetDivinityProperty(divinityId);
            if (data != null)
            {
                return data;
            }
        }

        // 阶段表没写这一神格时，用神格表的第一条属性、加成为 0
        DivinityVO divinity = ConfigVO<DivinityVO>.Instance.GetData(divinityId);
        if (divinity == null)
        {
            return null;
        }
        List<KeyValuePair<int, float>> props = ParseRoleProperty(divinity);
        // Null only when the divinity row is missing or its RoleProperty has no usable entry.
        if (props.Count == 0)
        {
            return null;
        }
        GodHeadPropertyData empty = new GodHeadPropertyData();
        empty.PropertyId = props[0].Key;
        empty.PropertyValue = 0f;
        return empty;
    }

    /// <summary>
    /// 填本阶上限(CurrentStageRefiningDic)与各二级属性表；数据还没到时向服务器要一次
    /// </summary>
    public void GetMaxStageRefiningDic()
    {
        // The request goes out at most once, and only before any 15152 reply. The lists are
        // rebuilt now from whatever is held and rebuilt again when the reply arrives.
        if (!m_DataReceived && !m_DataRequested)
        {
            m_DataRequested = true;
            CMD_SHENGE_DATA_UpMsg();
        }

        RebuildLists();
    }

    /// <summary>
    /// 有灵力可精炼或可以进阶
    /// </summary>
    public bool DetectionRedPoint()
    {
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return false;
        }

        int level = Global.Data.roleData.GodHeadLevel;
        int lingLi = Global.Data.roleData.LingLi;

        RefiningVO vo = null;
        // Refining counts when the stage row exists, LingLi covers its LingLi cost, and some
        // divinity is still below its limit. For example, a cost of 50, LingLi of 60 and one
        // divinity at 8 of 10 give true.
        bool canRefine = RefiningVODic.TryGetValue(level, out vo) && vo != null
            && lingLi >= vo.LingLi && !GodHeadData.WhetherAllReachLimit;
        if (canRefine)
        {
            return true;
        }

        GodHeadAdvancedVO adv = null;
        if (!GodHeadData.WhetherFullStage && AdvancedVODic.TryGetValue(level, out adv) && adv != null)
        {
            // The saved sum must be strictly greater than DivinityLimit. With DivinityLimit 30, a
            // sum of 30 fails and a sum of 31 passes, provided LingLi covers the advance cost.
            if (GodHeadData.PersonalityCount > adv.DivinityLimit && lingLi >= adv.LingLi)
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region 上行

    public void CMD_SHENGE_DATA_UpMsg()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_SHENGE_DATA);
    }

    /// <summary>
    /// 精炼
    /// </summary>
    public void CMD_SHENGE_REFINING_UpMsg(EGodHeadUpgradeType type)
    {
        // The payload is "roleID:mode", with the mode from UpgradeTypeToInt; for example, a gold
        // refine for role 7 sends "7:1".
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.roleData.RoleID, UpgradeTypeToInt(type)), CMD_SHENGE_REFINING);
    }

    /// <summary>
    /// 保存未保存的精炼结果
    /// </summary>
    public void CMD_SHENGE_REFINING_SAVE_UpMsg()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_SHENGE_REFINING_SAVE);
    }

    /// <summary>
    /// 设置主神格
    /// </summary>
    public void CMD_SHENGE_SET_MAIN_UpMsg(int divinityId)
    {
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.roleData.RoleID, divinityId), CMD_SHENGE_SET_MAIN);
    }

    /// <summary>
    /// 进阶
    /// </summary>
    public void CMD_SHENGE_ADVANCE_UpMsg()
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.roleData.RoleID), CMD_SHENGE_ADVANCE);
    }

    private static int UpgradeTypeToInt(EGodHeadUpgradeType type)
    {
        // Every enum value other than the three listed, including the click mode, maps to 0.
        switch (type)
        {
            case EGodHeadUpgradeType.EGold:
                return 1;
            case EGodHeadUpgradeType.EDiamond:
                return 2;
            case EGodHeadUpgradeType.EMassDiamond:
                return 3;
            default:
                return 0;
        }
    }

    #endregion

    #region 下行

    /// <summary>
    /// 15152 神格数据 "主神格ID:战力:已保存表:未保存表"
    /// </summary>
    public static void CMD_SHENGE_DATA_DownMsg(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }

        GodHeadManager mgr = Instance;
        // Marked as received before parsing, so later GetMaxStageRefiningDic calls never request
        // again.
        mgr.m_DataReceived = true;
        mgr.GodHeadData.MainPersonalityId = Global.SafeConvertToInt32(e.fields[0]);
        if (e.fields.Length > 1)
        {
            mgr.GodHeadData.FightingForce = ToDouble(e.fields[1]);
        }
        // A missing table field clears that table, because ParseProps empties the dictionary
        // before parsing an empty string.
        ParseProps(e.fields.Length > 2 ? e.fields[2] : string.Empty, mgr.GodHeadData.RefiningProps);
        ParseProps(e.fields.Length > 3 ? e.fields[3] : string.Empty, mgr.GodHeadData.RefiningNoSaveProps);
        mgr.RebuildLists();
        mgr.DetectionRedPoint();

        GodHeadUILogic ui = GetOpenUI();
        if (ui != null)
        {
            // A full data reload reuses the window's refresh after a save.
            ui.SaveSuccessful();
        }
    }

    /// <summary>
    /// 15146 精炼结果 "结果:方式:战力:已保存表:未保存表"
    /// </summary>
    public static void CMD_SHENGE_REFINING_DownMsg(MUSocketConnectEventArgs e)
    {
        // At least the result and the mode are needed; shorter replies are dropped and the window
        // is not told.
        if (e.fields == null || e.fields.Length < 2)
        {
            return;
        }

        GodHeadManager mgr = Instance;
        int result = Global.SafeConvertToInt32(e.fields[0]);
        int type = Global.SafeConvertToInt32(e.fields[1]);
        GodHeadUILogic ui = GetOpenUI();

        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            // 失败也要让界面解锁，按"点击"重画一次
            if (ui != null)
            {
                ui.RefiningSuccessful(0);
            }
            return;
        }

        // The saved table is replaced only when field 3 is present. The unsaved table is always
        // replaced, and it is emptied when field 4 is missing.
        if (e.fields.Length > 2)
        {
            mgr.GodHeadData.FightingForce = ToDouble(e.fields[2]);
        }
        if (e.fields.Length > 3)
        {
            ParseProps(e.fields[3], mgr.GodHeadData.RefiningProps);
        }
        ParseProps(e.fields.Length > 4 ? e.fields[4] : string.Empty, mgr.GodHeadData.RefiningNoSaveProps);
        mgr.RebuildLists();

        if (ui != null)
        {
            // The mode echoed by the server is passed on, so the window redraws for that mode. The
            // red point is not recomputed on this path.
            ui.RefiningSuccessful(type);
        }
    }

    /// <summary>
    /// 15147 保存结果 "结果:战力:已保存表"
    /// </summary>
    public static void CMD_SHENGE_REFINING_SAVE_DownMsg(MUSocketConnectEventArgs e)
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

        GodHeadManager mgr = Instance;
        if (e.fields.Length > 1)
        {
            mgr.GodHeadData.FightingForce = ToDouble(e.fields[1]);
        }
        if (e.fields.Length > 2)
        {
            // This replaces the saved values only; the unsaved table is cleared later in
            // SaveSuccess.
            ParseProps(e.fields[2], mgr.GodHeadData.RefiningProps);
        }
        else
        {
            // Without a saved table, the unsaved changes are folded into the saved values locally.
            mgr.ApplyNoSaveProps();
        }

        // The result is non-negative here, so SaveSuccess takes the clear-and-notify path.
        mgr.SaveSuccess(result);
    }

    /// <summary>
    /// 15158 设主神格结果 "结果:主神格ID"
    /// 这个回调是注册时的对象上的实例方法，所以只经由 Instance 读写。
    /// </summary>
    public void CMD_SHENGE_SET_MAIN_DownMsg(MUSocketConnectEventArgs e)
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

        if (e.fields.Length > 1)
        {
            // When the reply has no ID, the main divinity stays unchanged but the window is still
            // told.
            Instance.GodHeadData.MainPersonalityId = Global.SafeConvertToInt32(e.fields[1]);
        }

        GodHeadUILogic ui = GetOpenUI();
        if (ui != null)
        {
            ui.SetMainPersonalitySuccess();
        }
    }

    /// <summary>
    /// 15153 进阶结果 "结果:新阶数[:战力]"
    /// </summary>
    public void CMD_SHENGE_ADVANCE_DownMsg(MUSocketConnectEventArgs e)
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

        GodHeadManager mgr = Instance;
        GodHeadUILogic ui = GetOpenUI();

        // 成功展示用旧阶数和新阶数，所以在改阶数之前打开
        if (ui != null)
        {
            ui.ShowAdvanceSuccessEffect();
        }

        if (e.fields.Length > 1)
        {
            // Uses the level the server sends; when that field is missing, the level goes up by
            // one.
            Global.Data.roleData.GodHeadLevel = Global.SafeConvertToInt32(e.fields[1]);
        }
        else
        {
            Global.Data.roleData.GodHeadLevel += 1;
        }
        if (e.fields.Length > 2)
        {
            mgr.GodHeadData.FightingForce = ToDouble(e.fields[2]);
        }

        // Rebuilt after the level change, so the limits come from the new stage row.
        mgr.RebuildLists();
        mgr.DetectionRedPoint();

        if (ui != null)
        {
            ui.SetAdvanceSuccessful();
        }
    }

    #endregion

    /// <summary>
    /// 保存完成：result 小于 0 表示由客户端发起(如自动精炼中切到进阶页)，这时发保存请求，
    /// 等服务器回复后再刷新；否则清掉未保存的结果并通知界面
    /// </summary>
    public void SaveSuccess(int result)
    {
        // Nothing is cleared on this path. The save request is sent only when unsaved changes
        // exist, and clearing happens when the 15147 reply calls SaveSuccess with a non-negative
        // result.
        if (result < 0)
        {
            if (GodHeadData.RefiningNoSaveProps.Count > 0)
            {
                CMD_SHENGE_REFINING_SAVE_UpMsg();
            }
            return;
        }

        // Unsaved changes are dropped first, so the rebuilt lists show only saved values.
        GodHeadData.RefiningNoSaveProps.Clear();
        SecondNotSaveProList.Clear();
        RebuildLists();
        DetectionRedPoint();

        GodHeadUILogic ui = GetOpenUI();
        if (ui != null)
        {
            ui.SaveSuccessful();
        }
    }

    /// <summary>
    /// 界面关闭：丢掉只给界面用的表，数据保留
    /// </summary>
    public void Dispose()
    {
        // Only the derived tables are cleared; GodHeadData and the request flags stay, so
        // reopening the window needs no new request.
        CurrentStageRefiningDic.Clear();
        SecondRefiningProList.Clear();
        SecondNotSaveProList.Clear();
        SecondAdvanceProList.Clear();
    }

    /// <summary>
    /// 退出登录：清空全部数据
    /// </summary>
    public void ClearData()
    {
        Dispose();
        // A new GodHeadInfo replaces the old one. Resetting both flags lets the next
        // GetMaxStageRefiningDic call request the data again.
        GodHeadData = new GodHeadInfo();
        m_DataReceived = false;
        m_DataRequested = false;
    }

    #region 内部

    private static double ToDouble(string text)
    {
        double value = 0;
        // An unparsable or missing value gives 0.
        double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
        return value;
    }

    private static GodHeadUILogic GetOpenUI()
    {
        // Returns null when the window is not registered or is closed, so handlers update the data
        // without redrawing a closed window.
        GodHeadUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GodHeadUI) as GodHeadUILogic;
        if (ui != null && ui.isOpen())
        {
            return ui;
        }
        return null;
    }

    /// <summary>
    /// "神格ID,值|神格ID,值" 写进 dic(先清空)
    /// </summary>
    private static void ParseProps(string text, Dictionary<int, int> dic)
    {
        // The dictionary is always cleared first, so null or empty text leaves it empty. For
        // example, "1,10|2,-3" gives {1:10, 2:-3}.
        dic.Clear();
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        string[] items = text.Split(new char[] { '|', ';' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < items.Length; i++)
        {
            string[] kv = items[i].Split(',');
            if (kv.Length >= 2)
            {
                dic[Global.SafeConvertToInt32(kv[0])] = Global.SafeConvertToInt32(kv[1]);
            }
        }
    }

    private void ApplyNoSaveProps()
    {
        // Each change is added to the saved value, with a missing value counting as 0; the unsaved
        // table is then cleared. For example, saved {1:10} plus unsaved {1:3, 2:-1} gives {1:13,
        // 2:-1}.
        foreach (var kv in GodHeadData.RefiningNoSaveProps)
        {
            int value = 0;
            GodHeadData.RefiningProps.TryGetValue(kv.Key, out value);
            GodHeadData.RefiningProps[kv.Key] = value + kv.Value;
        }
        GodHeadData.RefiningNoSaveProps.Clear();
    }

    /// <summary>
    /// 神格表的 RoleProperty "属性ID,每点的值;…"
    /// </summary>
    private static List<KeyValuePair<int, float>> ParseRoleProperty(DivinityVO vo)
    {
        List<KeyValuePair<int, float>> list = new List<KeyValuePair<int, float>>();
        if (vo == null || string.IsNullOrEmpty(vo.RoleProperty))
        {
            return list;
        }
        // Only ';' separates entries here. An entry is kept only with exactly two non-empty comma
        // parts, an unparsable number becomes 0, and order is kept. For example, "5,1.5;6,2" gives
        // [(5,1.5), (6,2)].
        string[] items = vo.RoleProperty.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < items.Length; i++)
        {
            string[] kv = items[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (kv.Length != 2)
            {
                continue;
            }
            int id = 0;
            float value = 0f;
            int.TryParse(kv[0], out id);
            float.TryParse(kv[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
            list.Add(new KeyValuePair<int, float>(id, value));
        }
        return list;
    }

    /// <summary>
    /// Creates an entry with its ID set and zero totals, so the callers can accumulate into it.
    /// </summary>
    private static GodHeadPropertyData GetOrAdd(Dictionary<int, GodHeadPropertyData> dic, int id)
    {
        GodHeadPropertyData data = null;
        if (!dic.TryGetValue(id, out data))
        {
            data = new GodHeadPropertyData();
            data.PropertyId = id;
            dic.Add(id, data);
        }
        return data;
    }

    /// <summary>
    /// 由已保存值、未保存变化和阶段表算出各表：
    /// 二级属性值 = Σ 神格精炼值 × 该属性每点的值
    /// </summary>
    private void RebuildLists()
    {
        // Uses level 0 when the role data is absent.
        int level = Global.Data != null && Global.Data.roleData != null ? Global.Data.roleData.GodHeadLevel : 0;

        Dictionary<int, int> limits = new Dictionary<int, int>();
        Dictionary<int, int> nextLimits = new Dictionary<int, int>();
        RefiningVO vo = null;
        // With no row for this level, the limits stay empty, so CurrentStageRefiningDic is empty
        // and every limit term below is 0.
        if (RefiningVODic.TryGetValue(level, out vo) && vo != null)
        {
            limits = vo.GetLimits();
        }
        RefiningVO nextVo = null;
        if (RefiningVODic.TryGetValue(level + 1, out nextVo) && nextVo != null)
        {
            nextLimits = nextVo.GetLimits();
        }

        CurrentStageRefiningDic.Clear();
        foreach (var kv in limits)
        {
            GodHeadPropertyData data = new GodHeadPropertyData();
            data.PropertyId = kv.Key;
            data.PropertyValue = kv.Value;
            CurrentStageRefiningDic[kv.Key] = data;
        }

        SecondRefiningProList.Clear();
        SecondNotSaveProList.Clear();
        SecondAdvanceProList.Clear();

        // Only divinities in the divinity table contribute; saved IDs missing from it are ignored.
        foreach (var kv in DivinityVODic)
        {
            int divinityId = kv.Key;
            List<KeyValuePair<int, float>> props = ParseRoleProperty(kv.Value);

            int saved = 0;
            GodHeadData.RefiningProps.TryGetValue(divinityId, out saved);
            int noSave = 0;
            bool hasNoSave = GodHeadData.RefiningNoSaveProps.TryGetValue(divinityId, out noSave);
            int limit = 0;
            limits.TryGetValue(divinityId, out limit);
            // When the next stage is missing or lacks this divinity, nextLimit equals limit, so
            // the advance increment is 0.
            int nextLimit = limit;
            if (nextLimits.ContainsKey(divinityId))
            {
                nextLimit = nextLimits[divinityId];
            }

            for (int i = 0; i < props.Count; i++)
            {
                int attrId = props[i].Key;
                float perPoint = props[i].Value;

                GodHeadPropertyData cur = GetOrAdd(SecondRefiningProList, attrId);
                // Worked example: saved 10, limit 20, next limit 30 and property (5, 1.5) add 15
                // to attribute 5's BattleForce, 30 to its PropertyValue and 15 to its advance
                // increment. Divinities that share an attribute add into the same entry.
                cur.BattleForce += saved * perPoint;
                cur.PropertyValue += limit * perPoint;

                // An unsaved entry appears only for divinities with an unsaved record, even when
                // the change is 0.
                if (hasNoSave)
                {
                    GodHeadPropertyData change = GetOrAdd(SecondNotSaveProList, attrId);
                    change.BattleForce += noSave * perPoint;
                }

                // Advance entries are created for every attribute, with a value of 0 when there is
                // no next stage.
                GodHeadPropertyData adv = GetOrAdd(SecondAdvanceProList, attrId);
                adv.PropertyValue += (nextLimit - limit) * perPoint;
            }
        }
    }

    #endregion
}
