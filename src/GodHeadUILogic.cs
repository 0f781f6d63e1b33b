/*
 * Runs the god-head screen, where the player refines divinity values with gold or diamonds, by
 * hand or automatically, and advances the god-head level. All game data is read from the
 * GodHeadManager singleton and the global role data. Open recreates the caches and loads the
 * layout. OnUILoadFinish then binds the widgets and calls RefreshUI, which draws every panel and
 * attaches the toggle handlers. Clicks send requests through GodHeadManager's CMD_ methods, and
 * the public methods SaveSuccessful, RefiningSuccessful, SetAdvanceSuccessful and
 * SetMainPersonalitySuccess redraw the affected parts. Update drives automatic refining, gated by
 * bLockUpgradeBtn, which RefiningSuccessful releases. Close detaches the handlers, nulls the
 * caches and disposes the manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.Common;
using AldaRix.UIEngine;
using AldaRix.GameEngine;

/// <summary>
/// 神格觉醒界面
/// </summary>
public class GodHeadUILogic : TMUIBase
{
    #region UI

    /// <summary>
    /// Child object names resolved into the matching m_ fields by InitUIComponents through
    /// GetTMButton, GetSprite, GetLabel, GetToggle and GetGameObject. Renaming an object in the
    /// layout requires changing the constant here as well.
    /// </summary>
    protected const string n_AutomaticUpgrade_Btn = "AutomaticUpgrade_Btn"; // TMButton
    protected const string n_ManuallyUpgrade_Btn = "ManuallyUpgrade_Btn"; // TMButton
    protected const string n_UpStage_Btn = "UpStage_Btn"; // TMButton
    protected const string n_Help_Btn = "Help_Btn"; // TMButton
    protected const string n_CloseHelp_Btn = "CloseHelp_Btn"; // TMButton
    protected const string n_PerState_Btn = "PerState_Btn"; // TMButton
    protected const string n_SaveResult_Btn = "SaveResult_Btn"; // TMButton
    protected const string n_SpiritCostIcon_Spr = "SpiritCostIcon_Spr"; // UISprite
    protected const string n_PerIconBg_Spr = "PerIconBg_Spr"; // UISprite
    protected const string n_PerIcon_Spr = "PerIcon_Spr"; // UISprite
    protected const string n_FightingValue_Lbl = "FightingValue_Lbl"; // UILabel
    protected const string n_CurrentLevel_Lbl = "CurrentLevel_Lbl"; // UILabel
    protected const string n_NextLevel_Lbl = "NextLevel_Lbl"; // UILabel
    protected const string n_FullLevel_Lbl = "FullLevel_Lbl"; // UILabel
    protected const string n_SpiritCost_Lbl = "SpiritCost_Lbl"; // UILabel
    protected const string n_GoldCost_Lbl = "GoldCost_Lbl"; // UILabel
    protected const string n_DiamondCost_Lbl = "DiamondCost_Lbl"; // UILabel
    protected const string n_AutomaticUpgrade_Lbl = "AutomaticUpgrade_Lbl"; // UILabel
    protected const string n_ManuallyUpgrade_Lbl = "ManuallyUpgrade_Lbl"; // UILabel
    protected const string n_TitleDescription_Lbl = "TitleDescription_Lbl"; // UILabel
    protected const string n_UpStage_Lbl = "UpStage_Lbl"; // UILabel
    protected const string n_GodHeadCount_Lbl = "GodHeadCount_Lbl"; // UILabel
    protected const string n_HelpDes_Lbl = "HelpDes_Lbl"; // UILabel
    protected const string n_GodHeadName_Lbl = "GodHeadName_Lbl"; // UILabel
    protected const string n_CurCondition_Lbl = "CurCondition_Lbl"; // UILabel
    protected const string n_NextCondition_Lbl = "NextCondition_Lbl"; // UILabel
    protected const string n_PerName_Lbl = "PerName_Lbl"; // UILabel
    protected const string n_PerDesc_Lbl = "PerDesc_Lbl"; // UILabel
    protected const string n_OpenCondition_Lbl = "OpenCondition_Lbl"; // UILabel
    protected const string n_CurrentState_Lbl = "CurrentState_Lbl"; // UILabel
    protected const string n_CurOpenCondition_Lbl = "CurOpenCondition_Lbl"; // UILabel
    protected const string n_IsSelectGoldToggle = "IsSelectGoldToggle"; // UIToggle
    protected const string n_IsSelectDiamonToggle = "IsSelectDiamonToggle"; // UIToggle
    protected const string n_JingLian_Toggle = "JingLian_Toggle"; // UIToggle
    protected const string n_JinJie_Toggle = "JinJie_Toggle"; // UIToggle
    protected const string n_AttributeItem = "AttributeItem"; // GameObject
    protected const string n_AttributeGrid = "AttributeGrid"; // GameObject
    protected const string n_FullLevelObj = "FullLevelObj"; // GameObject
    protected const string n_UnFullLevelObj = "UnFullLevelObj"; // GameObject
    protected const string n_UIObj = "UIObj"; // GameObject
    protected const string n_Upgrade_Spr = "Upgrade_Spr"; // GameObject
    protected const string n_Bg_Spr = "Bg_Spr"; // GameObject
    protected const string n_DetailObj = "DetailObj"; // GameObject
    protected const string n_AutoUpgradeLight_Spr = "AutoUpgradeLight_Spr"; // GameObject
    protected const string n_UpGradeObj = "UpGradeObj"; // GameObject
    protected const string n_UpStageObj = "UpStageObj"; // GameObject
    /// <summary>
    /// The six slot roots below are wrapped in PersonalityUIData and keyed 1 to 6 in
    /// PersonalityObjDic, so their order here matches the divinity IDs used as lookup keys.
    /// </summary>
    protected const string n_PersonalityOne = "PersonalityOne"; // GameObject
    protected const string n_PersonalityTwo = "PersonalityTwo"; // GameObject
    protected const string n_PersonalityThree = "PersonalityThree"; // GameObject
    protected const string n_PersonalityFour = "PersonalityFour"; // GameObject
    protected const string n_PersonalityFive = "PersonalityFive"; // GameObject
    protected const string n_PersonalitySix = "PersonalitySix"; // GameObject
    protected const string n_HelpPanel = "HelpPanel"; // GameObject
    protected const string n_IntroduceObj = "IntroduceObj"; // GameObject
    protected const string n_IntroduceListener_Spr = "IntroduceListener_Spr"; // GameObject
    protected const string n_RedPoint = "RedPoint"; // GameObject
    protected const string n_OutBorderObj = "OutBorderObj"; // GameObject
    protected const string n_InBorderObj = "InBorderObj"; // GameObject
    /// <summary>
    /// These three parents hold children named with a suffix after an underscore, from One to
    /// Eight. GetLeftPointUI turns those suffixes into integer keys.
    /// </summary>
    protected const string n_MaxPoints = "MaxPoints"; // GameObject
    protected const string n_CurrentStageMaxPoints = "CurrentStageMaxPoints"; // GameObject
    protected const string n_CurrentStagePoints = "CurrentStagePoints"; // GameObject
    protected const string n_Bg_Tex = "Bg_Tex"; // GameObject
    protected const string n_RefingSucceedEffect = "RefingSucceedEffect"; // GameObject
    protected const string n_AdvanceSucceed_effect = "AdvanceSucceed_effect"; // GameObject
    protected const string n_LeftUI = "LeftUI"; // GameObject
    /// <summary>
    /// These names are looked up inside each attribute row, not under the window root.
    /// RefreshModifyProperty passes the row object as the search root.
    /// </summary>
    protected const string n_jiantou = "jiantou"; // UISprite
    protected const string n_txtbak = "txtbak"; // UISprite
    protected const string n_UpgradeIcon_Spr = "UpgradeIcon_Spr"; // UISprite
    protected const string n_AttributeName = "AttributeName"; // UILabel
    protected const string n_AttributeLabel = "AttributeLabel"; // UILabel
    protected const string n_AttributeAddLabel = "AttributeAddLabel"; // UILabel
    protected const string n_UpdateNum_Lbl = "UpdateNum_Lbl"; // UILabel

    /// <summary>
    /// All of these references stay null until InitUIComponents runs on layout load. Close guards
    /// the toggles and effects with null checks because it can run before that.
    /// </summary>
    protected TMButton m_AutomaticUpgrade_Btn; // TMButton
    protected TMButton m_ManuallyUpgrade_Btn; // TMButton
    protected TMButton m_UpStage_Btn; // TMButton
    protected TMButton m_Help_Btn; // TMButton
    protected TMButton m_CloseHelp_Btn; // TMButton
    protected TMButton m_PerState_Btn; // TMButton
    protected TMButton m_SaveResult_Btn; // TMButton
    protected UISprite m_SpiritCostIcon_Spr; // UISprite
    protected UISprite m_PerIconBg_Spr; // UISprite
    protected UISprite m_PerIcon_Spr; // UISprite
    protected UILabel m_FightingValue_Lbl; // UILabel
    protected UILabel m_CurrentLevel_Lbl; // UILabel
    protected UILabel m_NextLevel_Lbl; // UILabel
    protected UILabel m_FullLevel_Lbl; // UILabel
    protected UILabel m_SpiritCost_Lbl; // UILabel
    protected UILabel m_GoldCost_Lbl; // UILabel
    protected UILabel m_DiamondCost_Lbl; // UILabel
    protected UILabel m_AutomaticUpgrade_Lbl; // UILabel
    protected UILabel m_ManuallyUpgrade_Lbl; // UILabel
    protected UILabel m_TitleDescription_Lbl; // UILabel
    protected UILabel m_UpStage_Lbl; // UILabel
    protected UILabel m_GodHeadCount_Lbl; // UILabel
    protected UILabel m_HelpDes_Lbl; // UILabel
    protected UILabel m_GodHeadName_Lbl; // UILabel
    protected UILabel m_CurCondition_Lbl; // UILabel
    protected UILabel m_NextCondition_Lbl; // UILabel
    protected UILabel m_PerName_Lbl; // UILabel
    protected UILabel m_PerDesc_Lbl; // UILabel
    protected UILabel m_OpenCondition_Lbl; // UILabel
    protected UILabel m_CurrentState_Lbl; // UILabel
    /// <summary>
    /// This label has no name constant. InitUIComponents takes it from the UILabel on
    /// m_FullLevelObj itself, so that object must carry a label component.
    /// </summary>
    protected UILabel m_FullLevelButtom_Lbl; // UILabel
    protected UILabel m_CurOpenCondition_Lbl; // UILabel
    protected UIToggle m_IsSelectGoldToggle; // UIToggle
    protected UIToggle m_IsSelectDiamonToggle; // UIToggle
    protected UIToggle m_JingLian_Toggle; // UIToggle
    protected UIToggle m_JinJie_Toggle; // UIToggle
    protected GameObject m_AttributeItem; // GameObject
    protected GameObject m_AttributeGrid; // GameObject
    protected GameObject m_FullLevelObj; // GameObject
    protected GameObject m_UnFullLevelObj; // GameObject
    protected GameObject m_UIObj; // GameObject
    protected GameObject m_Upgrade_Spr; // GameObject
    protected GameObject m_Bg_Spr; // GameObject
    protected GameObject m_DetailObj; // GameObject
    protected GameObject m_AutoUpgradeLight_Spr; // GameObject
    protected GameObject m_UpGradeObj; // GameObject
    protected GameObject m_UpStageObj; // GameObject
    protected GameObject m_PersonalityOne; // GameObject
    protected GameObject m_PersonalityTwo; // GameObject
    protected GameObject m_PersonalityThree; // GameObject
    protected GameObject m_PersonalityFour; // GameObject
    protected GameObject m_PersonalityFive; // GameObject
    protected GameObject m_PersonalitySix; // GameObject
    protected GameObject m_HelpPanel; // GameObject
    protected GameObject m_IntroduceObj; // GameObject
    protected GameObject m_IntroduceListener_Spr; // GameObject
    protected GameObject m_RedPoint; // GameObject
    protected GameObject m_OutBorderObj; // GameObject
    protected GameObject m_InBorderObj; // GameObject
    protected GameObject m_MaxPoints; // GameObject
    protected GameObject m_CurrentStageMaxPoints; // GameObject
    protected GameObject m_CurrentStagePoints; // GameObject
    protected GameObject m_Bg_Tex; // GameObject
    protected GameObject m_RefingSucceedEffect; // GameObject
    protected GameObject m_AdvanceSucceed_effect; // GameObject
    protected GameObject m_LeftUI; // GameObject
    /// <summary>
    /// These row-level fields are reassigned on every RefreshModifyProperty call. After a refresh
    /// they point at the widgets of the last row processed, not at a fixed row.
    /// </summary>
    protected UISprite m_jiantou; // UISprite
    protected UISprite m_txtbak; // UISprite
    protected UISprite m_UpgradeIcon_Spr; // UISprite
    protected UILabel m_AttributeName; // UILabel
    protected UILabel m_AttributeLabel; // UILabel
    protected UILabel m_AttributeAddLabel; // UILabel
    protected UILabel m_UpdateNum_Lbl; // UILabel
    #endregion

    /// <summary>
    /// 属性
    /// </summary>
    private DictionaryView<int, GameObject> PropertyObjDic = new DictionaryView<int, GameObject>();

    /// <summary>
    /// 神格
    /// </summary>
    private DictionaryView<int, PersonalityUIData> PersonalityObjDic = new DictionaryView<int, PersonalityUIData>();

    /// <summary>
    /// 神格突破节点
    /// </summary>
    private DictionaryView<int, Transform> MaxPointDic = new DictionaryView<int,Transform>();

    /// <summary>
    /// 当前阶段上限节点
    /// </summary>
    private DictionaryView<int, Transform> CurrentStageMaxPointDic = new DictionaryView<int, Transform>();

    /// <summary>
    /// 当前阶段节点
    /// </summary>
    private DictionaryView<int, Transform> CurrentStagePointDic = new DictionaryView<int, Transform>();

    /// <summary>
    /// 极限
    /// </summary>
    private DictionaryView<int, PictureUIData> CurrentStageMaxPerObjDic = new DictionaryView<int, PictureUIData>();

    /// <summary>
    /// 当前
    /// </summary>
    private DictionaryView<int, PictureUIData> CurrentStagePerObjDic = new DictionaryView<int, PictureUIData>();

    /// <summary>
    /// 原始最大节点
    /// </summary>
    private Dictionary<int, Vector3> Original_CurrentStageMaxPointDic = new Dictionary<int, Vector3>();

    /// <summary>
    /// 原始当前节点
    /// </summary>
    private Dictionary<int, Vector3> Original_CurrentStagePointDic = new Dictionary<int, Vector3>();

    /// <summary>
    /// 突破成功后质变的属性
    /// </summary>
    private Dictionary<int, GradeUpData> GradeUpDatas = new Dictionary<int, GradeUpData>();

    /// <summary>
    /// 外框背景
    /// </summary>
    private TrendChatUtil OutBorderCompontent;

    /// <summary>
    /// 内部背景
    /// </summary>
    private TrendChatUtil InsideBorderCompontent;

    /// <summary>
    /// 背景
    /// </summary>
    private TrendChatUtil BgCompontent;

    /// <summary>
    /// 当前锻造类型
    /// </summary>
    private EGodHeadUpgradeType EUpgradeType;

    /// <summary>
    /// 是否正在自动强化
    /// </summary>
    private bool BAutomaticUpgrade = false;

    /// <summary>
    /// 是否锁住强化按钮
    /// </summary>
    private bool bLockUpgradeBtn = false;

    /// <summary>
    /// 点击间隔时间
    /// </summary>
    private float fIntervalTimer = 0f;

    /// <summary>
    /// 自动强化间隔时间
    /// </summary>
    private float fAutomaticIntervalTime = 0.3f;

    /// <summary>
    /// 是否弹消息提示
    /// </summary>
    private bool WhetherShowMessageBox = true; 

    /// <summary>
    /// Animation on the left-hand UI. InitUIComponents disables it, and only SetAdvanceSuccessful
    /// enables and plays it.
    /// </summary>
    private Animation AdvanceSuccessAni;
    private int PlayAniId;

    /// <summary>
    /// Reports this window as a normal full-screen window to the UI engine.
    /// </summary>
    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Identifies this window as the god-head screen when the UI framework looks windows up by
    /// type.
    /// </summary>
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GodHeadUI;
    }

    /// <summary>
    /// Marks the window full-screen, then closes any open instance first. That makes Close's
    /// cleanup run before reuse, because Close nulls every cache dictionary.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;

        if (isOpen())
            this.Close();

        base.Open();

        // Close sets each cache to null, so a reopened window must rebuild them here before the
        // layout load triggers InitUIComponents, which adds entries to them.
        if (PropertyObjDic == null) PropertyObjDic = new DictionaryView<int, GameObject>();
        if (PersonalityObjDic == null) PersonalityObjDic = new DictionaryView<int, PersonalityUIData>();
        if (MaxPointDic == null) MaxPointDic = new DictionaryView<int, Transform>();
        if (CurrentStageMaxPointDic == null) CurrentStageMaxPointDic = new DictionaryView<int, Transform>();
        if (CurrentStagePointDic == null) CurrentStagePointDic = new DictionaryView<int, Transform>();
        if (CurrentStageMaxPerObjDic == null) CurrentStageMaxPerObjDic = new DictionaryView<int, PictureUIData>();
        if (CurrentStagePerObjDic == null) CurrentStagePerObjDic = new DictionaryView<int, PictureUIData>();
        if (Original_CurrentStageMaxPointDic == null) Original_CurrentStageMaxPointDic = new Dictionary<int, Vector3>();
        if (Original_CurrentStagePointDic == null) Original_CurrentStagePointDic = new Dictionary<int, Vector3>();
        if (GradeUpDatas == null) GradeUpDatas = new Dictionary<int, GradeUpData>();

        // Loads the layout last. OnUILoadFinish consumes the dictionaries created above, so they
        // must already exist.
        LoadUIByPath(UIConst.UI_GodHead_Path);

        OpenForm();
    }

    /// <summary>
    /// Detaches every toggle onChange delegate first. RefreshUI and SetJinglianUI add handlers with
    /// EventDelegate.Add, and handlers left from this session would otherwise still be attached
    /// after the next Open.
    /// </summary>
    public override void Close()
    {
        if (m_IsSelectGoldToggle)
            m_IsSelectGoldToggle.onChange.Clear();

        if (m_IsSelectDiamonToggle)
            m_IsSelectDiamonToggle.onChange.Clear();

        if (m_JingLian_Toggle)
            m_JingLian_Toggle.onChange.Clear();

        if (m_JinJie_Toggle)
            m_JinJie_Toggle.onChange.Clear();

        #region 清理数据
        // Each cache is cleared and then nulled. Any code reaching these fields after Close and
        // before the next Open would hit null, which is why Open recreates them.
        if (PropertyObjDic != null)
        {
            PropertyObjDic.Clear();
            PropertyObjDic = null;
        }

        if (PersonalityObjDic != null)
        {
            PersonalityObjDic.Clear();
            PersonalityObjDic = null;
        }

        if (MaxPointDic != null)
        {
            MaxPointDic.Clear();
            MaxPointDic = null;
        }

        if (CurrentStageMaxPointDic != null)
        {
            CurrentStageMaxPointDic.Clear();
            CurrentStageMaxPointDic = null;
        }

        if (CurrentStagePointDic != null)
        {
            CurrentStagePointDic.Clear();
            CurrentStagePointDic = null;
        }

        if (CurrentStageMaxPerObjDic != null)
        {
            CurrentStageMaxPerObjDic.Clear();
            CurrentStageMaxPerObjDic = null;
        }

        if (CurrentStagePerObjDic != null)
        {
            CurrentStagePerObjDic.Clear();
            CurrentStagePerObjDic = null;
        }

        if (Original_CurrentStageMaxPointDic != null)
        {
            Original_CurrentStageMaxPointDic.Clear();
            Original_CurrentStageMaxPointDic = null;
        }

        if (Original_CurrentStagePointDic != null)
        {
            Original_CurrentStagePointDic.Clear();
            Original_CurrentStagePointDic = null;
        }

        if (GradeUpDatas != null)
        {
            GradeUpDatas.Clear();
            GradeUpDatas = null;
        }
        #endregion

        // Resets the refining state so the next open starts idle. SetAutomaticBtnState(false) also
        // releases the lock and re-enables the diamond confirmation prompt.
        this.bLockUpgradeBtn = false;

        this.EUpgradeType = EGodHeadUpgradeType.None;

        this.SetAutomaticBtnState(false);

        // Hides both success effects so they do not replay or linger visibly when the window is
        // shown again.
        if (m_RefingSucceedEffect)
            NGUITools.SetActive(m_RefingSucceedEffect, false);

        if (m_AdvanceSucceed_effect)
            NGUITools.SetActive(m_AdvanceSucceed_effect, false);

        base.Close();

        // The manager is disposed only after base.Close, so the window's own teardown above can
        // still read manager data.
        GodHeadManager.Instance.Dispose();
    }

    /// <summary>
    /// Automatic refining loop. Time accumulates only while auto mode is on and no request is
    /// pending. Each time the timer crosses fAutomaticIntervalTime (0.3 s), one upgrade is sent and
    /// the lock is set.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);

        if (!this.bLockUpgradeBtn && BAutomaticUpgrade)
        {
            // The remainder is kept by subtraction rather than reset. For example, frames of 0.2 s
            // and 0.2 s give 0.4, which fires once and leaves 0.1 toward the next interval.
            fIntervalTimer += deltaTime;

            if (fIntervalTimer >= this.fAutomaticIntervalTime)
            {
                fIntervalTimer -= this.fAutomaticIntervalTime;

                if (this.bLockUpgradeBtn)
                {
                    this.bLockUpgradeBtn = false;
                }

                if (this.BAutomaticUpgrade)
                {
                    // Locks before the call, so no further ticks fire until RefiningSuccessful or
                    // a failure path in UpgradeGodHead clears bLockUpgradeBtn.
                    this.bLockUpgradeBtn = true;
                    this.UpgradeGodHead();
                }
            }
        }
    }

    /// <summary>
    /// Widgets must be bound before RefreshUI, because RefreshUI reads nearly every m_ field and
    /// the personality and point caches that InitUIComponents fills.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        this.InitUIComponents();
        RefreshUI();
    }

    /// <summary>
    /// Applies fixed layout tweaks: the help panel width, the icon offsets for each of the six
    /// slots, and the position of the state label backgrounds.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_HelpPanel.transform.Find("Sprite").GetComponent<UISprite>().width = 700;
        m_PersonalityOne.transform.Find("Icon_Spr").localPosition = new Vector3(-225f, 235f, 0f);
        m_PersonalityTwo.transform.Find("Icon_Spr").localPosition = new Vector3(-245f, 230f, 0f);
        m_PersonalityThree.transform.Find("Icon_Spr").localPosition = new Vector3(-245f, 214f, 0f);
        m_PersonalityFour.transform.Find("Icon_Spr").localPosition = new Vector3(-220f, 202f, 0f);
        m_PersonalityFive.transform.Find("Icon_Spr").localPosition = new Vector3(-198f, 216f, 0f);
        m_PersonalitySix.transform.Find("Icon_Spr").localPosition = new Vector3(-198f, 238f, 0f);
        m_CurrentState_Lbl.transform.Find("BgMiddle_Spr").localPosition = new Vector3(0f, 0f, 0f);
        m_CurrentState_Lbl.transform.Find("BgLeft_Spr").localPosition = new Vector3(-86f, 0f, 0f);
        m_CurrentState_Lbl.transform.Find("BgRight_Spr").localPosition = new Vector3(86f, 0f, 0f);

        // Positions the arrow sprite on the attribute row template, so rows cloned from it by
        // RefreshSecondlPropertyUI start with this offset.
        this.GetSprite(n_jiantou, m_AttributeItem).transform.localPosition = new Vector3(70f, -45f, 0f);
    }

    #region 外部方法
    /// <summary>
    /// 保存成功
    /// </summary>
    public void SaveSuccessful()
    {
        // Walks every refined divinity and redraws its slot without an up or down arrow. It also
        // resets the attribute rows linked to that divinity to a no-change display, because saving
        // commits the pending values.
        var Em = GodHeadManager.Instance.GodHeadData.RefiningProps.GetEnumerator();

        while (Em.MoveNext())
        {
            #region 个别显示刷新
            int id = 0;
            // Keys are converted through ToString and TryParse. A key that does not parse gives 0,
            // which matches no slot (slots are 1 to 6), so that entry is skipped.
            int.TryParse(Em.Current.Key.ToString(), out id);

            if (PersonalityObjDic.ContainsKey(id))
            {
                DivinityVO Vo = GodHeadManager.Instance.DivinityVODic[id];
                SetPersonalityUIData(Vo, PersonalityObjDic[id], false);

                // RoleProperty holds pairs in the form "id,value" separated by semicolons. For
                // example, "3,0.05;7,12" yields the pairs ["3","0.05"] and ["7","12"]. Empty
                // pieces are dropped.
                string[] strAttributeIDValue = Vo.RoleProperty.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                foreach (string val in strAttributeIDValue)
                {
                    string[] strAttributeValue = val.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    // A piece without exactly two parts, such as "3" or "3,1,2", logs a
                    // configuration error and is skipped.
                    if (strAttributeValue.Length != 2)
                    {
                        UtilityFunctions.ShowErrorLog(TMLocalization.Get("STR_BIAOZHONGSHUXINGPEIZHI391"));
                    }
                    else
                    {
                        int AttributeID = 0;
                        float AttributeValue = 0;

                        int.TryParse(strAttributeValue[0], out AttributeID);
                        float.TryParse(strAttributeValue[1], out AttributeValue);

                        // PropertyObjDic must already contain a row for AttributeID, built by
                        // RefreshSecondlPropertyUI. Otherwise the indexer throws.
                        RefreshModifyProperty(PropertyObjDic[AttributeID], AttributeID, 0, false);
                    }
                }
            }
            #endregion
        }

        Em.Dispose();

        // After a save in gold mode, the save button stays visible but disabled until the next
        // refine produces pending values. In diamond mode the button is swapped back for the
        // auto-refine button.
        if (m_IsSelectGoldToggle.value)
        {
            NGUITools.SetActive(m_SaveResult_Btn.gameObject, true);
            m_SaveResult_Btn.isEnabled = false;
            NGUITools.SetActive(m_AutomaticUpgrade_Btn.gameObject, false);
        }
        else if (m_IsSelectDiamonToggle.value)
        {
            NGUITools.SetActive(m_SaveResult_Btn.gameObject, false);
            NGUITools.SetActive(m_AutomaticUpgrade_Btn.gameObject, true);
        }

        // Redraws the totals, the left polygon and the stage labels with bShow false so no pending
        // deltas appear. It then re-evaluates whether refining is capped.
        this.SetPersonalityCount();
        this.RefreshLeftPicture();
        this.RefreshCurrentStagePropertyUI(false, false);
        JudgeWhetherAllReachLimit();
    }

    /// <summary>
    /// 设置主神格成功
    /// </summary>
    public void SetMainPersonalitySuccess()
    {
        // Clears the highlight on all slots, then redraws only the slot whose DivinityVO ID equals
        // the new main personality. That slot ID must exist in PersonalityObjDic.
        HideAllPersonalityEffect();

        var Em = GodHeadManager.Instance.DivinityVODic.GetEnumerator();

        while (Em.MoveNext())
        {
            DivinityVO v = Em.Current.Value;

            if (v.ID == GodHeadManager.Instance.GodHeadData.MainPersonalityId)
            {
                this.SetPersonalityUIData(v, PersonalityObjDic[v.ID], false);
                break;
            }
        }

        Em.Dispose();

        // Closes the introduction popup, since its set-as-main button has just been acted on.
        NGUITools.SetActive(m_IntroduceObj, false);
    }

    /// <summary>
    /// 关闭所有神格特效
    /// </summary>
    private void HideAllPersonalityEffect()
    {
        // Hides the select sprite of every slot whose main effect has been resolved. Slots never
        // drawn by SetPersonalityUIData have a null MainEffect and are left untouched.
        var Em = PersonalityObjDic.GetEnumerator();

        while (Em.MoveNext())
        {
            if (Em.Current.Value.MainEffect != null)
            {
                NGUITools.SetActive(Em.Current.Value.SelectSpr.gameObject, false);
            }
        }

        Em.Dispose();
    }

    /// <summary>
    /// 精炼成功
    /// </summary>
    /// <param name="nType">0=点击，1=金币，2=钻石，3=自动</param>
    public void RefiningSuccessful(int nType)
    {
        // When an automatic call arrives after auto mode has stopped and the upgrade type is the
        // enum default, the pending unsaved values are dropped so they are not shown.
        if (!BAutomaticUpgrade && nType == 3 && this.EUpgradeType == default(EGodHeadUpgradeType))
        {
            GodHeadManager.Instance.SecondNotSaveProList.Clear();
            GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Clear();
        }

        // Releases the lock set by Update or OnManuallyUpgrade_BtnClick. This is what lets the
        // next automatic tick fire.
        this.bLockUpgradeBtn = false;

        this.SetPersonalityCount();

        var Em = GodHeadManager.Instance.GodHeadData.RefiningProps.GetEnumerator();

        while (Em.MoveNext())
        {
            int id = 0;
            int.TryParse(Em.Current.Key.ToString(), out id);

            if (PersonalityObjDic.ContainsKey(id))
            {
                DivinityVO Vo = GodHeadManager.Instance.DivinityVODic[id];

                // An arrow is shown only when the divinity has a pending unsaved change that is
                // not zero. A pending delta of 0 counts as no change.
                bool bShowArrorSpr = GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.ContainsKey(Vo.ID) && GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps[Vo.ID] != 0 ? true : false;

                SetPersonalityUIData(Vo, PersonalityObjDic[id], bShowArrorSpr);

                string[] strAttributeIDValue = Vo.RoleProperty.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                foreach (string val in strAttributeIDValue)
                {
                    string[] strAttributeValue = val.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                    if (strAttributeValue.Length != 2)
                    {
                        UtilityFunctions.ShowErrorLog(TMLocalization.Get("STR_BIAOZHONGSHUXINGPEIZHI391"));
                    }
                    else
                    {
                        int AttributeID = 0;
                        float AttributeValue = 0;

                        int.TryParse(strAttributeValue[0], out AttributeID);
                        float.TryParse(strAttributeValue[1], out AttributeValue);

                        // For divinities with pending changes, each linked attribute row shows the
                        // unsaved BattleForce from SecondNotSaveProList. That list must then
                        // contain AttributeID.
                        if (GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.ContainsKey(Em.Current.Key))
                        {
                            RefreshModifyProperty(PropertyObjDic[AttributeID], AttributeID, GodHeadManager.Instance.SecondNotSaveProList[AttributeID].BattleForce, true);
                        }
                        else
                        {
                            RefreshModifyProperty(PropertyObjDic[AttributeID], AttributeID, 0, false);
                        }
                    }
                }
            }
        }

        Em.Dispose();

        // Gold results always wait for an explicit save. Diamond results show the save button only
        // outside auto mode and only when something is pending; during auto diamond mode the auto
        // button stays in place.
        if (m_IsSelectGoldToggle.value)
        {
            NGUITools.SetActive(m_SaveResult_Btn.gameObject, true);
            m_SaveResult_Btn.isEnabled = true;
            NGUITools.SetActive(m_AutomaticUpgrade_Btn.gameObject, false);
        }
        else if (!BAutomaticUpgrade && m_IsSelectDiamonToggle.value && GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Count > 0)
        {
            NGUITools.SetActive(m_SaveResult_Btn.gameObject, true);
            NGUITools.SetActive(m_AutomaticUpgrade_Btn.gameObject, false);
            m_SaveResult_Btn.isEnabled = true;
        }

        this.RefreshLeftPicture();
        this.RefreshCurrentStagePropertyUI(true, false);
        this.RefreshCostLingLi();

        // Once an automatic refine reaches the limit for every divinity, auto mode stops and the
        // pending values are discarded. The method then calls itself with 0, which redraws
        // everything without deltas and cannot recurse again because the inner nType is not 3.
        if (nType == 3 && GodHeadManager.Instance.GodHeadData.WhetherAllReachLimit)
        {
            this.SetAutomaticBtnState(false);
            this.bLockUpgradeBtn = false;
            this.EUpgradeType = EGodHeadUpgradeType.None;

            GodHeadManager.Instance.SecondNotSaveProList.Clear();
            GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Clear();

            RefiningSuccessful(0);

            JudgeWhetherAllReachLimit();
        }

        // Deactivating and then reactivating the effect restarts it, so the success effect replays
        // on each result even if it was still active.
        if (m_RefingSucceedEffect)
        {
            NGUITools.SetActive(m_RefingSucceedEffect, false);
            NGUITools.SetActive(m_RefingSucceedEffect, true);
        }
    }

    /// <summary>
    /// 进阶成功
    /// </summary>
    public void SetAdvanceSuccessful()
    {
        // The effect is restarted by toggling it off and on, and the left-panel animation is
        // enabled and played from the start.
        if (m_AdvanceSucceed_effect)
        {
            NGUITools.SetActive(m_AdvanceSucceed_effect, false);
            NGUITools.SetActive(m_AdvanceSucceed_effect, true);
        }

        if (AdvanceSuccessAni)
        {
            AdvanceSuccessAni.enabled = true;
            AdvanceSuccessAni.Play();
        }

        // The labels are redrawn after a 0.5 s delay rather than immediately, so the new god-head
        // level appears after the advance effect begins. SetShengJieUI runs before the counts and
        // property panels are refreshed.
        UIHelper.DelayInvoke(0.5f, (sender, e) => 
        {
            this.m_GodHeadName_Lbl.text = string.Format(DalbeNo.GetStringByLocalization("STR_GodHead_Name"), GodHeadManager.Instance.GodHeadData.RefiningVo.Name, AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel.ToString());

            this.m_FullLevel_Lbl.text = string.Format(TMLocalization.Get("STR_JIE2314"), AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel.ToString());
            SetShengJieUI();

            SetPersonalityCount();
            RefreshSecondlPropertyUI(false);
            RefreshMaxStagePropertyUI();
            RefreshCurrentStagePropertyUI(false, false);
            RefreshLeftPicture();
            RefreshCostLingLi();
        });
    }
    #endregion

    #region 初始化UI
    /// <summary>
    /// 初始化UI变量
    /// </summary>
    private void InitUIComponents()
    {
        // Resolves every named child into its field. Every lookup that is dereferenced later in
        // this method, such as m_FullLevelObj or the points parents, must exist in the layout.
        m_AutomaticUpgrade_Btn = GetTMButton(n_AutomaticUpgrade_Btn);
        m_ManuallyUpgrade_Btn = GetTMButton(n_ManuallyUpgrade_Btn);
        m_UpStage_Btn = GetTMButton(n_UpStage_Btn);
        m_Help_Btn = GetTMButton(n_Help_Btn);
        m_CloseHelp_Btn = GetTMButton(n_CloseHelp_Btn);
        m_PerState_Btn = GetTMButton(n_PerState_Btn);
        m_SaveResult_Btn = GetTMButton(n_SaveResult_Btn);
        m_SpiritCostIcon_Spr = GetSprite(n_SpiritCostIcon_Spr);
        m_PerIconBg_Spr = GetSprite(n_PerIconBg_Spr);
        m_PerIcon_Spr = GetSprite(n_PerIcon_Spr);
        m_FightingValue_Lbl = GetLabel(n_FightingValue_Lbl);
        m_CurrentLevel_Lbl = GetLabel(n_CurrentLevel_Lbl);
        m_NextLevel_Lbl = GetLabel(n_NextLevel_Lbl);
        m_FullLevel_Lbl = GetLabel(n_FullLevel_Lbl);
        m_SpiritCost_Lbl = GetLabel(n_SpiritCost_Lbl);
        m_GoldCost_Lbl = GetLabel(n_GoldCost_Lbl);
        m_DiamondCost_Lbl = GetLabel(n_DiamondCost_Lbl);
        m_AutomaticUpgrade_Lbl = GetLabel(n_AutomaticUpgrade_Lbl);
        m_ManuallyUpgrade_Lbl = GetLabel(n_ManuallyUpgrade_Lbl);
        m_TitleDescription_Lbl = GetLabel(n_TitleDescription_Lbl);
        m_UpStage_Lbl = GetLabel(n_UpStage_Lbl);
        m_GodHeadCount_Lbl = GetLabel(n_GodHeadCount_Lbl);
        m_HelpDes_Lbl = GetLabel(n_HelpDes_Lbl);
        m_GodHeadName_Lbl = GetLabel(n_GodHeadName_Lbl);
        m_CurCondition_Lbl = GetLabel(n_CurCondition_Lbl);
        m_NextCondition_Lbl = GetLabel(n_NextCondition_Lbl);
        m_PerName_Lbl = GetLabel(n_PerName_Lbl);
        m_PerDesc_Lbl = GetLabel(n_PerDesc_Lbl);
        m_OpenCondition_Lbl = GetLabel(n_OpenCondition_Lbl);
        m_CurrentState_Lbl = GetLabel(n_CurrentState_Lbl);
        m_CurOpenCondition_Lbl = GetLabel(n_CurOpenCondition_Lbl);
        m_IsSelectGoldToggle = GetToggle(n_IsSelectGoldToggle);
        m_IsSelectDiamonToggle = GetToggle(n_IsSelectDiamonToggle);
        m_JingLian_Toggle = GetToggle(n_JingLian_Toggle);
        m_JinJie_Toggle = GetToggle(n_JinJie_Toggle);
        m_AttributeItem = GetGameObject(n_AttributeItem);
        m_AttributeGrid = GetGameObject(n_AttributeGrid);
        m_FullLevelObj = GetGameObject(n_FullLevelObj);
        m_UnFullLevelObj = GetGameObject(n_UnFullLevelObj);
        m_UIObj = GetGameObject(n_UIObj);
        m_Upgrade_Spr = GetGameObject(n_Upgrade_Spr);
        m_Bg_Spr = GetGameObject(n_Bg_Spr);
        m_DetailObj = GetGameObject(n_DetailObj);
        m_AutoUpgradeLight_Spr = GetGameObject(n_AutoUpgradeLight_Spr);
        m_UpGradeObj = GetGameObject(n_UpGradeObj);
        m_UpStageObj = GetGameObject(n_UpStageObj);
        m_PersonalityOne = GetGameObject(n_PersonalityOne);
        m_PersonalityTwo = GetGameObject(n_PersonalityTwo);
        m_PersonalityThree = GetGameObject(n_PersonalityThree);
        m_PersonalityFour = GetGameObject(n_PersonalityFour);
        m_PersonalityFive = GetGameObject(n_PersonalityFive);
        m_PersonalitySix = GetGameObject(n_PersonalitySix);
        m_HelpPanel = GetGameObject(n_HelpPanel);
        m_IntroduceObj = GetGameObject(n_IntroduceObj);
        m_IntroduceListener_Spr = GetGameObject(n_IntroduceListener_Spr);
        m_FullLevelButtom_Lbl = m_FullLevelObj.GetComponent<UILabel>();
        m_RedPoint = GetGameObject(n_RedPoint);
        m_OutBorderObj = GetGameObject(n_OutBorderObj);
        m_InBorderObj = GetGameObject(n_InBorderObj);
        m_MaxPoints = GetGameObject(n_MaxPoints);
        m_CurrentStageMaxPoints = GetGameObject(n_CurrentStageMaxPoints);
        m_CurrentStagePoints = GetGameObject(n_CurrentStagePoints);
        m_Bg_Tex = GetGameObject(n_Bg_Tex);
        m_RefingSucceedEffect = GetGameObject(n_RefingSucceedEffect);
        m_AdvanceSucceed_effect = GetGameObject(n_AdvanceSucceed_effect);
        m_LeftUI = GetGameObject(n_LeftUI);

        // Button clicks are assigned to MouseLeftButtonUp, replacing any previous handler rather
        // than adding one, so rebinding on reload does not stack calls.
        m_AutomaticUpgrade_Btn.MouseLeftButtonUp = OnAutomaticUpgrade_BtnClick;
        m_ManuallyUpgrade_Btn.MouseLeftButtonUp = OnManuallyUpgrade_BtnClick;
        m_UpStage_Btn.MouseLeftButtonUp = OnUpStage_BtnClick;
        m_Help_Btn.MouseLeftButtonUp = OnHelp_BtnClick;
        m_CloseHelp_Btn.MouseLeftButtonUp = OnCloseHelp_BtnClick;
        m_SaveResult_Btn.MouseLeftButtonUp = this.OnSaveResult_BtnClick;

        // Fixes the slot keys to 1 to 6. Other methods look up PersonalityObjDic by DivinityVO ID,
        // so divinity IDs must match these keys to be drawn.
        PersonalityObjDic.Add(1, new PersonalityUIData(m_PersonalityOne));
        PersonalityObjDic.Add(2, new PersonalityUIData(m_PersonalityTwo));
        PersonalityObjDic.Add(3, new PersonalityUIData(m_PersonalityThree));
        PersonalityObjDic.Add(4, new PersonalityUIData(m_PersonalityFour));
        PersonalityObjDic.Add(5, new PersonalityUIData(m_PersonalityFive));
        PersonalityObjDic.Add(6, new PersonalityUIData(m_PersonalitySix));

        // Maps each divinity key to its point transform under the three point parents. Keys 7 and
        // 8 are always added in addition to the divinity keys.
        this.GetLeftPointUI(MaxPointDic, m_MaxPoints.transform);
        this.GetLeftPointUI(CurrentStageMaxPointDic, m_CurrentStageMaxPoints.transform);
        this.GetLeftPointUI(CurrentStagePointDic, m_CurrentStagePoints.transform);

        // The baseline positions for both the stage-cap and current polygons are read from the
        // MaxPoints layout. RefreshLeftPointUI scales the current points from those positions.
        this.GetLeftPointUI(Original_CurrentStageMaxPointDic, m_MaxPoints.transform);
        this.GetLeftPointUI(Original_CurrentStagePointDic, m_MaxPoints.transform);

        // The three components draw the left chart. The outer and inner ones receive vertex arrays
        // from RefreshLeftPicture.
        OutBorderCompontent = m_OutBorderObj.GetComponent<TrendChatUtil>();
        InsideBorderCompontent = m_InBorderObj.GetComponent<TrendChatUtil>();
        BgCompontent = m_Bg_Tex.GetComponent<TrendChatUtil>();

        m_ManuallyUpgrade_Lbl.text = DalbeNo.GetStringByLocalization("STR_GodHead_JingLian");
        m_AutomaticUpgrade_Lbl.text = DalbeNo.GetStringByLocalization("STR_GodHead_AutomaticJingLian");

        // The animation is disabled here so it stays idle until an advance succeeds.
        if (m_LeftUI != null)
        {
            this.AdvanceSuccessAni = m_LeftUI.GetComponent<Animation>();
            this.AdvanceSuccessAni.enabled = false;
        }

        NetAtlasManagerEx.SetAtlasAndSprite(m_FightingValue_Lbl.transform.parent.Find("FightingIcon_Spr").gameObject, "local_Atlas", "zhandouli");
    }
    #endregion

    #region 刷新
    /// <summary>
    /// Draws the whole screen. InitComponentsState sets the refine toggle on before the toggle
    /// handlers below are attached, so that initial change does not run those handlers.
    /// </summary>
    private void RefreshUI()
    {
        this.InitComponentsState();

        // Asks the manager to prepare its stage-cap data before any panel below reads
        // CurrentStageRefiningDic.
        GodHeadManager.Instance.GetMaxStageRefiningDic();

        this.m_HelpDes_Lbl.text = DalbeNo.GetStringByLocalization("STR_GodHead_HelpDes");
        this.m_FullLevel_Lbl.text = string.Format(TMLocalization.Get("STR_JIE2314"), AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel.ToString());
        this.m_GodHeadName_Lbl.text = string.Format(DalbeNo.GetStringByLocalization("STR_GodHead_Name"), GodHeadManager.Instance.GodHeadData.RefiningVo.Name, AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel.ToString());

        SetPersonalityCount();
        this.RefreshSecondlPropertyUI();
        this.RefreshCostLingLi();
        this.RefreshLeftPicture();

        // The title text switches to the advance-cost description once every divinity has reached
        // its refining limit.
        m_TitleDescription_Lbl.text = GodHeadManager.Instance.GodHeadData.WhetherAllReachLimit ? DalbeNo.GetStringByLocalization("STR_ShenGeJueXing_JinJieXiaoHao") : DalbeNo.GetStringByLocalization("STR_GodHead_UpgradeCostDes");

        SetJinglianUI();

        // Selecting the refine tab rebuilds the refine panel and redraws the attribute rows with
        // pending deltas. Deselection events return early, so only the tab being turned on reacts.
        EventDelegate.Add(m_JingLian_Toggle.onChange, ()=>
        {
            if (!m_JingLian_Toggle.value)
                return;

            this.SetJinglianUI();
            this.RefreshSecondlPropertyUI(true);
            this.RefreshCostLingLi();
        });

        // Selecting the advance tab stops auto mode first. If a mass-diamond run was active,
        // GodHeadManager.SaveSuccess is called with -1 before the advance panel is drawn. The
        // upgrade type is reset last, because the check above reads it.
        EventDelegate.Add(m_JinJie_Toggle.onChange, ()=>
        {
            if (!m_JinJie_Toggle.value)
                return;

            this.SetAutomaticBtnState(false);

            if (this.EUpgradeType == EGodHeadUpgradeType.EMassDiamond)
                GodHeadManager.Instance.SaveSuccess(-1);

            this.SetShengJieUI();
            this.RefreshSecondlPropertyUI();
            this.RefreshCostLingLi();
            this.EUpgradeType = EGodHeadUpgradeType.None;
        });

        this.RefresPersonalityUI();
        this.RefreshMaxStagePropertyUI();
        // The detection flag draws any pending deltas at open, whichever tab state bShow would
        // imply.
        this.RefreshCurrentStagePropertyUI(false, true);

        // Visibility comes from the manager's check, and SetRedPoint then records that the dot was
        // shown today.
        NGUITools.SetActive(m_RedPoint, GodHeadManager.Instance.DetectionRedPoint());
        this.SetRedPoint();
    }

    private void SetPersonalityCount()
    {
        // The fighting force is cast to int, which truncates: 1234.9 shows as "1234".
        this.m_GodHeadCount_Lbl.text = string.Format(DalbeNo.GetStringByLocalization("STR_GodHead_TotalNumber"), GodHeadManager.Instance.GodHeadData.PersonalityCount.ToString());
        this.m_FightingValue_Lbl.text = ((int)GodHeadManager.Instance.GodHeadData.FightingForce).ToString();
    }

    /// <summary>
    /// 刷新消耗灵力
    /// </summary>
    private void RefreshCostLingLi()
    {
        // The text stays empty when neither tab is on, or when the advance table has no entry for
        // the current level.
        string LingLi = string.Empty;

        if (m_JingLian_Toggle.value)
        {
            LingLi = GodHeadManager.Instance.GodHeadData.RefiningVo.LingLi.ToString();

            // NGUI color markup turns the cost red when the role cannot afford it. For example, a
            // cost of 500 with 300 owned shows as [F94F4FFF]500[-].
            if (GodHeadManager.Instance.GodHeadData.RefiningVo != null  && AldaRix.GameEngine.Logic.Global.Data.roleData.LingLi < GodHeadManager.Instance.GodHeadData.RefiningVo.LingLi)
            {
                LingLi = string.Format("[F94F4FFF]{0}[-]", LingLi);
            }
        }
        else if (m_JinJie_Toggle.value)
        {
            GodHeadAdvancedVO Vo = null;

            // Advance costs are keyed by the current god-head level, so the cost shown is the one
            // for advancing from that level.
            if (GodHeadManager.Instance.AdvancedVODic.ContainsKey(AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel))
            {
                Vo = GodHeadManager.Instance.AdvancedVODic[AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel];

                if (Vo != null)
                {
                    LingLi = Vo.LingLi.ToString();

                    if (AldaRix.GameEngine.Logic.Global.Data.roleData.LingLi < Vo.LingLi)
                    {
                        LingLi = string.Format("[F94F4FFF]{0}[-]", LingLi);
                    }
                }
            }
        }

        m_SpiritCost_Lbl.text = LingLi;
    }

    /// <summary>
    /// 刷新左侧三角形
    /// </summary>
    private void RefreshLeftPicture()
    {
        // Point positions must be reset and rescaled first, because the two polygons are built
        // from the transforms' local positions read immediately after.
        RefreshLeftPointUI();

        Vector3[] VectorBg = RefreshLeftPos(CurrentStageMaxPointDic);
        OutBorderCompontent.SetChatData(VectorBg);

        VectorBg = RefreshLeftPos(CurrentStagePointDic);
        InsideBorderCompontent.SetChatData(VectorBg);
    }
    #endregion

    /// <summary>
    /// 初始化组件状态
    /// </summary>
    private void InitComponentsState()
    {
        // Resets the screen to a neutral state. The save button is visible but enabled only while
        // unsaved refine results exist.
        NGUITools.SetActive(m_HelpPanel, false);
        NGUITools.SetActive(m_Upgrade_Spr, false);
        NGUITools.SetActive(m_FullLevel_Lbl.gameObject, true);
        NGUITools.SetActive(m_IntroduceObj, false);

        NGUITools.SetActive(m_AutomaticUpgrade_Btn.gameObject, false);
        NGUITools.SetActive(m_SaveResult_Btn.gameObject, true);

        if (GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Count > 0)
            m_SaveResult_Btn.isEnabled = true;
        else
            m_SaveResult_Btn.isEnabled = false;

        // A click anywhere on the listener sprite closes the introduction popup. Assigning onClick
        // replaces any earlier handler.
        UIEventListener introduceListener = m_IntroduceListener_Spr.GetComponent<UIEventListener>();
        introduceListener.onClick = (e)=> 
        {
            NGUITools.SetActive(m_IntroduceObj, false);
        };

        m_JingLian_Toggle.value = true;
        m_JinJie_Toggle.value = false;
    }

    /// <summary>
    /// 设置晋阶界面
    /// </summary>
    private void SetShengJieUI()
    {
        // Switches to the advance panel and hides the refine controls.
        NGUITools.SetActive(m_FullLevelObj, true);
        NGUITools.SetActive(m_UnFullLevelObj, false);
        NGUITools.SetActive(m_Upgrade_Spr, true);
        NGUITools.SetActive(m_FullLevel_Lbl.gameObject, false);
        NGUITools.SetActive(m_UpGradeObj, false);
        NGUITools.SetActive(m_UpStageObj, false);

        m_UpStage_Lbl.text = DalbeNo.GetStringByLocalization("STR_ShenGeJueXing_JinJie");

        // Shows the current level and the level after it through the same format. For example,
        // level 3 gives texts built from "3" and "4".
        m_CurrentLevel_Lbl.text = string.Format(TMLocalization.Get("STR_JIE2314"), AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel.ToString());
        m_NextLevel_Lbl.text = string.Format(TMLocalization.Get("STR_JIE2314"), (1 + AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel).ToString());

        GodHeadAdvancedVO Vo = null;

        // At the final stage, only the "max level reached" message is shown and the advance arrow
        // is hidden.
        if (GodHeadManager.Instance.GodHeadData.WhetherFullStage)
        {
            m_FullLevelButtom_Lbl.text = DalbeNo.GetStringByLocalization("STR_ShenGeJueXing_YiShengZhiManJi");

            NGUITools.SetActive(m_FullLevelObj, true);
            NGUITools.SetActive(m_UnFullLevelObj, false);
            NGUITools.SetActive(m_Upgrade_Spr, false);
            NGUITools.SetActive(m_FullLevel_Lbl.gameObject, true);
        }
        else
        {
            // The indexer requires an AdvancedVODic entry for the current level, or it throws
            // before the null check below is reached.
            Vo = GodHeadManager.Instance.AdvancedVODic[AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel];
            
            if (Vo == null)
                return;
            
            // The condition is strictly greater than. With a limit of 5, a count of 5 still shows
            // the requirement text "5/5", and a count of 6 shows the advance button.
            if (GodHeadManager.Instance.GodHeadData.PersonalityCount > Vo.DivinityLimit)
            {
                NGUITools.SetActive(m_FullLevelObj, false);
                NGUITools.SetActive(m_UnFullLevelObj, true);
                NGUITools.SetActive(m_UpStageObj, true);
            }
            else
            {
                m_FullLevelButtom_Lbl.text = string.Format(DalbeNo.GetStringByLocalization("STR_GodHead_ReachCondition"), string.Format("{0}/{1}", GodHeadManager.Instance.GodHeadData.PersonalityCount.ToString(), Vo.DivinityLimit.ToString()));
                
                NGUITools.SetActive(m_FullLevelObj, true);
                NGUITools.SetActive(m_UnFullLevelObj, false);
            }
        }
    }

    /// <summary>
    /// Once every divinity has hit its refine limit, the refine controls are replaced by a prompt
    /// to keep advancing. Otherwise the refine controls are shown.
    /// </summary>
    private void JudgeWhetherAllReachLimit()
    {
        if (GodHeadManager.Instance.GodHeadData.WhetherAllReachLimit)
        {
            m_FullLevelButtom_Lbl.text = DalbeNo.GetStringByLocalization("STR_GodHead_KeepUpGrading");
            NGUITools.SetActive(m_FullLevelObj, true);
            NGUITools.SetActive(m_UnFullLevelObj, false);
        }
        else
        {
            NGUITools.SetActive(m_FullLevelObj, false);
            NGUITools.SetActive(m_UnFullLevelObj, true);
        }
    }

    /// <summary>
    /// 设置精炼界面
    /// </summary>
    private void SetJinglianUI()
    {
        // Releases any pending lock so the refine buttons work right after switching tabs.
        this.bLockUpgradeBtn = false;

        NGUITools.SetActive(m_FullLevelObj, false);
        NGUITools.SetActive(m_UnFullLevelObj, true);
        NGUITools.SetActive(m_SaveResult_Btn.gameObject, true);

        if (GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Count > 0)
            m_SaveResult_Btn.isEnabled = true;
        else
            m_SaveResult_Btn.isEnabled = false;

        NGUITools.SetActive(m_AutomaticUpgrade_Btn.gameObject, false);
        NGUITools.SetActive(m_UpGradeObj, true);
        NGUITools.SetActive(m_UpStageObj, false);
        NGUITools.SetActive(m_Upgrade_Spr, false);
        NGUITools.SetActive(m_FullLevel_Lbl.gameObject, true);

        // Gold is compared with Money1 and diamonds with UserMoney. Unaffordable costs are wrapped
        // in the red color tag.
        if (AldaRix.GameEngine.Logic.Global.Data.roleData.Money1 < GodHeadManager.Instance.GodHeadData.RefiningVo.JinBi)
            m_GoldCost_Lbl.text = string.Format("[F94F4FFF]{0}[-]", GodHeadManager.Instance.GodHeadData.RefiningVo.JinBi);
        else
            m_GoldCost_Lbl.text = GodHeadManager.Instance.GodHeadData.RefiningVo.JinBi.ToString();

        if (AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney < GodHeadManager.Instance.GodHeadData.RefiningVo.ZuanShi)
            m_DiamondCost_Lbl.text = string.Format("[F94F4FFF]{0}[-]", GodHeadManager.Instance.GodHeadData.RefiningVo.ZuanShi);
        else
            m_DiamondCost_Lbl.text = GodHeadManager.Instance.GodHeadData.RefiningVo.ZuanShi.ToString();

        // Gold is preselected each time the refine panel is built. These values are set before the
        // handlers below are attached, so they do not trigger those handlers.
        m_IsSelectGoldToggle.value = true;
        m_IsSelectDiamonToggle.value = false;

        EventDelegate.Add(m_IsSelectGoldToggle.onChange, () => 
        {
            if (!m_IsSelectGoldToggle.value)
                return;

            // Switching to gold ends any automatic diamond run. StopAutomicUpgrade also discards
            // pending results and redraws the screen.
            if (this.BAutomaticUpgrade)
            {
                this.StopAutomicUpgrade();
            }

            NGUITools.SetActive(m_SaveResult_Btn.gameObject, true);

            if (GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Count > 0)
                m_SaveResult_Btn.isEnabled = true;
            else
                m_SaveResult_Btn.isEnabled = false;

            NGUITools.SetActive(m_AutomaticUpgrade_Btn.gameObject, false);
        });

        // Diamond mode clears the auto flag directly. It then shows the save button if results are
        // pending, and the auto-refine button if not.
        EventDelegate.Add(m_IsSelectDiamonToggle.onChange, () => 
        {
            if (!m_IsSelectDiamonToggle.value)
                return;

            this.BAutomaticUpgrade = false;

            if (GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Count > 0)
            {
                NGUITools.SetActive(m_SaveResult_Btn.gameObject, true);
                NGUITools.SetActive(m_AutomaticUpgrade_Btn.gameObject, false);
                m_SaveResult_Btn.isEnabled = true;
            }
            else
            {
                NGUITools.SetActive(m_SaveResult_Btn.gameObject, false);
                NGUITools.SetActive(m_AutomaticUpgrade_Btn.gameObject, true);
            }
        });

        // Runs last so the "all at limit" state overrides the refine panel that was just shown.
        JudgeWhetherAllReachLimit();
    }

    /// <summary>
    /// 刷新二级属性
    /// </summary>
    /// <param name="bShow">true=显示更新数据</param>
    private void RefreshSecondlPropertyUI(bool bShow = false)
    {
        // Builds one row per secondary property in SecondRefiningProList, reusing existing grid
        // children by index and cloning the template for the rest. For example, with 3 children
        // and 5 properties, rows 0 to 2 are reused and 2 rows are added.
        var Em = GodHeadManager.Instance.SecondRefiningProList.GetEnumerator();

        int nLineNumber = 0;

        while (Em.MoveNext())
        {
            GodHeadPropertyData vPropertyData = Em.Current.Value;

            GameObject vPropertyItemObj = null;

            if (m_AttributeGrid.transform.childCount > nLineNumber)
                vPropertyItemObj = m_AttributeGrid.transform.GetChild(nLineNumber).gameObject;
            else
                vPropertyItemObj = NGUITools.AddChild(m_AttributeGrid, m_AttributeItem);

            // Each row is named after its property ID, and PropertyObjDic below maps that ID to
            // the row for later updates.
            if (vPropertyItemObj)
                vPropertyItemObj.name = vPropertyData.PropertyId.ToString();

            // With bShow on, only properties present in SecondNotSaveProList show an unsaved
            // delta. Every other row is drawn with no change.
            if (!bShow)
                RefreshModifyProperty(vPropertyItemObj, vPropertyData.PropertyId, 0, false, nLineNumber);
            else
            {
                if (GodHeadManager.Instance.SecondNotSaveProList.ContainsKey(vPropertyData.PropertyId))
                {
                    RefreshModifyProperty(vPropertyItemObj, vPropertyData.PropertyId, GodHeadManager.Instance.SecondNotSaveProList[vPropertyData.PropertyId].BattleForce, true, nLineNumber);
                }
                else
                {
                    RefreshModifyProperty(vPropertyItemObj, vPropertyData.PropertyId, 0, false, nLineNumber);
                }
            }

            if (!PropertyObjDic.ContainsKey(vPropertyData.PropertyId))
                PropertyObjDic.Add(vPropertyData.PropertyId, vPropertyItemObj);
            else
                PropertyObjDic[vPropertyData.PropertyId] = vPropertyItemObj;

            nLineNumber += 1;

            // Asks the UIGrid to lay out its rows again, since rows may have been added.
            m_AttributeGrid.GetComponent<UIGrid>().repositionNow = true;
        }

        Em.Dispose();
    }

    /// <summary>
    /// 获取左侧当前阶段可刷新的神格冠位
    /// </summary>
    /// <param name="vContainer">返回节点数据容器</param>
    /// <param name="vParentPointsTran">节点父物体</param>
    private void GetLeftPointUI(DictionaryView<int, Transform> vContainer, Transform vParentPointsTran)
    {
        // Children are keyed by the text after the first underscore. For example, "Point_Three"
        // maps to 3. A name without an underscore is used whole, and an unrecognized suffix gives
        // key 0. Two children with the same key make Add throw.
        DictionaryView<int, Transform> TempPointDic = new DictionaryView<int,Transform>();

        if (vParentPointsTran == null || vParentPointsTran.childCount == 0)
            return;

        for (int i = 0; i < vParentPointsTran.childCount; ++i)
        {
            Transform childTran = vParentPointsTran.GetChild(i);
            string name = childTran.name.Substring(childTran.name.IndexOf("_") + 1);
            int nKey = 0;

            switch (name)
            {
                case "One":
                    nKey = 1;
                    break;

                case "Two":
                    nKey = 2;
                    break;

                case "Three":
                    nKey = 3;
                    break;

                case "Four":
                    nKey = 4;
                    break;

                case "Five":
                    nKey = 5;
                    break;

                case "Six":
                    nKey = 6;
                    break;

                case "Seven":
                    nKey = 7;
                    break;

                case "Eight":
                    nKey = 8;
                    break;
            }

            TempPointDic.Add(nKey, childTran);
        }

        // Divinities are assigned points 1, 2, 3 and so on in enumeration order, not by ID. The
        // parent therefore needs at least as many numbered children as there are divinities.
        var Em = GodHeadManager.Instance.DivinityVODic.GetEnumerator();

        int num = 1;
        while (Em.MoveNext())
        {
            if (vContainer.ContainsKey(Em.Current.Key))
            {
                vContainer[Em.Current.Key] = TempPointDic[num];
            }
            else
            {
                vContainer.Add(Em.Current.Key, TempPointDic[num]);
            }

            num += 1;
        }

        // Keys 7 and 8 are always mapped to the Seven and Eight children. Those children must
        // exist, or the TempPointDic lookup throws.
        int monKey = 7;
        int docKey = 8;

        if (vContainer.ContainsKey(monKey))
        {
            vContainer[monKey] = TempPointDic[monKey];
        }
        else
        {
            vContainer.Add(monKey, TempPointDic[monKey]);
        }

        if (vContainer.ContainsKey(docKey))
        {
            vContainer[docKey] = TempPointDic[docKey];
        }
        else
        {
            vContainer.Add(docKey, TempPointDic[docKey]);
        }

        Em.Dispose();
    }

    /// <summary>
    /// 获取左侧当前阶段可刷新的神格冠位
    /// </summary>
    /// <param name="vContainer">返回节点数据容器</param>
    /// <param name="vParentPointsTran">节点父物体</param>
    private void GetLeftPointUI(Dictionary<int, Vector3> vContainer, Transform vParentPointsTran)
    {
        // Same mapping as the Transform version, but it stores each child's local position at this
        // moment as the baseline used later for resetting and scaling.
        Dictionary<int, Vector3> TempPointDic = new Dictionary<int, Vector3>();

        if (vParentPointsTran == null || vParentPointsTran.childCount == 0)
            return;

        for (int i = 0; i < vParentPointsTran.childCount; ++i)
        {
            Transform childTran = vParentPointsTran.GetChild(i);
            string name = childTran.name.Substring(childTran.name.IndexOf("_") + 1);
            int nKey = 0;

            switch (name)
            {
                case "One":
                    nKey = 1;
                    break;

                case "Two":
                    nKey = 2;
                    break;

                case "Three":
                    nKey = 3;
                    break;

                case "Four":
                    nKey = 4;
                    break;

                case "Five":
                    nKey = 5;
                    break;

                case "Six":
                    nKey = 6;
                    break;

                case "Seven":
                    nKey = 7;
                    break;

                case "Eight":
                    nKey = 8;
                    break;
            }

            TempPointDic.Add(nKey, childTran.localPosition);
        }

        var Em = GodHeadManager.Instance.DivinityVODic.GetEnumerator();

        int num = 1;
        while (Em.MoveNext())
        {
            if (vContainer.ContainsKey(Em.Current.Key))
            {
                vContainer[Em.Current.Key] = TempPointDic[num];
            }
            else
            {
                vContainer.Add(Em.Current.Key, TempPointDic[num]);
            }

            num += 1;
        }

        int monKey = 7;
        int docKey = 8;

        if (vContainer.ContainsKey(monKey))
        {
            vContainer[monKey] = TempPointDic[monKey];
        }
        else
        {
            vContainer.Add(monKey, TempPointDic[monKey]);
        }

        if (vContainer.ContainsKey(docKey))
        {
            vContainer[docKey] = TempPointDic[docKey];
        }
        else
        {
            vContainer.Add(docKey, TempPointDic[docKey]);
        }

        Em.Dispose();
    }

    /// <summary>
    /// 刷新左侧图片位置
    /// </summary>
    private void RefreshLeftPointUI()
    {
        // Moves every stage-cap point back to its baseline and gives each key a fresh
        // PictureUIData. This drops the cached label lookups, so the refresh methods find them
        // again.
        var Em_MaxPoint = CurrentStageMaxPointDic.GetEnumerator();

        while (Em_MaxPoint.MoveNext())
        {
            Transform Point = Em_MaxPoint.Current.Value;
            Point.localPosition = Original_CurrentStageMaxPointDic[Em_MaxPoint.Current.Key];

            if (CurrentStageMaxPerObjDic.ContainsKey(Em_MaxPoint.Current.Key))
                CurrentStageMaxPerObjDic[Em_MaxPoint.Current.Key] = new PictureUIData();
            else
                CurrentStageMaxPerObjDic.Add(Em_MaxPoint.Current.Key, new PictureUIData());
        }

        Em_MaxPoint.Dispose();

        var Em_Point = CurrentStagePointDic.GetEnumerator();

        float fWeight = 0f;

        while (Em_Point.MoveNext())
        {
            Transform Point = Em_Point.Current.Value;

            if (GodHeadManager.Instance.GodHeadData.RefiningProps.ContainsKey(Em_Point.Current.Key))
            {
                if (GodHeadManager.Instance.CurrentStageRefiningDic.ContainsKey(Em_Point.Current.Key))
                {
                    // The weight is the divinity's refined value relative to its current stage
                    // cap. A weight of 0.5 places the point halfway between the chart origin and
                    // its baseline position.
                    fWeight = GodHeadManager.Instance.GodHeadData.RefiningProps[Em_Point.Current.Key] / GodHeadManager.Instance.CurrentStageRefiningDic[Em_Point.Current.Key].PropertyValue;

                    // Non-zero weights below the chart's BaseValue are raised to BaseValue so
                    // small values stay visible. A weight of exactly 0 becomes 0.01, which keeps
                    // the point just off the origin.
                    if (fWeight < InsideBorderCompontent.BaseValue)
                    {
                        if (fWeight != 0)
                            fWeight = InsideBorderCompontent.BaseValue;
                        else
                            fWeight = 0.01f;
                    }
                }
            }

            Point.localPosition = Original_CurrentStagePointDic[Em_Point.Current.Key] * fWeight;

            if (CurrentStagePerObjDic.ContainsKey(Em_Point.Current.Key))
                CurrentStagePerObjDic[Em_Point.Current.Key] = new PictureUIData();
            else
                CurrentStagePerObjDic.Add(Em_Point.Current.Key, new PictureUIData());
        }

        Em_Point.Dispose();
    }

    private void RefreshCurrentStagePropertyUI(bool bShow, bool bDetection = false)
    {
        var Em = CurrentStagePerObjDic.GetEnumerator();
        while (Em.MoveNext())
        {
            // The label and effect are looked up once from the point transform and cached on the
            // PictureUIData until RefreshLeftPointUI replaces it.
            PictureUIData Per = Em.Current.Value;
            Per.BaseValueLbl = Per.BaseValueLbl ?? CurrentStagePointDic[Em.Current.Key].Find("BaseValue_Lbl").GetComponent<UILabel>();
            Per.UpdateEffectObj = Per.UpdateEffectObj ?? CurrentStagePointDic[Em.Current.Key].Find("ShenGe_point_Effect").gameObject;

            NGUITools.SetActive(Per.UpdateEffectObj, false);

            if (!GodHeadManager.Instance.GodHeadData.RefiningProps.ContainsKey(Em.Current.Key))
            {
                Per.BaseValueLbl.text = "0";
                return;
            }
            else
            {
                int fPerValue = GodHeadManager.Instance.GodHeadData.RefiningProps[Em.Current.Key];

                // A refined value of 0 shows no number, so only a pending delta, if any, appears.
                string str = fPerValue != 0 ? fPerValue.ToString() : string.Empty;

                if (!bDetection)
                {
                    // In the normal path, deltas appear only when bShow is true. A positive delta
                    // is green with a plus sign and a negative one is red. For example, 40 with a
                    // pending delta of -3 shows "40 [F94F4FFF]-3[-]", and a pending 0 appends a
                    // green " 0".
                    if (bShow)
                    {
                        if (GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.ContainsKey(Em.Current.Key))
                        {
                            NGUITools.SetActive(Per.UpdateEffectObj, true);
                            int PerNoSaveValue = GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps[Em.Current.Key];

                            if (PerNoSaveValue != 0) str += string.Format(" {0}{1}{2}", PerNoSaveValue <= 0 ? "[F94F4FFF]" : "[7AE47AFF]+", PerNoSaveValue, "[-]");
                            else str += "[7AE47AFF] 0[-]";
                        }
                    }
                    else
                    {
                        NGUITools.SetActive(Per.UpdateEffectObj, false);
                    }
                }
                else
                {
                    // The detection path, used when the window opens, shows any pending delta
                    // whatever bShow is, and it omits the leading space before the delta.
                    if (GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.ContainsKey(Em.Current.Key))
                    {
                        NGUITools.SetActive(Per.UpdateEffectObj, true);
                        int PerNoSaveValue = GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps[Em.Current.Key];

                        if (PerNoSaveValue != 0) str += string.Format("{0}{1}{2}", PerNoSaveValue <= 0 ? "[F94F4FFF]" : "[7AE47AFF]+", PerNoSaveValue, "[-]");
                        else str += "[7AE47AFF] 0[-]";
            
                    }
                    else
                    {
                        NGUITools.SetActive(Per.UpdateEffectObj, false);
                    }
                }

                Per.BaseValueLbl.text = str;
            }
        }

        Em.Dispose();
    }

    private void RefreshMaxStagePropertyUI()
    {
        var Em = CurrentStageMaxPerObjDic.GetEnumerator();
        while (Em.MoveNext())
        {
            PictureUIData Per = Em.Current.Value;
            // Fills each stage-cap point label from CurrentStageRefiningDic, caching the label
            // lookup on first use.
            Per.BaseValueLbl = Per.BaseValueLbl ?? CurrentStageMaxPointDic[Em.Current.Key].Find("BaseValue_Lbl").GetComponent<UILabel>();

            if (GodHeadManager.Instance.CurrentStageRefiningDic.ContainsKey(Em.Current.Key))
                Per.BaseValueLbl.text = GodHeadManager.Instance.CurrentStageRefiningDic[Em.Current.Key].PropertyValue.ToString();
            else
                Per.BaseValueLbl.text = "555";
        }

        Em.Dispose();
    }

    /// <summary>
    /// 绘制左侧三角形坐标
    /// </summary>
    /// <param name="vAllPosDic">左侧节点数据</param>
    private Vector3[] RefreshLeftPos(DictionaryView<int, Transform> vAllPosDic)
    {
        // Builds the polygon vertex array in the dictionary's enumeration order. The chart
        // connects vertices in that order.
        Vector3[] Pos = new Vector3[vAllPosDic.Count];

        var Em = vAllPosDic.GetEnumerator();

        int m_nIndex = 0;
        while (Em.MoveNext())
        {
            Pos[m_nIndex] = Em.Current.Value.localPosition;

            m_nIndex++;
        }

        Em.Dispose();

        return Pos;
    }

    /// <summary>
    /// 刷新属性的方法
    /// </summary>
    /// <param name="vPropertyItemObj">按钮对象</param>
    /// <param name="nCurProId">属性ID</param>
    /// <param name="nPropValue">变化值</param>
    /// <param name="bShowUpdateValue">是否显示更新数据</param>
    /// <param name="nLineNumber">-1表示无限制</param>
    private void RefreshModifyProperty(GameObject vPropertyItemObj, int nCurProId, double nPropValue, bool bShowUpdateValue, int nLineNumber = -1)
    {
        // Rebinds the shared row fields to this row's widgets before writing them, so one set of
        // fields serves every row.
        m_jiantou = GetSprite(n_jiantou, vPropertyItemObj);
        m_txtbak = GetSprite(n_txtbak, vPropertyItemObj);
        m_AttributeName = GetLabel(n_AttributeName, vPropertyItemObj);
        m_AttributeLabel = GetLabel(n_AttributeLabel, vPropertyItemObj);
        m_AttributeAddLabel = GetLabel(n_AttributeAddLabel, vPropertyItemObj);
        m_UpdateNum_Lbl = GetLabel(n_UpdateNum_Lbl, vPropertyItemObj);
        m_UpgradeIcon_Spr = GetSprite(n_UpgradeIcon_Spr, vPropertyItemObj);

        // For languages other than "zh", the arrow is moved to the same offset applied to the
        // template in InitializeComponent_Local.
        if (TMLocalization.CurLanguage != "zh")
        {
            m_jiantou.transform.localPosition = new Vector3(70f, -45f, 0f);
        }

        #region 刷新数据
        // Odd row indices show the striped background and even ones hide it, so rows 1, 3, 5 and
        // so on are shaded. An index of -1 leaves the background as it was.
        if (nLineNumber >= 0)
        {
            if (nLineNumber % 2 > 0)
                UtilityFunctions.SetObjActiveState(this.m_txtbak.gameObject, true);
            else
                UtilityFunctions.SetObjActiveState(this.m_txtbak.gameObject, false);
        }

        // The arrow is hidden on the advance tab. On the refine tab it is shown only when an
        // update value is being displayed.
        if (m_JinJie_Toggle.value)
            NGUITools.SetActive(m_jiantou.gameObject, false);

        if (m_JingLian_Toggle.value)
            NGUITools.SetActive(m_jiantou.gameObject, bShowUpdateValue);

        NGUITools.SetActive(m_UpgradeIcon_Spr.gameObject, false);

        RoleTipVO tipVo = ConfigVO<RoleTipVO>.Instance.GetData(nCurProId);

        if (tipVo != null)
        {
            m_AttributeName.text = tipVo.Name;
            // The row value is the current BattleForce. It is also stored in GradeUpDatas as the
            // "before" value for the advance success screen.
            m_AttributeLabel.text = GodHeadManager.Instance.SecondRefiningProList[nCurProId].BattleForce.ToString();

            GradeUpData vPerProData = new GradeUpData(nCurProId, m_AttributeLabel.text, string.Empty, tipVo.Name);

            if (GradeUpDatas.ContainsKey(nCurProId))
                GradeUpDatas[nCurProId] = vPerProData;
            else
                GradeUpDatas.Add(nCurProId, vPerProData);

            if (m_JingLian_Toggle.value)
            {
                NGUITools.SetActive(m_AttributeAddLabel.gameObject, true);
                NGUITools.SetActive(m_UpgradeIcon_Spr.gameObject, false);

                // On the refine tab, a row whose BattleForce has reached or passed its
                // PropertyValue cap shows the "limit reached" text. Otherwise the row shows the
                // cap.
                if (GodHeadManager.Instance.SecondRefiningProList[nCurProId].BattleForce >= GodHeadManager.Instance.SecondRefiningProList[nCurProId].PropertyValue)
                    m_AttributeAddLabel.text = DalbeNo.GetStringByLocalization("STR_GodHead_HasUpperLimit");
                else
                    m_AttributeAddLabel.text = string.Format(DalbeNo.GetStringByLocalization("STR_GodHead_UpperLimitDes"), GodHeadManager.Instance.SecondRefiningProList[nCurProId].PropertyValue);
            }
            else if (m_JinJie_Toggle.value)
            {
                // Drawing a row on the advance tab stops auto mode and leaves the upgrade lock
                // set.
                this.SetAutomaticBtnState(false);

                this.bLockUpgradeBtn = true;

                NGUITools.SetActive(m_UpgradeIcon_Spr.gameObject, !GodHeadManager.Instance.GodHeadData.WhetherFullStage);
                NGUITools.SetActive(m_AttributeAddLabel.gameObject, !GodHeadManager.Instance.GodHeadData.WhetherFullStage);

                if (!GodHeadManager.Instance.GodHeadData.WhetherFullStage)
                {
                    if (GradeUpDatas.ContainsKey(nCurProId))
                    {
                        // The "after" value is current plus the advance gain. For example, 100
                        // plus 20 stores "120" for the success screen. At the final stage no gain
                        // is shown.
                        GradeUpDatas[nCurProId].AffterVal = (GodHeadManager.Instance.SecondRefiningProList[nCurProId].BattleForce + GodHeadManager.Instance.SecondAdvanceProList[nCurProId].PropertyValue).ToString();
                    }

                    m_AttributeAddLabel.text = string.Format("[7AE47AFF]{0}[-]", GodHeadManager.Instance.SecondAdvanceProList[nCurProId].PropertyValue.ToString());
                }
            }
        }

        if (bShowUpdateValue)
        {
            // The update is green when non-negative and red when negative. The arrow sprite is
            // "up" or "down" by sign, and empty for 0.
            m_UpdateNum_Lbl.text = nPropValue >= 0 ? string.Format("[7AE47AFF]{0}[-]", nPropValue) : string.Format("[F94F4FFF]{0}[-]", nPropValue);

            if (nPropValue != 0)
                m_jiantou.spriteName = nPropValue > 0 ? "up" : "down";
            else
            {
                m_jiantou.spriteName = string.Empty;
            }
            
        }
        #endregion

    }
    #region 点击事件
    /// <summary>
    /// 强化神格
    /// </summary>
    private void UpgradeGodHead()
    {
        // Checks spiritual power first, whatever currency is selected. Running short stops auto
        // mode, clears the lock and resets the upgrade type.
        int nCostGold = GodHeadManager.Instance.GodHeadData.RefiningVo.JinBi;
        int nCostDiamond = GodHeadManager.Instance.GodHeadData.RefiningVo.ZuanShi;

        int n_NeedLingLi = GodHeadManager.Instance.GodHeadData.RefiningVo.LingLi;

        if (AldaRix.GameEngine.Logic.Global.Data.roleData.LingLi < n_NeedLingLi)
        {
            Super.ShowGuideWindow(UIHelper.GetGoodIDByCurrencyType(MoneyTypes.GodHeadLingLi));

            if (BAutomaticUpgrade)
            {
                // A mass-diamond run that runs out discards its pending results and redraws the
                // screen without deltas before stopping.
                if (this.EUpgradeType == EGodHeadUpgradeType.EMassDiamond)
                {
                    GodHeadManager.Instance.SecondNotSaveProList.Clear();
                    GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Clear();

                    this.RefiningSuccessful(0);
                }
            }

            this.SetAutomaticBtnState(false);

            this.bLockUpgradeBtn = false;

            this.EUpgradeType = EGodHeadUpgradeType.None;

            return;
        }

        if (m_IsSelectGoldToggle.value)
        {
            // The gold path checks Money1 against the gold cost and stops auto mode if it is
            // short. Otherwise it sends a refine request tagged with the current upgrade type.
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.Money1 < nCostGold)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);

                this.SetAutomaticBtnState(false);

                this.bLockUpgradeBtn = false;

                return;
            }
            else
            {
                GodHeadManager.Instance.CMD_SHENGE_REFINING_UpMsg(this.EUpgradeType);
            }
        }
        else if (m_IsSelectDiamonToggle.value)
        {
            // When the AutoGodHead setting is on, diamond refines go through a confirmation box.
            // The balance check runs again inside the confirm callback, because it runs later than
            // this call.
            if (AldaRix.GameEngine.Logic.Global.Data.AutoGodHead && WhetherShowMessageBox)
            {
                DalbeNo.MessageBoxCanSelect(
                DalbeNo.GetStringByLocalization("STR_GodHead_CostDiamond"),
                (e) => 
                { 
                    if (AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney < nCostDiamond)
                    {
                        Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);

                        this.SetAutomaticBtnState(false);

                        this.bLockUpgradeBtn = false;

                        this.EUpgradeType = EGodHeadUpgradeType.None;

                        return;
                    }
                    else
                    {
                        GodHeadManager.Instance.CMD_SHENGE_REFINING_UpMsg(this.EUpgradeType);
                    }

                    // After the first confirmed mass-diamond refine, further prompts are
                    // suppressed. SetAutomaticBtnState(false) turns prompting back on.
                    if (this.EUpgradeType == EGodHeadUpgradeType.EMassDiamond)
                        WhetherShowMessageBox = false;
                }, (t) => 
                { 
                    // Cancelling clears the lock, resets the type and stops auto mode, so the
                    // Update loop does not send again.
                    this.bLockUpgradeBtn = false;

                    this.EUpgradeType = EGodHeadUpgradeType.None;

                    this.SetAutomaticBtnState(false);

                    return; 
                }, 
                MsgBoxUILogic.MsgBoxBtnType.IsGodHead, 40, nCostDiamond, string.Empty, string.Empty);
            }
            else
            {
                if (AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney < nCostDiamond)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);

                    return;
                }
                else
                {
                    GodHeadManager.Instance.CMD_SHENGE_REFINING_UpMsg(this.EUpgradeType);
                }
            }
        }
    }

    /// <summary>
    /// 突破神格
    /// </summary>
    private void UpStageGodHead()
    {
    }

    /// <summary>
    /// 保存属性
    /// </summary>
    private void SaveProperty()
    {
        // Sends the save request. The screen is redrawn by SaveSuccessful when it is called.
        GodHeadManager.Instance.CMD_SHENGE_REFINING_SAVE_UpMsg();
    }
    #endregion

    /// <summary>
    /// 设置神格ICON
    /// </summary>
    private void RefresPersonalityUI()
    {
        // Redraws every divinity that has a slot. The arrow is shown when its pending unsaved
        // change is not zero.
        var Em = GodHeadManager.Instance.DivinityVODic.GetEnumerator();
    
        while (Em.MoveNext())
        {
            DivinityVO Vo = Em.Current.Value;
    
            if (PersonalityObjDic.ContainsKey(Vo.ID))
            {
                bool bShowArrorSpr = GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.ContainsKey(Vo.ID) && GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps[Vo.ID] != 0 ? true : false;
    
                SetPersonalityUIData(Vo, PersonalityObjDic[Vo.ID], bShowArrorSpr);
            }
        }
        Em.Dispose();
    }
    
    private void SetPersonalityUIData(DivinityVO vVo, PersonalityUIData vUIData, bool bShowArrorSpr = true)
    {
        // Child widgets are resolved once and cached on the slot data with ??. The background
        // object, however, is looked up on every call.
        vUIData.SelectSpr = vUIData.SelectSpr ?? GetSprite("PersonalitySelect_Spr", vUIData.PersonalityObj);
        vUIData.IconSpr = vUIData.IconSpr ?? GetSprite("Icon_Spr", vUIData.PersonalityObj);
        vUIData.UpdateIconSpr = vUIData.UpdateIconSpr ?? GetSprite("PersonalityUpgradeIcon_Spr", vUIData.PersonalityObj);
        vUIData.NameLbl = vUIData.NameLbl ?? GetLabel("Name_Lbl", vUIData.PersonalityObj);
        vUIData.PropertyValueLbl = vUIData.PropertyValueLbl ?? GetLabel("PropertyValue_Lbl", vUIData.PersonalityObj);
        GameObject BgObject = GetGameObject(n_Bg_Spr, vUIData.PersonalityObj);
        vUIData.PersonalityListener = vUIData.PersonalityListener ?? BgObject.GetComponent<UIEventListener>();
        vUIData.MainEffect = vUIData.MainEffect ?? GetGameObject("ShenGe_xuanze", vUIData.PersonalityObj);

        GodHeadPropertyData vPropertyData = GodHeadManager.Instance.GetDivinityPropertyById(vVo.ID);
    
        // The upgrade icon is turned off before being set, which restarts it whenever it is shown
        // again.
        NGUITools.SetActive(vUIData.UpdateIconSpr.gameObject, false);
        NGUITools.SetActive(vUIData.UpdateIconSpr.gameObject, bShowArrorSpr);

        NGUITools.SetActive(vUIData.MainEffect, false);
        NGUITools.SetActive(vUIData.SelectSpr.gameObject, false);
    
        vUIData.IconSpr.spriteName = vVo.Icon;
    
        if (vPropertyData != null)
        {
            string PropertyColor = string.Empty;
    
            if (bShowArrorSpr)
            {
                // A negative pending change gives a "down" arrow and a red name. Zero or positive
                // gives "up" and green.
                vUIData.UpdateIconSpr.spriteName = GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps[vVo.ID] < 0 ? "down" : "up";
                PropertyColor = GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps[vVo.ID] < 0 ? "[F94F4FFF]" : "[7AE47AFF]";
            }
    
            RoleTipVO vRoleTipData = ConfigVO<RoleTipVO>.Instance.GetData(vPropertyData.PropertyId);
    
            if (vRoleTipData != null)
            {
                vUIData.NameLbl.text = string.Format("{0}{1}", vVo.Name, AldaRix.GameEngine.Logic.Global.GetLaDingNum(AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel)) ;
    
                if (!string.IsNullOrEmpty(PropertyColor))
                    vUIData.NameLbl.text = string.Format("{0}{1}[-]", PropertyColor, vUIData.NameLbl.text);
    
                // Values strictly between 0 and 1 are treated as fractions and shown as
                // percentages. For example, 0.05 becomes "+5%", while 8 stays "+8%".
                float vPropertyValue = vPropertyData.PropertyValue > 0 && vPropertyData.PropertyValue < 1 ? vPropertyData.PropertyValue * 100 : vPropertyData.PropertyValue;
    
                vUIData.PropertyValueLbl.text = string.Format("[9ACEFF]{0}[-] +{1}%", vRoleTipData.Name, vPropertyValue.ToString());
    
                // The click handler captures this divinity and its property data, so the
                // introduction popup shows the values from the moment of the last redraw.
                vUIData.PersonalityListener.onClick = (e) => 
                {
                    NGUITools.SetActive(m_IntroduceObj, true);
                    m_PerName_Lbl.text = vVo.Name;
                    m_PerDesc_Lbl.text = vVo.Description;
                    m_PerIcon_Spr.spriteName = vVo.Icon;
                    NGUITools.SetActive(m_CurrentState_Lbl.gameObject, false);
                    NGUITools.SetActive(m_PerState_Btn.gameObject, false);

                    // State rules: the main divinity shows the main label. A refined divinity
                    // below the main one's value shows "not activated", and one at or above it
                    // gets the set-as-main button. If the main divinity has no refined entry, the
                    // label shows "not activated".
                    if (GodHeadManager.Instance.GodHeadData.MainPersonalityId == vVo.ID)
                    {
                        NGUITools.SetActive(m_CurrentState_Lbl.gameObject, true);
                        m_CurrentState_Lbl.text = TMLocalization.Get("STR_ZHUSHENGE124");
                    }
                    else
                    {
                        if (GodHeadManager.Instance.GodHeadData.RefiningProps.ContainsKey(vVo.ID))
                        {
                            if (GodHeadManager.Instance.GodHeadData.RefiningProps.ContainsKey(GodHeadManager.Instance.GodHeadData.MainPersonalityId))
                            {
                                if (GodHeadManager.Instance.GodHeadData.RefiningProps[vVo.ID] < GodHeadManager.Instance.GodHeadData.RefiningProps[GodHeadManager.Instance.GodHeadData.MainPersonalityId])
                                {
                                    NGUITools.SetActive(m_CurrentState_Lbl.gameObject, true);
                                    m_CurrentState_Lbl.text = TMLocalization.Get("STR_WEIJIHUO12");
                                }
                                else
                                {
                                    NGUITools.SetActive(m_PerState_Btn.gameObject, true);
                                }
                            }
                            else
                            {
                                NGUITools.SetActive(m_CurrentState_Lbl.gameObject, true);
                                m_CurrentState_Lbl.text = TMLocalization.Get("STR_WEIJIHUO12");
                            }
                        }
                    }

                    string CurOpenCondition = string.Format(DalbeNo.GetStringByLocalization("STR_GodHead_OpenCondition"), AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel.ToString());

                    m_CurOpenCondition_Lbl.text = string.Format("{0}{1}[-]", "[7AE47A]", CurOpenCondition);

                    float CurPropertyValue = vPropertyData.PropertyValue > 0 && vPropertyData.PropertyValue < 1 ? vPropertyData.PropertyValue * 100 : vPropertyData.PropertyValue;
                    m_CurCondition_Lbl.text = string.Format("{0} +{1}%", vRoleTipData.Name, CurPropertyValue.ToString());

                    // Next-stage information appears only when RefiningVODic has an entry for the
                    // level after the current one. Otherwise the "none" text is shown.
                    int nNextStage = AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel + 1;
                    if (GodHeadManager.Instance.RefiningVODic.ContainsKey(nNextStage))
                    {
                        string NextOpenCondition = string.Format(DalbeNo.GetStringByLocalization("STR_GodHead_OpenCondition"), nNextStage.ToString());
                        m_OpenCondition_Lbl.text = string.Format("{0}{1}[-]", "[F94F4F]", NextOpenCondition);

                        GodHeadPropertyData vNextPropertyData = GodHeadManager.Instance.GetDivinityPropertyById(vVo.ID, nNextStage);
                        float NextPropertyValue = vNextPropertyData.PropertyValue > 0 && vNextPropertyData.PropertyValue < 1 ? vNextPropertyData.PropertyValue * 100 : vNextPropertyData.PropertyValue;
                        m_NextCondition_Lbl.text = string.Format("{0} +{1}%", vRoleTipData.Name, NextPropertyValue.ToString());
                    }
                    else
                    {
                        m_OpenCondition_Lbl.text = string.Empty;
                        m_NextCondition_Lbl.text = DalbeNo.GetStringByLocalization("STR_Common_None");
                    }
    
                    // The set-main button is reassigned on each popup, so it always targets the
                    // divinity opened last.
                    m_PerState_Btn.MouseLeftButtonUp = (s) => 
                    {
                        GodHeadManager.Instance.CMD_SHENGE_SET_MAIN_UpMsg(vVo.ID);
                    };
                };
            }

            // Highlighting applies only to divinities whose refined value equals the main one's.
            // For example, with the main at 40, a divinity at 40 qualifies and one at 35 does not.
            // The glow needs a main value above 0, and the select sprite marks only the main
            // divinity. RefiningProps must contain this ID.
            if (GodHeadManager.Instance.GodHeadData.MainPersonalityId > 0 && GodHeadManager.Instance.GodHeadData.RefiningProps[vVo.ID] == GodHeadManager.Instance.GodHeadData.RefiningProps[GodHeadManager.Instance.GodHeadData.MainPersonalityId])
            {
                if (GodHeadManager.Instance.GodHeadData.RefiningProps[GodHeadManager.Instance.GodHeadData.MainPersonalityId] > 0)
                    NGUITools.SetActive(vUIData.MainEffect, true);
                else
                    NGUITools.SetActive(vUIData.MainEffect, false);

                if (GodHeadManager.Instance.GodHeadData.MainPersonalityId == vVo.ID)
                    NGUITools.SetActive(vUIData.SelectSpr.gameObject, true);
                else
                    NGUITools.SetActive(vUIData.SelectSpr.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(vUIData.SelectSpr.gameObject, false);
            }
        }
    }

    #region 突破成功界面展示的属性刷新
    /// <summary>
    /// 突破成功展示界面
    /// </summary>
    public void ShowAdvanceSuccessEffect()
    {
        // Opens the success window and fills it with row 1 for the level change (level 3 to 4
        // shows "3" and "4" with the level suffix). Rows 2 onward come from GradeUpDatas in
        // enumeration order.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess);

        var vUI = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess) as GradeUpSuccessLogic;

        int PropertyCount = 2;

        DictionaryView<int, GradeUpData> ShowGradeUpData = new DictionaryView<int, GradeUpData>();

        // Multi-language builds use a format string for the level text. Other builds append a
        // suffix string to the number.
        if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage)
            ShowGradeUpData.Add(1, new GradeUpData(0, string.Format(TMLocalization.Get("STR_JIE69"), AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel.ToString()), string.Format(TMLocalization.Get("STR_JIE69"), (AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel + 1)).ToString(), string.Empty));
        else
            ShowGradeUpData.Add(1, new GradeUpData(0, AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel.ToString() + TMLocalization.Get("STR_JIE5086"), (AldaRix.GameEngine.Logic.Global.Data.roleData.GodHeadLevel + 1).ToString() + TMLocalization.Get("STR_JIE5086"), string.Empty));

        var Em = GradeUpDatas.GetEnumerator();

        while (Em.MoveNext())
        {
            ShowGradeUpData.Add(PropertyCount, Em.Current.Value);
            PropertyCount++;
        }

        Em.Dispose();

        // The data is passed only if the opened window resolves to GradeUpSuccessLogic.
        if (vUI != null)
            vUI.ShowData(string.Empty, ShowGradeUpData);
    }
    #endregion

    /// <summary>
    /// 检测红点
    /// </summary>
    private void SetRedPoint()
    {
        // Records the red dot only while it is visible. The key combines the role ID and today's
        // year, month and day.
        if (m_RedPoint.activeSelf)
        {
            DateTime dt = Global.GetCorrectDateTime();

            string GodHeadKey = string.Format("{0}:GodHead_{1}_{2}_{3}", Global.Data.roleData.RoleID, dt.Year, dt.Month, dt.Day);

            bool bHasRedPoint = PlayerPrefs.GetInt(GodHeadKey, 0) == 1;

            // On the first sighting of a day, the key stored for the previous day is deleted and
            // today's key is saved and remembered under LastKey. Each role therefore keeps at most
            // one daily key.
            if (!bHasRedPoint)
            {
                string LastKey = string.Format("{0}:GoHeadLastKey", Global.Data.roleData.RoleID);

                string lastKeyVal = PlayerPrefs.GetString(LastKey, string.Empty);

                if (!string.IsNullOrEmpty(lastKeyVal))
                {
                    PlayerPrefs.DeleteKey(lastKeyVal);
                }

                PlayerPrefs.SetInt(GodHeadKey, 1);
                PlayerPrefs.Save();

                PlayerPrefs.SetString(LastKey, GodHeadKey);
                PlayerPrefs.Save();
            }
        }
    }

    #region Toggle 事件
    /// <summary>
    /// 自动强化按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnAutomaticUpgrade_BtnClick(GameObject go)
    {
        // Auto mode starts only from the off state with diamonds selected, and it uses the
        // mass-diamond type. Any other click, including one with gold selected, stops it.
        if (!BAutomaticUpgrade && m_IsSelectDiamonToggle.value)
        {
            SetAutomaticBtnState(true);
            this.EUpgradeType = EGodHeadUpgradeType.EMassDiamond;
        }
        else
        {
            StopAutomicUpgrade();
        }
    }

    /// <summary>
    /// 停止自动强化
    /// </summary>
    private void StopAutomicUpgrade()
    {
        // Stopping discards pending unsaved results and redraws with RefiningSuccessful(0). The
        // type is reset afterwards, so that redraw still sees the previous type.
        SetAutomaticBtnState(false);

        GodHeadManager.Instance.SecondNotSaveProList.Clear();
        GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Clear();

        RefiningSuccessful(0);

        this.EUpgradeType = EGodHeadUpgradeType.None;
    }

    /// <summary>
    /// 手动强化
    /// </summary>
    /// <param name="go"></param>
    private void OnManuallyUpgrade_BtnClick(GameObject go)
    {
        // Manual clicks are ignored during a mass-diamond run. Otherwise any auto mode is stopped
        // and the lock is set until the result arrives.
        if (this.BAutomaticUpgrade && this.EUpgradeType == EGodHeadUpgradeType.EMassDiamond)
            return;

        this.SetAutomaticBtnState(false);

        this.bLockUpgradeBtn = true;

        // The upgrade type follows the selected currency. In gold mode the save button is
        // refreshed, and the auto button hidden, before the request is sent.
        if (m_IsSelectGoldToggle.value)
        {
            this.EUpgradeType = EGodHeadUpgradeType.EGold;

            NGUITools.SetActive(m_SaveResult_Btn.gameObject, true);

            if (GodHeadManager.Instance.GodHeadData.RefiningNoSaveProps.Count > 0)
                m_SaveResult_Btn.isEnabled = true;
            else
                m_SaveResult_Btn.isEnabled = false;

            NGUITools.SetActive(m_AutomaticUpgrade_Btn.gameObject, false);
        }
        else if (m_IsSelectDiamonToggle.value)
        {
            this.EUpgradeType = EGodHeadUpgradeType.EDiamond;
        }

        this.UpgradeGodHead();
    }

    /// <summary>
    /// 保存临时属性
    /// </summary>
    /// <param name="go"></param>
    private void OnSaveResult_BtnClick(GameObject go)
    {
        this.SaveProperty();
    }

    /// <summary>
    /// 进阶
    /// </summary>
    /// <param name="go"></param>
    private void OnUpStage_BtnClick(GameObject go)
    {
        // Sends the advance request. The follow-up display is handled by SetAdvanceSuccessful when
        // it is called.
        GodHeadManager.Instance.CMD_SHENGE_ADVANCE_UpMsg();
    }

    /// <summary>
    /// 帮助 
    /// </summary>
    /// <param name="go"></param>
    private void OnHelp_BtnClick(GameObject go)
    {
        NGUITools.SetActive(m_HelpPanel, true);
    }

    /// <summary>
    /// 关闭帮助 
    /// </summary>
    /// <param name="go"></param>
    private void OnCloseHelp_BtnClick(GameObject go)
    {
        NGUITools.SetActive(m_HelpPanel, false);
    }
    #endregion


    private void SetAutomaticBtnState(bool bAutomatic)
    {
        // The flag is stored before the null check, so Close can stop auto mode even when the
        // widgets were never bound.
        BAutomaticUpgrade = bAutomatic;

        if (m_AutoUpgradeLight_Spr == null || m_AutomaticUpgrade_Lbl == null)
            return;

        // Turning auto off also releases the lock and re-enables the diamond confirmation prompt.
        // Turning it on lights the button and switches its label to the stop text.
        if (!BAutomaticUpgrade)
        {
            this.bLockUpgradeBtn = false;
            NGUITools.SetActive(m_AutoUpgradeLight_Spr, false);
            m_AutomaticUpgrade_Lbl.text = DalbeNo.GetStringByLocalization("STR_GodHead_AutomaticJingLian");

            WhetherShowMessageBox = true;
        }
        else
        {
            NGUITools.SetActive(m_AutoUpgradeLight_Spr, true);
            m_AutomaticUpgrade_Lbl.text = DalbeNo.GetStringByLocalization("STR_GodHead_StopAutomaticJingLian");
        }
    }
}
