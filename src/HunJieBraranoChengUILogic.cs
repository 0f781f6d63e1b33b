/*
 * Runs a full-screen upgrade window for a grade-and-heart progression, where each (grade, heart)
 * step is a WeddingRingCultureVO row with costs, experience, attributes and a 3D model. After the
 * prefab loads, OnUILoadFinish counts the top grade and requests data through Game.GetHunJieInfo.
 * The public OpenHunJie and Refresh then write the shared state (m_MyGrade, m_MyHeart, Exp) and
 * repaint cost, stars, attributes, progress bar and model from it. Upgrade clicks call RefreshCost
 * first, so the enough-flags it sets are current when SendMsg reads them and picks request mode 0
 * or 1. Update drives the timed auto-upgrade loop and the short cooldown on manual clicks.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AldaRix;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using Server.Data;
using ProtoBuf;
using System.IO;
using AldaRix.GameEngine.Logic;
using static AldaRix.GameEngine.Network.GameInstance;
using AldaRix.GameFramework.Logic;
using Client;
using AldaRix.Common;

/// <summary>
/// Window logic driven by the TMUIBase life cycle. Widget fields stay null until
/// InitializeComponent succeeds, so the handlers assume the prefab has loaded.
/// </summary>
public class HunJieBraranoChengUILogic : TMUIBase
{
    #region properties
    /// <summary>
    /// Child object names passed to the Get* lookups in InitializeComponent. Each must match a node
    /// name in the loaded prefab, or the lookup leaves its field unset.
    /// </summary>
    protected const string n_RightBtn = "RightBtn";
    protected const string n_LeftBtn = "LeftBtn";
    protected const string n_UP_Button = "UP_Button";
    protected const string n_AutoUP_Button = "AutoUP_Button";
    protected const string n_CloseRemovePK_Button = "CloseRemovePK_Button";
    protected const string n_DaoJuBuZuPanel_Button = "DaoJuBuZuPanel_Button";
    protected const string n_PeiDai_Button = "PeiDai_Button";
    protected const string n_GoToFashion = "GoToFashion";
    protected const string n_BtnAttr = "BtnAttr";
    protected const string n_StateSprite = "StateSprite";
    protected const string n_luck_img_13 = "luck_img_13";
    protected const string n_ZanDouLi_Label = "ZanDouLi_Label";
    protected const string n_Name_Label = "Name_Label";
    protected const string n_Level_Label = "Level_Label";
    protected const string n_0_value_1 = "0_value_1";
    protected const string n_0_value_2 = "0_value_2";
    protected const string n_2_value_1 = "2_value_1";
    protected const string n_2_value_2 = "2_value_2";
    protected const string n_3_value_1 = "3_value_1";
    protected const string n_3_value_2 = "3_value_2";
    protected const string n_4_value_1 = "4_value_1";
    protected const string n_4_value_2 = "4_value_2";
    protected const string n_6_value_1 = "6_value_1";
    protected const string n_6_value_2 = "6_value_2";
    protected const string n_5_value_1 = "5_value_1";
    protected const string n_5_value_2 = "5_value_2";
    protected const string n_ProgressBarNum_Label = "ProgressBarNum_Label";
    protected const string n_DaoJuBuZuCost_Label = "DaoJuBuZuCost_Label";
    protected const string n_AutoUP_label = "AutoUP_label";
    protected const string n_UP_label = "UP_label";
    protected const string n_CostGlodNum_Label = "CostGlodNum_Label";
    protected const string n_1_value_1 = "1_value_1";
    protected const string n_1_value_2 = "1_value_2";
    protected const string n_WeiHuoDeLabel = "WeiHuoDeLabel";
    protected const string n_WeiJiHuoLabel = "WeiJiHuoLabel";
    protected const string n_ZhanLiLabel = "ZhanLiLabel";
    protected const string n_jieshuLb = "jieshuLb";
    protected const string n_ChiBangName = "ChiBangName";
    protected const string n_SGrade = "SGrade";
    protected const string n_TGrade = "TGrade";
    protected const string n_Name_0 = "Name_0";
    protected const string n_Name_1 = "Name_1";
    protected const string n_Name_2 = "Name_2";
    protected const string n_Name_3 = "Name_3";
    protected const string n_Name_4 = "Name_4";
    protected const string n_Name_5 = "Name_5";
    protected const string n_Name_6 = "Name_6";
    protected const string n_isAutoToggle = "isAutoToggle";
    protected const string n_isDontShowToggle = "isDontShowToggle";
    protected const string n_HideToggle = "HideToggle";
    protected const string n_ModalItem = "ModalItem";
    protected const string n_NeedItemObj = "NeedItemObj";
    protected const string n_DaoJuBuZuPanel = "DaoJuBuZuPanel";
    protected const string n_StarsObj = "StarsObj";
    protected const string n_NeedItemPanel = "NeedItemPanel";
    protected const string n_LightKuangObj2 = "LightKuangObj2";
    protected const string n_BaoJiSpr = "BaoJiSpr";
    protected const string n_TeXiaoPanel = "TeXiaoPanel";
    protected const string n_chibang_yumao_effect01 = "chibang_yumao_effect01";
    protected const string n_chibang_yumao_effect02 = "chibang_yumao_effect02";
    protected const string n_chibang_yumao_effect03 = "chibang_yumao_effect03";
    protected const string n_chibang_yumao_effect04 = "chibang_yumao_effect04";
    protected const string n_chibang_yumao_effect05 = "chibang_yumao_effect05";
    protected const string n_chibang_yumao_effect06 = "chibang_yumao_effect06";
    protected const string n_chibang_yumao_effect07 = "chibang_yumao_effect07";
    protected const string n_chibang_yumao_effect08 = "chibang_yumao_effect08";
    protected const string n_chibang_yumao_effect09 = "chibang_yumao_effect09";
    protected const string n_chibang_yumao_effect10 = "chibang_yumao_effect10";
    protected const string n_tongyong_shengjie_big = "tongyong_shengjie_big";
    protected const string n_UpHongDian = "UpHongDian";
    protected const string n_TeXiao = "TeXiao";
    protected const string n_ChiBang_BaoJi = "ChiBang_BaoJi";
    protected const string n_ChiBang_DaBaoJi = "ChiBang_DaBaoJi";
    protected const string n_ChiBang_BaoJi_effect = "ChiBang_BaoJi_effect";
    protected const string n_ChiBang_DaBaoJi_effect = "ChiBang_DaBaoJi_effect";
    protected const string n_NewRoot = "NewRoot";
    protected const string n_bg_2 = "bg_2";
    protected const string n_FashionRoot = "FashionRoot";
    protected const string n_FlyScrollView = "FlyScrollView";
    protected const string n_FlyGrid = "FlyGrid";
    protected const string n_arrow = "Arrow";
    protected const string n_ProgressBar = "ProgressBar";
    /// <summary>
    /// These names are looked up under m_JiaChengUI rather than the window root, except
    /// BaoJiEffect.
    /// </summary>
    private const string n_JiaChengUI = "JiaChengUI";
    private const string n_BgEventObj = "BgEventObj";
    private const string n_BaoJiEffect = "BaoJiEffect";
    private const string n_Foreground = "Foreground";
    protected const string n_TitleName_Lbl = "TitleName_Lbl";
    protected const string n_Current_Lbl = "Current_Lbl";
    protected const string n_CurCondition_Lbl = "CurCondition_Lbl";
    protected const string n_Next_Lbl = "Next_Lbl";
    protected const string n_NextCondition_Lbl = "NextCondition_Lbl";
    protected const string n_CurCondition_Lbl2 = "CurCondition_Lbl2";
    protected const string n_ItemAddAttr = "ItemAddAttr";
    protected const string n_BgEventObj_Spr = "BgEventObj_Spr";
    protected const string n_CurPropertiesGrid = "CurPropertiesGrid";
    protected const string n_NextPropertiesGrid = "NextPropertiesGrid";

    /// <summary>
    /// Widget references filled once per load by InitializeComponent and used by every refresh
    /// method below.
    /// </summary>
    protected TMButton m_RightBtn;
    protected TMButton m_LeftBtn;
    protected TMButton m_UP_Button;
    protected TMButton m_AutoUP_Button;
    protected TMButton m_CloseRemovePK_Button;
    protected TMButton m_DaoJuBuZuPanel_Button;
    protected TMButton m_PeiDai_Button;
    protected TMButton m_GoToFashion;
    protected TMButton m_BtnAttr;
    protected UISprite m_StateSprite;
    protected UISprite m_luck_img_13;
    protected UILabel m_ZanDouLi_Label;
    protected UILabel m_Name_Label;
    protected UILabel m_Level_Label;
    protected UILabel m_0_value_1;
    protected UILabel m_0_value_2;
    protected UILabel m_2_value_1;
    protected UILabel m_2_value_2;
    protected UILabel m_3_value_1;
    protected UILabel m_3_value_2;
    protected UILabel m_4_value_1;
    protected UILabel m_4_value_2;
    protected UILabel m_6_value_1;
    protected UILabel m_6_value_2;
    protected UILabel m_5_value_1;
    protected UILabel m_5_value_2;
    protected UILabel m_ProgressBarNum_Label;
    protected UILabel m_DaoJuBuZuCost_Label;
    protected UILabel m_AutoUP_label;
    protected UILabel m_UP_label;
    protected UILabel m_CostGlodNum_Label;
    protected UILabel m_1_value_1;
    protected UILabel m_1_value_2;
    protected UILabel m_WeiHuoDeLabel;
    protected UILabel m_WeiJiHuoLabel;
    protected UILabel m_ZhanLiLabel;
    protected UILabel m_jieshuLb;
    protected UILabel m_ChiBangName;
    protected UILabel m_SGrade;
    protected UILabel m_TGrade;
    protected UILabel m_Name_0;
    protected UILabel m_Name_1;
    protected UILabel m_Name_2;
    protected UILabel m_Name_3;
    protected UILabel m_Name_4;
    protected UILabel m_Name_5;
    protected UILabel m_Name_6;
    protected UIToggle m_isAutoToggle;
    protected UIToggle m_isDontShowToggle;
    protected UIToggle m_HideToggle;
    protected GameObject m_ModalItem;
    protected GameObject m_NeedItemObj;
    protected GameObject m_DaoJuBuZuPanel;
    protected GameObject m_StarsObj;
    protected GameObject m_NeedItemPanel;
    protected GameObject m_LightKuangObj2;
    protected GameObject m_BaoJiSpr;
    protected GameObject m_TeXiaoPanel;
    protected GameObject m_chibang_yumao_effect01;
    protected GameObject m_chibang_yumao_effect02;
    protected GameObject m_chibang_yumao_effect03;
    protected GameObject m_chibang_yumao_effect04;
    protected GameObject m_chibang_yumao_effect05;
    protected GameObject m_chibang_yumao_effect06;
    protected GameObject m_chibang_yumao_effect07;
    protected GameObject m_chibang_yumao_effect08;
    protected GameObject m_chibang_yumao_effect09;
    protected GameObject m_chibang_yumao_effect10;
    protected GameObject m_tongyong_shengjie_big;
    protected GameObject m_UpHongDian;
    protected GameObject m_TeXiao;
    protected GameObject m_ChiBang_BaoJi;
    protected GameObject m_ChiBang_DaBaoJi;
    protected GameObject m_ChiBang_BaoJi_effect;
    protected GameObject m_ChiBang_DaBaoJi_effect;
    protected GameObject m_NewRoot;
    protected GameObject m_bg_2;
    protected GameObject m_FashionRoot;
    protected UIScrollView m_FlyScrollView;
    protected UIGrid m_FlyGrid;
    protected GameObject m_Arrow;
    protected TMSlider m_ProgressBar;
    protected GameObject m_JiaChengUI;
    private GameObject m_BgEventObj;
    private GameObject m_BaoJiEffect;
    private UISprite m_Foreground;
    protected UILabel m_TitleName_Lbl;
    protected UILabel m_Current_Lbl;
    protected UILabel m_CurCondition_Lbl;
    protected UILabel m_Next_Lbl;
    protected UILabel m_NextCondition_Lbl;
    protected UILabel m_CurCondition_Lbl2;
    protected UILabel m_ItemAddAttr;
    protected GameObject m_BgEventObj_Spr;
    protected UIGrid m_CurPropertiesGrid;
    protected UIGrid m_NextPropertiesGrid;
    /// <summary>
    /// The four grade and heart values hold whatever the last OpenHunJie or Refresh call passed in.
    /// Cost, experience and bonus lookups all read them.
    /// </summary>
    private int m_MyGrade;                                  // 已拥有的阶数
    private int m_MyHeart;                                  // 已拥有的星数
    private int m_OtherGrade;                               // 对方的阶数
    private int m_OtherHeart;                               // 对方的星数
    /// <summary>
    /// Experience inside the current step. It is kept so browsing back to the owned grade can
    /// redraw the bar through Refresh.
    /// </summary>
    private float Exp;                                      // 当前经验
    /// <summary>
    /// Grade being browsed with the arrow buttons. It can differ from m_MyGrade and is reset to it
    /// whenever Refresh or OpenHunJie runs.
    /// </summary>
    private int SelectGrade;                                // 显示阶数
    private bool isAutoUp = false;                          // 表示是否为自动提升
    /// <summary>
    /// Mirrors m_isAutoToggle. When true, NextProvideExp comes from ZuanShiToExp, and SendMsg may
    /// send mode 1 when items are short.
    /// </summary>
    private bool m_ChooseTogle = false;
    private int CurGradeNeedExp;                            // 当前阶数需要的经验值
    private TMUIStars uiStars;
    /// <summary>
    /// Experience one upgrade provides at the current step, shown in the floating tip after a
    /// successful upgrade.
    /// </summary>
    private float NextProvideExp;
    /// <summary>
    /// Diamond cost of the current step, copied from ZuanShiCost by RefreshCost and written into
    /// the confirm panel by SetCostPanel.
    /// </summary>
    private int zuanShiNum = 0;
    /// <summary>
    /// Goods id of the required item, passed to the guide window when the item is short.
    /// </summary>
    private int goodId = 0;
    /// <summary>
    /// Heart value RefreshStar last acted on. OpenHunJie seeds it, so the first RefreshStar after
    /// opening does not count as a change.
    /// </summary>
    private int lastStar = 0;
    /// <summary>
    /// The three enough-flags start true, are rewritten by RefreshCost, and are read by SendMsg to
    /// decide whether a request goes out.
    /// </summary>
    private bool costItemEnough = true;
    private bool JinBiEnough = true;
    private bool ZuanShiEnough = true;
    /// <summary>
    /// Ten looping effects, one per heart. HideEffect indexes them from 0, so a heart value above
    /// 10 would run past the array.
    /// </summary>
    private GameObject[] m_YuMaoStars = new GameObject[10];
    /// <summary>
    /// Pool entries are kept for the life of the window and reused by TiShiPool when inactive.
    /// </summary>
    private List<GameObject> TiShiList = new List<GameObject>();  // 提示label的列表池
    /// <summary>
    /// Number of rows whose Heart is 10, computed in OnUILoadFinish and used everywhere as the
    /// highest grade.
    /// </summary>
    private int MaxNum;

    /// <summary>
    /// Auto-upgrade interval in seconds. The manual click cooldown is half of it, so 1 second gives
    /// 0.5 seconds.
    /// </summary>
    private float m_Time = 1f;
    /// <summary>
    /// CanShouDong gates manual sends. IsUpBtnClick starts the cooldown timer in Update that turns
    /// CanShouDong back on.
    /// </summary>
    private bool CanShouDong = true;
    private bool IsUpBtnClick = true;
    private bool hide;                                      // 不再提示
    /// <summary>
    /// Set when the auto button opened the confirm panel. ConfirmClick turns it into real auto
    /// mode, and CancelClick drops it.
    /// </summary>
    private bool auto;                                      // 自动提升

    /// <summary>
    /// Reused buffer returned by GetBaseTotalAttr. Every caller gets the same instance, so a second
    /// call overwrites what the first returned.
    /// </summary>
    private Dictionary<int, float> AttrDic = new Dictionary<int, float>();
    private Dictionary<int, float> OriginalDic = new Dictionary<int, float>();
    private float time = 0f;                                // 自动加倍倒计时
    private float shouDongTime = 0f;
    private bool canUp = false;                             // 自动加倍变量
    /// <summary>
    /// While true, the Up button stays disabled until Update sees that both isAutoUp and auto are
    /// false.
    /// </summary>
    private bool IsAutoUpClick = false;
    private bool ReceiveData = false;
    /// <summary>
    /// Icon last placed by RefreshCost, returned through ReleaseGoodIcons when the window closes.
    /// </summary>
    private GoodsIcon m_icon;
    private Modal3DShow m_model;
    #endregion

    #region virtual function
    /// <summary>
    /// Identifies this window to the UI framework, for example for GetUIInstanceByType lookups.
    /// </summary>
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HunJieUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Static, so it is shared by every instance and survives closing the window. When false,
    /// SetCostPanel reports no panel and the diamond confirm step is skipped.
    /// </summary>
    private static bool IsShow = true;                   // 是否提示确认道具不足是否自动购买

    /// <summary>
    /// Closes an already open instance first, so the prefab load and OpenForm always start from a
    /// fresh state.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }

        base.Open();

        LoadUIByPath(UIConst.UI_HunJieBraranoCheng_Path);
        OpenForm();
    }

    /// <summary>
    /// Stops coroutines on the panel so DelayHide cannot touch labels after closing, then hands the
    /// cost icon back before the base close.
    /// </summary>
    public override void Close()
    {
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }

        if (m_icon != null)
        {
            ReleaseGoodIcons(m_icon);
        }
        
        base.Close();
    }
    #endregion

    #region Init ui
    /// <summary>
    /// On failure closes at once. Otherwise it fetches every widget by name, binds the click
    /// handlers and sets the combat-power sprite. The JiaChengUI children are searched under
    /// m_JiaChengUI, so that object must be fetched before them.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess) { Close(); return; }

        // Buttons
        m_RightBtn = GetTMButton(n_RightBtn);
        m_LeftBtn = GetTMButton(n_LeftBtn);
        m_UP_Button = GetTMButton(n_UP_Button);
        m_AutoUP_Button = GetTMButton(n_AutoUP_Button);
        m_CloseRemovePK_Button = GetTMButton(n_CloseRemovePK_Button);
        m_DaoJuBuZuPanel_Button = GetTMButton(n_DaoJuBuZuPanel_Button);
        m_PeiDai_Button = GetTMButton(n_PeiDai_Button);
        m_GoToFashion = GetTMButton(n_GoToFashion);
        m_BtnAttr = GetTMButton(n_BtnAttr);

        // Sprites
        m_luck_img_13 = GetSprite(n_luck_img_13);
        m_StateSprite = GetSprite(n_StateSprite);

        // Labels
        m_ZanDouLi_Label = GetLabel(n_ZanDouLi_Label);
        m_Name_Label = GetLabel(n_Name_Label);
        m_Level_Label = GetLabel(n_Level_Label);
        m_0_value_1 = GetLabel(n_0_value_1);
        m_0_value_2 = GetLabel(n_0_value_2);
        m_2_value_1 = GetLabel(n_2_value_1);
        m_2_value_2 = GetLabel(n_2_value_2);
        m_3_value_1 = GetLabel(n_3_value_1);
        m_3_value_2 = GetLabel(n_3_value_2);
        m_4_value_1 = GetLabel(n_4_value_1);
        m_4_value_2 = GetLabel(n_4_value_2);
        m_6_value_1 = GetLabel(n_6_value_1);
        m_6_value_2 = GetLabel(n_6_value_2);
        m_5_value_1 = GetLabel(n_5_value_1);
        m_5_value_2 = GetLabel(n_5_value_2);
        m_ProgressBarNum_Label = GetLabel(n_ProgressBarNum_Label);
        m_Foreground = GetSprite(n_Foreground);
        m_DaoJuBuZuCost_Label = GetLabel(n_DaoJuBuZuCost_Label);
        m_AutoUP_label = GetLabel(n_AutoUP_label);
        m_UP_label = GetLabel(n_UP_label);
        m_CostGlodNum_Label = GetLabel(n_CostGlodNum_Label);
        m_1_value_1 = GetLabel(n_1_value_1);
        m_1_value_2 = GetLabel(n_1_value_2);
        m_WeiHuoDeLabel = GetLabel(n_WeiHuoDeLabel);
        m_WeiJiHuoLabel = GetLabel(n_WeiJiHuoLabel);
        m_ZhanLiLabel = GetLabel(n_ZhanLiLabel);
        m_jieshuLb = GetLabel(n_jieshuLb);
        m_ChiBangName = GetLabel(n_ChiBangName);
        m_SGrade = GetLabel(n_SGrade);
        m_TGrade = GetLabel(n_TGrade);
        m_Name_0 = GetLabel(n_Name_0);
        m_Name_1 = GetLabel(n_Name_1);
        m_Name_2 = GetLabel(n_Name_2);
        m_Name_3 = GetLabel(n_Name_3);
        m_Name_4 = GetLabel(n_Name_4);
        m_Name_5 = GetLabel(n_Name_5);
        m_Name_6 = GetLabel(n_Name_6);

        // Toggle
        m_isAutoToggle = GetToggle(n_isAutoToggle);
        m_isDontShowToggle = GetToggle(n_isDontShowToggle);
        m_HideToggle = GetToggle(n_HideToggle);

        //prefab
        m_ModalItem = GetGameObject(n_ModalItem);

        // GamoObject
        m_NeedItemObj = GetGameObject(n_NeedItemObj);
        m_DaoJuBuZuPanel = GetGameObject(n_DaoJuBuZuPanel);
        m_StarsObj = GetGameObject(n_StarsObj);
        m_NeedItemPanel = GetGameObject(n_NeedItemPanel);
        m_LightKuangObj2 = GetGameObject(n_LightKuangObj2);
        m_BaoJiSpr = GetGameObject(n_BaoJiSpr);
        m_TeXiaoPanel = GetGameObject(n_TeXiaoPanel);

        // 羽毛
        m_YuMaoStars[0] = GetGameObject(n_chibang_yumao_effect01);
        m_YuMaoStars[1] = GetGameObject(n_chibang_yumao_effect02);
        m_YuMaoStars[2] = GetGameObject(n_chibang_yumao_effect03);
        m_YuMaoStars[3] = GetGameObject(n_chibang_yumao_effect04);
        m_YuMaoStars[4] = GetGameObject(n_chibang_yumao_effect05);
        m_YuMaoStars[5] = GetGameObject(n_chibang_yumao_effect06);
        m_YuMaoStars[6] = GetGameObject(n_chibang_yumao_effect07);
        m_YuMaoStars[7] = GetGameObject(n_chibang_yumao_effect08);
        m_YuMaoStars[8] = GetGameObject(n_chibang_yumao_effect09);
        m_YuMaoStars[9] = GetGameObject(n_chibang_yumao_effect10);
        m_tongyong_shengjie_big = GetGameObject(n_tongyong_shengjie_big);
        m_UpHongDian = GetGameObject(n_UpHongDian);
        m_TeXiao = GetGameObject(n_TeXiao);
        m_ChiBang_BaoJi = GetGameObject(n_ChiBang_BaoJi);
        m_ChiBang_DaBaoJi = GetGameObject(n_ChiBang_DaBaoJi);
        m_ChiBang_BaoJi_effect = GetGameObject(n_ChiBang_BaoJi_effect);
        m_ChiBang_DaBaoJi_effect = GetGameObject(n_ChiBang_DaBaoJi_effect);
        m_NewRoot = GetGameObject(n_NewRoot);
        m_bg_2 = GetGameObject(n_bg_2);
        m_FashionRoot = GetGameObject(n_FashionRoot);
        
        // ScrollView-Grid
        m_FlyScrollView = GetUIScrollView(n_FlyScrollView);
        m_FlyGrid = GetGrid(n_FlyGrid);

        
        // Sprite
        m_Arrow = GetGameObject(n_arrow);

        // ProgressBar
        m_ProgressBar = GetTMSlider(n_ProgressBar);
        
        //======================================
        m_JiaChengUI = GetGameObject(n_JiaChengUI);
        m_BaoJiEffect = GetGameObject(n_BaoJiEffect);

        m_TitleName_Lbl = GetLabel(n_TitleName_Lbl, m_JiaChengUI);
        m_Current_Lbl = GetLabel(n_Current_Lbl, m_JiaChengUI);
        m_CurCondition_Lbl = GetLabel(n_CurCondition_Lbl, m_JiaChengUI);
        m_Next_Lbl = GetLabel(n_Next_Lbl, m_JiaChengUI);
        m_NextCondition_Lbl = GetLabel(n_NextCondition_Lbl, m_JiaChengUI);
        m_CurCondition_Lbl2 = GetLabel(n_CurCondition_Lbl2, m_JiaChengUI);
        m_ItemAddAttr = GetLabel(n_ItemAddAttr, m_JiaChengUI);
        m_BgEventObj_Spr = GetGameObject(n_BgEventObj_Spr, m_JiaChengUI);
        m_CurPropertiesGrid = GetGrid(n_CurPropertiesGrid, m_JiaChengUI);
        m_NextPropertiesGrid = GetGrid(n_NextPropertiesGrid, m_JiaChengUI);
        m_BgEventObj = GetGameObject(n_BgEventObj, m_JiaChengUI);
        // 绑定回调事件
        m_RightBtn.MouseLeftButtonUp = OnRightBtnClick;
        m_LeftBtn.MouseLeftButtonUp = OnLeftBtnClick;
        m_UP_Button.MouseLeftButtonUp = OnUP_ButtonClick;
        m_AutoUP_Button.MouseLeftButtonUp = OnAutoUP_ButtonClick;
        m_BtnAttr.MouseLeftButtonUp = OnBtnAttrClick;
        UIEventListener.Get(m_isAutoToggle.gameObject).onClick = ChooseTogle;
        UIEventListener.Get(m_BgEventObj).onClick = CloseJiaChengBg;
        UIEventListener.Get(m_isDontShowToggle.gameObject).onClick = NotNoticeClcik;
        m_DaoJuBuZuPanel_Button.MouseLeftButtonUp = ConfirmClick;
        m_CloseRemovePK_Button.MouseLeftButtonUp = CancelClick;
        NetAtlasManagerEx.SetAtlasAndSprite(m_ZanDouLi_Label.transform.Find("ZanDouLi_Name").gameObject, "local_Atlas", "zhandouli");
    }
    /// <summary>
    /// Overrides prefab layout with fixed values: background widths, the bonus panel's background
    /// and title positions, and the clip regions of the two property scroll panels.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        //UI大小
        UISprite left = m_ZhanLiLabel.transform.parent.Find("bg").GetComponent<UISprite>();
        left.width = 450;

        UISprite JiaCheng = m_JiaChengUI.transform.Find(n_BgEventObj_Spr).GetComponent<UISprite>();
        JiaCheng.width = 700;

        //背景移动
        m_JiaChengUI.transform.Find(n_BgEventObj_Spr).localPosition = new Vector3(480, -250, 0);
        m_JiaChengUI.transform.Find("TitleBg_Spr").localPosition = new Vector3(480, -16, 0);

        //滚动区域

        m_NextPropertiesGrid.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(204, 0, 626, 50);
        // baseClipRegion is NGUI's (center x, center y, width, height), so this clips a 406 by 200
        // area centred at (194, -62).
        m_CurPropertiesGrid.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(194, -62, 406, 200);
    }
    /// <summary>
    /// Only records the toggle. Nothing changes until ConfirmClick copies it into IsShow.
    /// </summary>
    private void NotNoticeClcik(GameObject go)
    {
        hide = m_isDontShowToggle.value;
    }
    /// <summary>
    /// Confirms spending diamonds. It stores the "don't show again" choice in the static IsShow and
    /// in PlayerPrefs key "show". If the panel was opened by the auto button, it starts auto mode
    /// and leaves the sending to Update; otherwise it sends one request now.
    /// </summary>
    private void ConfirmClick(GameObject go)
    {
        IsShow = !hide;
        if (hide)
        {
            PlayerPrefs.SetInt("show", 0);
        }
        else
        {
            PlayerPrefs.SetInt("show", 1);
        }

        // Clearing auto here lets Update re-enable the Up button once auto mode later stops.
        if (auto)
        {
            isAutoUp = true;
            auto = false;
            if (isAutoUp)
            {
                m_AutoUP_Button.Text = TMLocalization.Get("STR_QUXIAOZIDONG6569");
                m_LightKuangObj2.gameObject.SetActive(true);
            }
        }
        else if (!auto)
        {
            SendMsg();
        }

        m_DaoJuBuZuPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets IsShow so the panel appears again next time, and clears both auto flags. Update then
    /// re-enables the Up button.
    /// </summary>
    private void CancelClick(GameObject go)
    {
        IsShow = true;
        isAutoUp = false;
        auto = false;
        m_DaoJuBuZuPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Switches the experience shown per upgrade between the diamond and item values of the current
    /// row. If the row is missing, NextProvideExp keeps its old value.
    /// </summary>
    private void ChooseTogle(GameObject go)
    {
        m_ChooseTogle = m_isAutoToggle.value;
        WeddingRingCultureVO wData = GetWedingRing(m_MyGrade, m_MyHeart);
        if (wData != null)
        {
            if (m_ChooseTogle)
            {
                NextProvideExp = wData.ZuanShiToExp;
            }
            else
            {
                NextProvideExp = wData.GoodsToExp;
            }
        }
    }

    /// <summary>
    /// Hides the bonus panel when its background is clicked.
    /// </summary>
    private void CloseJiaChengBg(GameObject go)
    {
        m_JiaChengUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// The right button moves to a lower grade through LoadPreModel.
    /// </summary>
    private void OnRightBtnClick(GameObject go)
    {
        LoadPreModel();
    }

    /// <summary>
    /// The left button moves to a higher grade through LoadNextModel.
    /// </summary>
    private void OnLeftBtnClick(GameObject go)
    {
        LoadNextModel();
    }

    /// <summary>
    /// Manual upgrade. It refuses when marriage data is missing or byMarrytype is 0 or less, then
    /// refreshes costs so the flags are current. With the diamond toggle on, the panel enabled and
    /// items short, it opens the confirm panel instead of sending. Otherwise it sends at most once
    /// per cooldown.
    /// </summary>
    private void OnUP_ButtonClick(GameObject go)
    {
        if (MarrySystemUIManager.mMarriageData == null || MarrySystemUIManager.mMarriageData.byMarrytype <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_YIJINGLIHUNHUNJIE419"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        RefreshCost(m_MyGrade, m_MyHeart);
        if (m_ChooseTogle)
        {
            if (SetCostPanel())
            {
                // Manual clicks are ignored while auto mode is running.
                if (isAutoUp) { return; }
                else if (!costItemEnough && m_ChooseTogle)
                {
                    // ConfirmClick sends the request later, because auto is false on this path.
                    m_DaoJuBuZuPanel.gameObject.SetActive(true);
                    return;
                }
                else
                {
                    if (CanShouDong)
                    {
                        SendMsg();
                        IsUpBtnClick = true;
                        // Blocks further manual sends until Update has counted m_Time * 0.5
                        // seconds.
                        CanShouDong = false;
                        return;
                    }
                    else
                    {
                        // Second click inside the cooldown only shows a hint.
                        Super.HintMainText(DalbeNo.GetStringByLocalization("STR_OprateSpeedly"), 0, MainHintLogic.HintIconType.Goods);
                        return;
                    }
                }
            }
            else
            {
                if (CanShouDong)
                {
                    SendMsg();
                    IsUpBtnClick = true;
                    CanShouDong = false;
                    return;
                }
                else
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_OprateSpeedly"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
            }
        }
        else
        {
            if (CanShouDong)
            {
                SendMsg();
                IsUpBtnClick = true;
                CanShouDong = false;
                return;
            }
            else
            {
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_OprateSpeedly"), 0, MainHintLogic.HintIconType.Goods);
                return;
            }
        }
    }

    /// <summary>
    /// Auto-upgrade button. It shares the marriage check and cost refresh with the Up button. With
    /// the diamond toggle on and the panel enabled, starting auto goes through the confirm panel
    /// whatever costItemEnough says: auto is set and isAutoUp stays false until ConfirmClick. Every
    /// other path just flips isAutoUp.
    /// </summary>
    private void OnAutoUP_ButtonClick(GameObject go)
    {
        if (MarrySystemUIManager.mMarriageData == null || MarrySystemUIManager.mMarriageData.byMarrytype <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_YIJINGLIHUNHUNJIE419"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        RefreshCost(m_MyGrade, m_MyHeart);
        if (m_ChooseTogle)
        {
            if (SetCostPanel())
            {
                if (!isAutoUp)
                {
                    m_DaoJuBuZuPanel.gameObject.SetActive(true);
                    auto = true;
                }
                else
                {
                    isAutoUp = !isAutoUp;
                }
            }
            else
            {
                isAutoUp = !isAutoUp;
            }
        }
        else
        {
            isAutoUp = !isAutoUp;
        }


        // Keeps the button label and highlight frame in step with isAutoUp. On the confirm path
        // they still show the idle state until ConfirmClick.
        if (isAutoUp)
        {
            m_AutoUP_Button.Text = TMLocalization.Get("STR_QUXIAOZIDONG6569");
            m_LightKuangObj2.gameObject.SetActive(true);
        }
        else
        {
            m_AutoUP_Button.Text = TMLocalization.Get("STR_ZIDONGTISHENG232");
            m_LightKuangObj2.gameObject.SetActive(false);
        }

        // The manual button is disabled after any auto click and re-enabled by Update once no auto
        // mode is active or pending.
        IsAutoUpClick = true;
        if (IsAutoUpClick)
        {
            m_UP_Button.isEnabled = false;
        }
        else
        {
            m_UP_Button.isEnabled = true;
        }
    }
    /// <summary>
    /// Writes the diamond cost into the confirm panel on every call, then reports whether that
    /// panel should be used.
    /// </summary>
    private bool SetCostPanel()
    {
        m_DaoJuBuZuCost_Label.text = zuanShiNum.ToString();
        if (!IsShow)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Fills the bonus panel and shows it together with its click-to-close background.
    /// </summary>
    private void OnBtnAttrClick(GameObject go)
    {
        JiaChengUI();
        m_BgEventObj.gameObject.SetActive(true);
        m_JiaChengUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads BanLvXiShu entries of the form "minGrade,factor" in order, using the lower of the two
    /// grades. Every entry whose threshold is met overwrites the current factor; the first unmet
    /// one gives the next factor and grade, and the loop stops there. With entries "1,0.05",
    /// "3,0.1", "5,0.2" and grades 4 and 6, the minimum is 4, the current factor is 0.1 and the
    /// next is 0.2 at grade 5. If every entry is met, nextGrade and NextJiaCheng stay 0.
    /// </summary>
    private void JiaChengUI()
    {
        m_JiaChengUI.gameObject.SetActive(true);

        float CurrentJiaCheng = 0;
        float NextJiaCheng = 0;
        int nextGrade = 0;
        int minGrade = System.Math.Min(m_MyGrade, m_OtherGrade);

        string[] banlvxishuArr = ConfigSystemParam.GetStringArray("BanLvXiShu");
        foreach (var item in banlvxishuArr)
        {
            string[] temp = item.Split(',');
            int needMinGrade = Global.SafeConvertToInt32(temp[0]);
            if (minGrade >= needMinGrade)
            {
                CurrentJiaCheng = Global.SafeConvertToFloat(temp[1]);
            }
            else
            {
                NextJiaCheng = Global.SafeConvertToFloat(temp[1]);
                nextGrade = needMinGrade;
                break;
            }
        }
        InitJiaChengAttr(minGrade, nextGrade, CurrentJiaCheng, NextJiaCheng);
    }

    /// <summary>
    /// Fills the bonus panel. The current lines show the partner's totals (m_OtherGrade,
    /// m_OtherHeart) multiplied by the current factor, and the next grid shows only the next factor
    /// as a percentage.
    /// </summary>
    private void InitJiaChengAttr(int curGrade, int nextGrade, float CurrentJiaCheng, float NextJiaCheng)
    {
        m_CurCondition_Lbl2.text = string.Empty;
        if (CurrentJiaCheng != 0)
        {
            // The concatenated text is replaced by a single format string when multi-language is
            // on.
            m_CurCondition_Lbl.text = "[8dacc8]" + TMLocalization.Get("STR_FUQISHUANGFANGHUNJIE420") + "[-]" + curGrade + TMLocalization.Get("STR_JIE5086") + TMLocalization.Get("STR_WOFANG421") + m_MyGrade + TMLocalization.Get("STR_JIE2631") + TMLocalization.Get("STR_DUIFANG422") + "[7ae47a]" + m_OtherGrade + TMLocalization.Get("STR_JIE423");
            if (Context.IsMultiLanguage)
            {
                m_CurCondition_Lbl.text = string.Format(TMLocalization.Get("STR_FUQISHUANGFANGHUNJIE75"), curGrade, m_MyGrade, m_OtherGrade);
            }
            // The factor is printed as a percentage, so 0.1 becomes 10 followed by "%".
            m_CurCondition_Lbl2.text = TMLocalization.Get("STR_HUNJIESHUXINGZENGJIA424") + CurrentJiaCheng * 100 + "%" + TMLocalization.Get("STR_XIANGXIWEI425");

        }
        else
        {
            m_CurCondition_Lbl.text = TMLocalization.Get("STR_Common_None");
        }

        string Wocolor = string.Empty;
        string Duicolor = string.Empty;

        // Each side's grade gets its own color tag depending on whether it reaches nextGrade.
        if (m_MyGrade >= nextGrade)
        {
            Wocolor = "[7ae47a]";
        }
        else
        {
            Wocolor = "[f94f4f]";
        }

        if (m_OtherGrade >= nextGrade)
        {
            Duicolor = "[7ae47a]";
        }
        else
        {
            Duicolor = "[f94f4f]";
        }

        // At or above the top grade there is no further threshold to show.
        if (curGrade >= MaxNum)
        {
            m_NextCondition_Lbl.text = TMLocalization.Get("STR_Common_None");
        }
        else
        {
            m_NextCondition_Lbl.text = "[8dacc8]" + TMLocalization.Get("STR_FUQISHUANGFANGHUNJIE420") + " [-]" + nextGrade + TMLocalization.Get("STR_JIE5086") + "  " + TMLocalization.Get("STR_WOFANG426") + Wocolor + m_MyGrade + TMLocalization.Get("STR_JIE5086") + "[-]" + TMLocalization.Get("STR_DUIFANG422") +Duicolor + m_OtherGrade + TMLocalization.Get("STR_JIE5086") + "[-][8dacc8])[-]";
            if (Context.IsMultiLanguage)
            {
                m_NextCondition_Lbl.text = string.Format(TMLocalization.Get("STR_FUQISHUANGFANGHUNJIE76"), nextGrade, Wocolor, m_MyGrade, Duicolor, m_OtherGrade );
            }
        }
        // CurAttr supplies only the attribute ids to list; the values come from totalAttr.
        Dictionary<int, float> CurAttr = GetBaseAttr(curGrade, 0);
        Dictionary<int, float> NextAttr = GetBaseAttr(nextGrade, 0);

        Dictionary<int, float> totalAttr = GetBaseTotalAttr(m_OtherGrade, m_OtherHeart);
        Dictionary<int, float> curDicReward;
        if (CurAttr != null)
        {
            m_CurPropertiesGrid.Clear();
            curDicReward = CurAttr;
            var Curenumerator = curDicReward.GetEnumerator();
            // Grade 0 produces no lines. A line whose computed value is 0 keeps the text cloned
            // from the template.
            if (m_ItemAddAttr != null && curGrade >= 1)
            {
                while (Curenumerator.MoveNext())
                {
                    GameObject go = NGUITools.AddChild(m_CurPropertiesGrid.gameObject, m_ItemAddAttr.gameObject);
                    RoleTipVO data = ConfigVO<RoleTipVO>.Instance.GetData(Curenumerator.Current.Key);
                    if (go != null && data != null)
                    {
                        UILabel CurrentAddAttr = go.transform.GetComponent<UILabel>();
                        go.gameObject.SetActive(true);
                        if (totalAttr.ContainsKey(Curenumerator.Current.Key))
                        {
                            // For example, a partner total of 200 with factor 0.1 gives 20. The
                            // later int cast truncates, so 19.9 would show as 19.
                            float value = totalAttr[Curenumerator.Current.Key] * CurrentJiaCheng;
                            
                            if (CurrentAddAttr != null && value != 0)
                            {
                                CurrentAddAttr.text = "[adbac8]" + data.Name + "[-]:+[FFFFFF]" + (int)value + "[-]";
                                // Thai text drops the colon after the attribute name.
                                if (TMLocalization.CurLanguage == "th")
                                {
                                    CurrentAddAttr.text = "[adbac8]" + data.Name + "[-] +[FFFFFF]" + (int)value + "[-]";
                                }
                            }
                        }
                    }
                }
                Curenumerator.Dispose();
            }
            // Reposition lays out the children added above.
            m_CurPropertiesGrid.Reposition();
        }

        Dictionary<int, float> nextDicReward;
        if (NextAttr != null)
        {
            m_NextPropertiesGrid.Clear();
            nextDicReward = NextAttr;
            var Nextenumerator = nextDicReward.GetEnumerator();
            if (m_ItemAddAttr != null)
            {
                while (Nextenumerator.MoveNext())
                {
                    GameObject go = NGUITools.AddChild(m_NextPropertiesGrid.gameObject, m_ItemAddAttr.gameObject);
                    RoleTipVO data = ConfigVO<RoleTipVO>.Instance.GetData(Nextenumerator.Current.Key);
                    if (go != null && data != null)
                    {
                        UILabel NextAddAttr = go.transform.GetComponent<UILabel>();
                        go.gameObject.SetActive(true);
                        float nextdata = NextJiaCheng * 100;
                        if (NextAddAttr != null)
                        {
                            NextAddAttr.text = "[adbac8]" + TMLocalization.Get("STR_HUNJIESHUXINGZENGJIA427") + ":" + nextdata.ToString() + "%" + "[-]";
                            // The localized format string replaces the concatenated text on the
                            // line before.
                            NextAddAttr.text = string.Format(TMLocalization.Get("STR_HUNJIESHUXINGZENGJIA85"), nextdata);
                        }
                    }
                    // Stops after the first key, so the next grid always holds at most one line.
                    break;
                }
                Nextenumerator.Dispose();
            }
            m_NextPropertiesGrid.Reposition();
        }

    }
    #endregion

    /// <summary>
    /// Counts rows with Heart 10 to get MaxNum, requests the current data, and sets up the progress
    /// bar tween. Its onFinished swaps the fill sprite. Browsing is disabled when marriage data is
    /// missing or byMarrytype is 0 or less.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        MaxNum=0;
        DictionaryView<int, WeddingRingCultureVO>.Enumerator itor = WeddingRingCultureVO.GetEnumrator();
        while (itor.MoveNext())
        {
            if (itor.Current.Value.Heart == 10)
            {
                MaxNum++;
            }
        }
        itor.Dispose();
        
        GetHunJieInfo();
        m_ProgressBar.useTween = true;
        m_ProgressBar.durtion = 0.5f;
        m_ProgressBar.oneToZero = true;
        m_ProgressBar.among01 = true;
        m_ProgressBar.increasing = true;
        m_ProgressBar.onFinished = ChangeUISprite;
        if (m_StarsObj != null)
        {
            uiStars = m_StarsObj.GetComponent<TMUIStars>();
            m_StarsObj.gameObject.SetActive(true);
        }

        m_LeftBtn.isMU2Normal = true;
        m_RightBtn.isMU2Normal = true;
        if (MarrySystemUIManager.mMarriageData == null || MarrySystemUIManager.mMarriageData.byMarrytype <= 0)
        {
            m_RightBtn.isEnabled = false;
            m_LeftBtn.isEnabled = false;
        }

    }

    /// <summary>
    /// Runs when the bar tween finishes. A full heart (10) gets the alternate fill sprite.
    /// </summary>
    private void ChangeUISprite()
    {
        if (m_MyHeart == 10)
        {
            m_Foreground.spriteName = "JinDuTiao_02";
        }
        else
        {
            m_Foreground.spriteName = "JinDuTiao_01";
        }
    }

    /// <summary>
    /// Shows a rising, fading tip from the pool. Text containing the localized STR_XINGYUN5625
    /// string leaves the label blank. index values 1, 2 and 3 pass through to InitData, and
    /// anything else becomes 0. The label moves from y -237 to -123 and fades over 2.5 seconds,
    /// while DelayHide deactivates the label object after 1 second.
    /// </summary>
    public void CreateTiShiLabel(string str, double index)
    {
        GameObject go = TiShiPool();
        go.SetActive(true);

        TipsUI tipsui = go.GetComponent<TipsUI>();
        tipsui.tipsLabel.gameObject.transform.localPosition = new Vector3(-108f, -237f, 0f);
        tipsui.tipsLabel.gameObject.SetActive(true);
        tipsui.tipsLabel.alpha = 1;
        tipsui.tipsLabel.text = str;
        if (str.Contains( TMLocalization.Get("STR_XINGYUN5625")))
        {
            tipsui.tipsLabel.text = string.Empty;
        }
        if (index == 1)
        {
            tipsui.InitData(1, str, m_NewRoot);
        }
        else if (index == 2)
        {
            tipsui.InitData(2, str, m_NewRoot);
        }
        else if (index == 3)
        {
            tipsui.InitData(3, str, m_NewRoot);
        }
        else
        {
            tipsui.InitData(0, str, m_NewRoot);
        }
        TweenPosition tweenPosition = TweenPosition.Begin(tipsui.tipsLabel.gameObject, 2.5f, new Vector3(-108f, -123f, 0f));
        TweenAlpha tweenAlpha = TweenAlpha.Begin(tipsui.tipsLabel.gameObject, 2.5f, 0f);

        aTmUIPanel.StartCoroutine(DelayHide(tipsui.tipsLabel.gameObject));
    }

    /// <summary>
    /// Deactivates only the label object passed in, not the pooled root object.
    /// </summary>
    IEnumerator DelayHide(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        if (obj != null)
        {
            obj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first pooled object whose root is inactive. Otherwise it clones m_BaoJiSpr under
    /// m_TeXiaoPanel and adds the clone to the pool.
    /// </summary>
    private GameObject TiShiPool()
    {
        GameObject go = null;

        for (int i = 0; i < TiShiList.Count; ++i)
        {
            GameObject temp = TiShiList[i];

            if (temp.activeSelf == false)
            {
                return temp;
            }
        }

        // 所有的对象都在使用时,创建新的对象
        go = NGUITools.AddChild(m_TeXiaoPanel, m_BaoJiSpr);
        TiShiList.Add(go);

        return go;
    }

    #region Update
    /// <summary>
    /// Auto mode accumulates Time.deltaTime and sends at most one request per m_Time. With m_Time 1
    /// that is about one per second, and SendMsg can end auto mode by clearing isAutoUp. The manual
    /// cooldown runs separately, and the last block re-enables the Up button once no auto mode is
    /// active or pending.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (isAutoUp)
        {
            time += Time.deltaTime;
            if (time >= m_Time)
            {
                canUp = true;
                time = 0;
            }
            if (isAutoUp == true && canUp)
            {
                SendMsg();
                canUp = false;
            }
        }

        if (IsUpBtnClick)
        {
            shouDongTime += Time.deltaTime;
            if (shouDongTime >= m_Time * 0.5f)
            {
                CanShouDong = true;
                shouDongTime = 0;
                IsUpBtnClick = false;
            }
        }

        if (IsAutoUpClick)
        {
            if (isAutoUp == false && auto == false)
            {
                IsAutoUpClick = false;
                m_UP_Button.isEnabled = true;
            }
        }
    }
    #endregion

    /// <summary>
    /// Checks run in a fixed order, and any failure stops auto mode, resets the button text and
    /// opens a guide window. Gold comes first, then the item in item mode, then diamonds in diamond
    /// mode when the item is short. Mode 1 is sent only when the item is short and the diamond
    /// toggle is on. For example, with the toggle on and enough items, mode 0 is sent.
    /// </summary>
    private void SendMsg()
    {
        if (!JinBiEnough)
        {
            isAutoUp = false;
            SetTextStr(m_MyHeart);
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
            return;
        }
        if (!costItemEnough && !m_ChooseTogle)
        {
            isAutoUp = false;

            SetTextStr(m_MyHeart);
            Super.ShowGuideWindow(goodId);
            return;
        }
        if (!ZuanShiEnough && m_ChooseTogle && !costItemEnough)
        {
            isAutoUp = false;

            SetTextStr(m_MyHeart);
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
            return;
        }

        if (!costItemEnough && m_ChooseTogle)
        {
            Game.UpGradeOrHeart(1);
        }
        else
        {
            Game.UpGradeOrHeart(0);
        }
    }

    /// <summary>
    /// At heart 10 the button offers the grade advance (or cancel while auto runs); below it, it
    /// offers the normal upgrade. The highlight frame is always turned off.
    /// </summary>
    private void SetTextStr(int heart)
    {
        //表示是满级的时候
        if (heart == 10)
        {
            if (isAutoUp)
            {
                m_AutoUP_Button.Text = TMLocalization.Get("STR_QUXIAOZIDONG6569");
            }
            else
            {
                m_AutoUP_Button.Text = TMLocalization.Get("STR_ZIDONGJINJIE828");
            }
        }
        else
        {
            m_AutoUP_Button.Text = TMLocalization.Get("STR_ZIDONGTISHENG232");
        }
        m_LightKuangObj2.gameObject.SetActive(false);
    }

    private void GetHunJieInfo()
    {
        Game.GetHunJieInfo();
    }

   /// <summary>
   /// 打开界面
   /// </summary>
   /// <param name="myGrade">已拥有的阶数</param>
   /// <param name="myHeart">已拥有的星数</param>
   /// <param name="otherGrade">对方的阶数</param>
   /// <param name="otherHeart">对方的星数</param>
   /// <param name="Exp">当前的经验值</param>
    public void OpenHunJie(int myGrade, int myHeart, int otherGrade, int otherHeart, int Exp)
    {
        // Stores the state from the caller. lastStar is set to myHeart so the RefreshStar call
        // below does not treat it as a new heart.
        m_MyGrade = myGrade;
        m_MyHeart = myHeart;
        lastStar = myHeart;
        m_OtherGrade = otherGrade;
        m_OtherHeart = otherHeart;
        SelectGrade = m_MyGrade;
        this.Exp = Exp;
        // At grade 1 or below, there is no lower grade to browse to.
        if (myGrade <= 1)
        {
            m_RightBtn.isEnabled = false;
        }

        // At the top grade, there is no higher grade to browse to.
        if (myGrade == MaxNum)
        {
            m_LeftBtn.isEnabled = false;
        }

        FirstLoadModel(myGrade, myHeart);

        m_jieshuLb.text = myGrade + TMLocalization.Get("STR_JIE5086") + myHeart + TMLocalization.Get("STR_XIN428");
        if (Context.IsMultiLanguage)
        {
            m_jieshuLb.text = string.Format(TMLocalization.Get("STR_JIEXIN73"), myGrade, myHeart);
        }

        bool isMaxShow = true;
        // At the maximum step the next-step widgets are hidden, and isMaxShow false keeps the
        // next-value labels hidden.
        if (isMaxLv(myGrade, myHeart))
        {
            m_Arrow.gameObject.SetActive(false);
            m_TGrade.gameObject.SetActive(false);
            m_NeedItemPanel.gameObject.SetActive(false);
            m_StateSprite.gameObject.SetActive(true);
            m_StarsObj.gameObject.SetActive(false);
            isMaxShow = false;
        }
        else
        {
            WeddingRingCultureVO wData = GetWedingRing(m_MyGrade, m_MyHeart);
            if (wData != null)
            {
                CurGradeNeedExp = wData.Exp;
                if (m_ChooseTogle)
                {
                    NextProvideExp = wData.ZuanShiToExp;
                }
                else
                {
                    NextProvideExp = wData.GoodsToExp;
                }
                // The bar is drawn only when the row exists, but costs and stars are refreshed in
                // either case.
                RefreshExp(this.Exp);
            }
            RefreshCost(m_MyGrade, m_MyHeart);
            RefreshStar(myHeart);
        }      

        m_WeiHuoDeLabel.gameObject.SetActive(false);
        m_WeiJiHuoLabel.gameObject.SetActive(false);

        RefreshAttr(myGrade, myHeart, isMaxShow, otherGrade, otherHeart);
        RefreshFightNum(myGrade, myHeart);
    }

    private void FirstLoadModel(int grade, int heart)
    {
        WeddingRingCultureVO wData = GetWedingRing(grade, heart);
        if (wData != null)
        {
            m_ZhanLiLabel.text = wData.Name;
            LoadModel(wData);
        }
    }

    /// <summary>
    /// Ignored during auto mode. The browsed grade goes up by one and its row at heart 0 sets the
    /// name and model. The owned grade redraws its full state, the grade just above shows a preview
    /// with an empty bar, and anything else below the owned grade is shown as completed.
    /// </summary>
    private void LoadNextModel()
    {
        if (isAutoUp)
        {
            return;
        }
        SelectGrade += 1;

        // Reaching the top grade disables further upward browsing.
        if (SelectGrade == MaxNum)
        {
            m_RightBtn.isEnabled = true;
            m_LeftBtn.isEnabled = false;
        }

        WeddingRingCultureVO wData = GetWedingRing(SelectGrade, 0);
        m_RightBtn.isEnabled = true;
        if (wData != null)
        {
            m_ZhanLiLabel.text = wData.Name;
            LoadModel(wData);
        }
        
        if (SelectGrade == m_MyGrade)
        {
            Refresh(m_MyGrade, m_MyHeart, Exp);
            return;
        }
        else if (SelectGrade == m_MyGrade + 1)
        {
            NextGradeRefresh(SelectGrade);
            m_RightBtn.isEnabled = true;
            m_LeftBtn.isEnabled = false;
            return;
        }
        else
        {
            PreGradeRefresh(SelectGrade);
        }

    }

    /// <summary>
    /// Ignored during auto mode. Going below grade 1 restores SelectGrade to 1 and returns without
    /// any redraw.
    /// </summary>
    private void LoadPreModel()
    {
        if (isAutoUp)
        {
            return;
        }
        SelectGrade -= 1;

        if (SelectGrade <= 0)
        {
            SelectGrade = 1;
            return;
        }

        m_LeftBtn.isEnabled = true;
        WeddingRingCultureVO wData = GetWedingRing(SelectGrade, 0);

        if (wData != null)
        {
            m_ZhanLiLabel.text = wData.Name;
            LoadModel(wData);
        }
        
        // Back at the owned grade, the live state is redrawn from the stored values.
        if (SelectGrade == m_MyGrade)
        {
            Refresh(m_MyGrade, m_MyHeart, Exp);
            return;
        }

        PreGradeRefresh(SelectGrade);

        // At grade 1 the lower-grade button is disabled.
        if (SelectGrade == 1)
        {
            m_LeftBtn.isEnabled = true;
            m_RightBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// Shows a grade below the owned one as completed: heart 0 attributes with next values hidden,
    /// a state label with localized text, and an empty bar without tween.
    /// </summary>
    private void PreGradeRefresh(int grade)
    {
        RefreshFightNum(grade, 0);

        m_ProgressBar.useTween = false;
        m_jieshuLb.text = grade + TMLocalization.Get("STR_JIE5086") + 0 + TMLocalization.Get("STR_XIN428");
        if (Context.IsMultiLanguage)
        {
            m_jieshuLb.text = string.Format(TMLocalization.Get("STR_JIEXIN73"), grade, 0);
        }
        RefreshAttr(grade, 0, false, 0, 0);
        m_StateSprite.gameObject.SetActive(true);
        Transform t = m_StateSprite.transform.GetChild(0);
        if (t != null)
        {
            UILabel sLabel = t.GetComponent<UILabel>();
            if (sLabel != null)
            {
                sLabel.text = TMLocalization.Get("STR_YIMANJI934");
            }
        }
        m_NeedItemPanel.gameObject.SetActive(false);
        m_Arrow.gameObject.SetActive(false);
        m_TGrade.gameObject.SetActive(false);
        m_WeiHuoDeLabel.gameObject.SetActive(false);
        m_WeiJiHuoLabel.gameObject.SetActive(false);
        m_StarsObj.gameObject.SetActive(false);
        RefreshExp(0);
    }

    /// <summary>
    /// Previews the grade just above the owned one at heart 0, with the not-obtained and
    /// not-activated labels shown and an empty bar.
    /// </summary>
    private void NextGradeRefresh(int grade)
    {
        m_ProgressBar.useTween = false;
        m_Arrow.gameObject.SetActive(false);
        m_TGrade.gameObject.SetActive(false);
        m_WeiHuoDeLabel.gameObject.SetActive(true);
        m_WeiJiHuoLabel.gameObject.SetActive(true);
        m_Level_Label.transform.parent.gameObject.SetActive(true);
        m_NeedItemPanel.gameObject.SetActive(false);
        m_StarsObj.gameObject.SetActive(false);
        m_jieshuLb.text = grade + TMLocalization.Get("STR_JIE5086") + 0 + TMLocalization.Get("STR_XIN428");
        if (Context.IsMultiLanguage)
        {
            m_jieshuLb.text = string.Format(TMLocalization.Get("STR_JIEXIN73"), grade, 0);
        }
        RefreshAttr(grade, 0, false,0,0);
        // 进度条刷空
        RefreshExp(0);
        RefreshFightNum(grade, 0);
    }

    /// <summary>
    /// Public stop for auto mode. It resets the auto button text and highlight.
    /// </summary>
    public void FrobidenUpLevel()
    {
        isAutoUp = false;
        SetTextStr(m_MyHeart);
    }

    // 当加倍取得的结果
    public void Refresh(int grade, int heart, float exp, double BaoJi = 0, bool isUp = false)
    {
        // Handles an upgrade result. The hint uses m_MyGrade before it is updated, and only when
        // heart is nonzero and differs from the stored heart.
        if (heart != 0 && heart != m_MyHeart)
        {
            if (Context.IsMultiLanguage)
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_GONGXININHUNJIEXIN74"), m_MyGrade, heart), 0, MainHintLogic.HintIconType.Goods);
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_GONGXININHUNJIE429") + m_MyGrade+ TMLocalization.Get("STR_JIE5086") + heart + TMLocalization.Get("STR_XINSHENGJICHENGGONG430"), 0, MainHintLogic.HintIconType.Goods);
            }
            
        }

        m_ProgressBar.useTween = true;

        // Looks up the row with the stored values from before this result, so CurGradeNeedExp and
        // NextProvideExp describe the step that was just paid for.
        WeddingRingCultureVO wData = GetWedingRing(m_MyGrade, m_MyHeart);

        if (wData != null)
        {            
            CurGradeNeedExp = wData.Exp;
            if (m_ChooseTogle)
            {
                NextProvideExp = wData.ZuanShiToExp;
            }
            else
            {
                NextProvideExp = wData.GoodsToExp;
            }
        }

        // On a grade change it re-enables browsing, shows the success window comparing totals at
        // heart 0 of the previous and new grade, stops auto mode and loads the new model.
        if (m_MyGrade != grade)
        {   
            if (grade != 1)
            {
                m_RightBtn.isEnabled = true;
            }
            if (grade == MaxNum)
            {
                m_LeftBtn.isEnabled = false;
            }
            int LeftGrade = grade - 1;
            Dictionary<int, float> PreDc = null;
            // GetBaseTotalAttr returns the shared AttrDic, so the previous grade's totals are
            // copied through a protobuf round trip before the next call overwrites that buffer.
            using (MemoryStream m = new MemoryStream())
            {
                PreDc = GetBaseTotalAttr(LeftGrade, 0);
                if (PreDc != null)
                {
                    Serializer.Serialize(m, PreDc);
                    m.Position = 0;
                }
                PreDc = Serializer.Deserialize<Dictionary<int, float>>(m);
            }
            Dictionary<int, float> CurDc = GetBaseTotalAttr(grade, 0);
            if (PreDc != null && CurDc != null)
            {
                OpenShengJieSuccess(PreDc, CurDc);
            }
            isAutoUp = false;
            m_AutoUP_Button.Text = TMLocalization.Get("STR_ZIDONGTISHENG232");
            m_LightKuangObj2.gameObject.SetActive(false);
            WeddingRingCultureVO sWDta = GetWedingRing(grade, heart);
            if (sWDta != null)
            {
                m_ZhanLiLabel.text = sWDta.Name;
                LoadModel(sWDta);
            }
           
        }

        Exp = exp;

        m_jieshuLb.text = grade + TMLocalization.Get("STR_JIE5086") + heart + TMLocalization.Get("STR_XIN428");
        if (Context.IsMultiLanguage)
        {
            m_jieshuLb.text = string.Format(TMLocalization.Get("STR_JIEXIN73"), grade, heart);
        }
        // The stored state changes only after the lookups above that need the old values.
        m_MyGrade = grade;
        m_MyHeart = heart;
        SelectGrade = m_MyGrade;

        RefreshCost(m_MyGrade, m_MyHeart);
        RefreshAttr(grade, heart, true);
        RefreshFightNum(grade, heart);
        RefreshStar(heart);

        int g = m_MyHeart != 10 ? m_MyGrade : m_MyGrade + 1;
        int h = m_MyHeart != 10 ? m_MyHeart + 1 : 0;

        // 进度条刷新
        RefreshExp(exp);

        // The floating tip appears only for an actual upgrade with nonzero experience. BaoJi
        // selects the tip style.
        if (exp != 0)
        {
            if (isUp)
            {
                CreateTiShiLabel( TMLocalization.Get("STR_JINGYANZHI431") + NextProvideExp.ToString(), BaoJi);
            }
        }

        // At the maximum the next-step widgets are hidden; otherwise they are shown again, which
        // matters after browsing away and back.
        if (isMaxLv(grade, heart))
        {
            m_Arrow.gameObject.SetActive(false);
            m_TGrade.gameObject.SetActive(false);
            m_NeedItemPanel.gameObject.SetActive(false);
            m_StateSprite.gameObject.SetActive(true);
        }
        else
        {
            m_Arrow.gameObject.SetActive(true);

            m_TGrade.gameObject.SetActive(true);

            m_NeedItemPanel.gameObject.SetActive(true);

            m_StateSprite.gameObject.SetActive(false);
        }

        m_WeiHuoDeLabel.gameObject.SetActive(false);
        m_WeiJiHuoLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// True only for the top grade at heart 10. As a side effect it writes the max-level text into
    /// the state label.
    /// </summary>
    private bool isMaxLv(int grade, int heart)
    {
        if (grade == MaxNum && heart == 10)
        {
            Transform t = m_StateSprite.transform.GetChild(0);
            if (t != null)
            {
                UILabel sLabel = t.GetComponent<UILabel>();

                if (sLabel != null)
                {
                    sLabel.text = TMLocalization.Get("STR_YITISHENGZHIMANJIE432");
                }
            }
            return true;
        }
        return false;

    }

    #region 刷新消耗
    /// <summary>
    /// Reads the step's costs. Gold is compared against Money1 and colors the label. The item icon
    /// under m_NeedItemObj is reused or created, and the needed count is the second field of
    /// GoodsCost, so "1001,5" needs 5. Item sufficiency comes from icon.IsNeedEnough, and diamonds
    /// are compared against UserMoney. With no row or no icon, the flags keep their previous
    /// values.
    /// </summary>
    private void RefreshCost(int grade, int heart)
    {
        WeddingRingCultureVO wData = GetWedingRing(grade, heart);
        if (wData != null)
        {
            string color = string.Empty;
            if ( Global.Data.roleData.Money1 >= wData.CostMoney)
            {
                JinBiEnough = true;
                color = "[ffffff]";
            }
            else
            {
                color = "[f94f4f]";
                JinBiEnough = false;
            }
            m_CostGlodNum_Label.text = color + wData.CostMoney.ToString() + "[-]";

            GoodsData goodData = GoodsManager.Parse(wData.GoodsCost);


            // An icon already under m_NeedItemObj is reused, so repeated refreshes do not create
            // more icons.
            GoodsIcon icon = m_NeedItemObj.GetComponentInChildren<GoodsIcon>();

            if (icon != null)
            {
                if (goodData != null)
                {
                    icon.goodsData = goodData;
                }
            }
            else if (goodData != null)
            {
                icon = GetGoodsIcon(goodData);
            }
            else
            {
                icon = GetGoodsIcon(goodData);
                MUDebug.LogError("gd is null");
            }

            if (icon != null)
            {
                icon.SetPartent(m_NeedItemObj.transform);
            }

          

            if (icon != null)
            {
                icon.TipType = 1;//(由0改成1)让提示面板只显示标题
                icon.transform.localScale = new Vector3(1, 1, 1);
                if (!string.IsNullOrEmpty(wData.GoodsCost))
                {
                    int needNum = Global.SafeConvertToInt32(wData.GoodsCost.Split(',')[1]);
                    icon.NeedGoodsCount = needNum;
                }

                // The handler reads icon.goodsData at click time, so it follows later RefreshCost
                // updates to the same icon.
                icon.OnMouseButtonUp = delegate(GameObject s)   // 跳转道具不足的途径
                {
                    Super.ShowGuideWindow(icon.goodsData.GoodsID);
                };

                costItemEnough = icon.IsNeedEnough;
                

                if (goodData != null)
                {
                    goodId = goodData.GoodsID;
                }
               
                zuanShiNum = wData.ZuanShiCost;
                if (wData.ZuanShiCost > Global.Data.roleData.UserMoney)
                {
                    ZuanShiEnough = false;
                }
                else
                {
                    ZuanShiEnough = true;
                }

                // Remembered so Close can release it.
                m_icon = icon;
            }
        }
    }
    #endregion

    #region 刷新星星
    /// <summary>
    /// Heart 10 hides the stars and shows the advance labels. When that heart is newly reached,
    /// auto mode stops, so auto never runs past a grade boundary. Below 10, effects for earlier
    /// hearts are turned off and the star count is set.
    /// </summary>
    private void RefreshStar(int star)
    {
        //表示是满级的时候
        if (star == 10)
        {
            if (lastStar != star)
            {
                isAutoUp = false;
                m_LightKuangObj2.gameObject.SetActive(false);
                lastStar = star;
                uiStars.Set(star);
            }

            if (isAutoUp)
            {
                m_AutoUP_Button.Text = TMLocalization.Get("STR_QUXIAOZIDONG6569");
            }
            else
            {
                m_AutoUP_Button.Text = TMLocalization.Get("STR_ZIDONGJINJIE828");
            }
            m_UP_Button.Text = TMLocalization.Get("STR_JINJIE146");
            m_StarsObj.gameObject.SetActive(false);

            return;
        }
        else
        {
            m_UP_Button.Text = TMLocalization.Get("STR_Lift");
            m_StarsObj.gameObject.SetActive(true);

            if (m_StarsObj != null && uiStars != null)
            {
                HideEffect(star);
                uiStars.Set(star);

                // Compares against the field m_MyHeart rather than the star argument.
                if (lastStar != m_MyHeart)
                {
                    lastStar = star;
                    playStar(star);
                }
            }
        }
    }

    private void HideEffect(int star)//将比当前星数小的的循环特效关掉
    {
        for (int i = 0; i < star; i++)
        {
            m_YuMaoStars[i].SetActive(false);
        }
    }

    private void playStar(int index)
    {
        if (m_YuMaoStars == null || index == 0)
            return;
    }
    #endregion

    #region 刷新属性
    /// <summary>
    /// Shows current totals and the gain to the next step. The next step is heart + 1, or the next
    /// grade at heart 0 after heart 10, so grade 3 heart 10 targets grade 4 heart 0. Slots are
    /// filled in dictionary order from 1 to 7, and extra attributes are not shown. Every id in the
    /// next row must also be in the current totals, or the indexer below throws.
    /// </summary>
    private void RefreshAttr(int MyGrade, int MyHeart, bool visible, int otherGrade = 0, int otherHeart = 0)
    {
        Dictionary<int, float> CurAttr = GetBaseTotalAttr(MyGrade, MyHeart);
        int grade = MyHeart != 10 ? MyGrade : MyGrade + 1;
        int heart = MyHeart != 10 ? MyHeart + 1 : 0;
        m_SGrade.text = MyGrade + TMLocalization.Get("STR_JIE5086") + MyHeart + TMLocalization.Get("STR_XIN428");
        m_TGrade.text = grade + TMLocalization.Get("STR_JIE5086") + heart + TMLocalization.Get("STR_XIN428");
        if (Context.IsMultiLanguage)
        {
            m_SGrade.text = string.Format(TMLocalization.Get("STR_JIEXIN73"), MyGrade, MyHeart);
            m_TGrade.text = string.Format(TMLocalization.Get("STR_JIEXIN73"), grade, heart);
        }
        Dictionary<int, float> NextAttr = GetBaseAttr(grade, heart);

        int index = 0;
        // Clearing first keeps slots from an earlier, longer attribute list from staying visible.
        ClearLabel();
        if (CurAttr != null && CurAttr.Count > 0)
        {
            var enumerator = CurAttr.GetEnumerator();

            while (enumerator.MoveNext())
            {
                index++;
                InitCurrentAttr(enumerator.Current.Key, enumerator.Current.Value, index, visible);
            }
        }
        index = 0;
        if (NextAttr != null && NextAttr.Count > 0)
        {
            var enumerator = NextAttr.GetEnumerator();

            while (enumerator.MoveNext())
            {
                index++;
                var temp = enumerator.Current;
                // For example, a next value of 150 against a current total of 120 shows a gain of
                // 30.
                float value = temp.Value - CurAttr[enumerator.Current.Key];
                InitNextAttr(value, index, visible);
            }
        }
    }

    #endregion

    #region 刷新经验
    /// <summary>
    /// Bar fraction is (value + addExp) / CurGradeNeedExp, so 30 of 120 gives 0.25 and the label
    /// "30/120". With a need of 0 the bar is zeroed and the label is left unchanged.
    /// </summary>
    private void RefreshExp(float value, float addExp = 0)
    {
        if (CurGradeNeedExp != 0)
        {
            float fvalue = (value + addExp) / CurGradeNeedExp;
            m_ProgressBar.value = fvalue;
            m_ProgressBarNum_Label.text = (value + addExp).ToString() + '/' + CurGradeNeedExp.ToString();
        }
        else
        {
            m_ProgressBar.value = 0;
        }
    }
    #endregion

    #region 属性计算
    /// <summary>
    /// count 1 to 7 maps to name and value slots 0 to 6. An id without a RoleTipVO returns early,
    /// but its count was already used, so that slot stays empty.
    /// </summary>
    private void InitCurrentAttr(int key, float value, int count, bool visible)
    {
        RoleTipVO data = ConfigVO<RoleTipVO>.Instance.GetData(key);
        string strPercent = string.Empty;

        if (data == null)
        {
            return;
        }

        if (count == 1)
        {
            m_Name_0.text = data.Name;
            m_Name_0.gameObject.SetActive(true);
            m_0_value_1.text = value + "        " + strPercent;
        }
        else if (count == 2)
        {
            m_Name_1.text = data.Name;
            m_Name_1.gameObject.SetActive(true);
            m_1_value_1.text = value + "        " + strPercent;
        }
        else if (count == 3)
        {
            m_Name_2.text = data.Name;
            m_Name_2.gameObject.SetActive(true);
            m_2_value_1.text = value + "       " + strPercent;
        }
        else if (count == 4)
        {
            m_Name_3.text = data.Name;
            m_Name_3.gameObject.SetActive(true);
            m_3_value_1.text = value + "        " + strPercent;
        }
        else if (count == 5)
        {
            m_Name_4.text = data.Name;
            m_Name_4.gameObject.SetActive(true);
            m_4_value_1.text = value + "        " + strPercent;
        }
        else if (count == 6)
        {
            m_Name_5.text = data.Name;
            m_Name_5.gameObject.SetActive(true);
            m_5_value_1.text = value + "        " + strPercent;
        }
        else if (count == 7)
        {
            m_Name_6.text = data.Name;
            m_Name_6.gameObject.SetActive(true);
            m_6_value_1.text = value + "        " + strPercent;
        }
    }

    /// <summary>
    /// 获取加成倍数
    /// </summary>
    public float GetJiaChengValue()
    {
        // Same BanLvXiShu scan as JiaChengUI but without the early break, so the last satisfied
        // entry in list order wins.
        float JiaChengValue = 0;
        int minGrade = System.Math.Min(m_MyGrade, m_OtherGrade);
        
        string[] banlvxishuArr = ConfigSystemParam.GetStringArray("BanLvXiShu");
        foreach (var item in banlvxishuArr)
        {
            string[] temp = item.Split(',');
            int needMinGrade = Global.SafeConvertToInt32(temp[0]);
            if (minGrade >= needMinGrade)
            {
                JiaChengValue = Global.SafeConvertToFloat(temp[1]);
            }
        }
        
        return JiaChengValue;
    }

    /// <summary>
    /// Sets text and visibility of the gain label in slot count - 1. Counts outside 1 to 7 do
    /// nothing.
    /// </summary>
    private void InitNextAttr(float value, int count, bool visbile = false)
    {
        if (count == 1)
        {
            m_0_value_2.gameObject.SetActive(visbile);
            m_0_value_2.text = value.ToString();
        }
        else if (count == 2)
        {
            m_1_value_2.gameObject.SetActive(visbile);
            m_1_value_2.text = value.ToString();
        }
        else if (count == 3)
        {
            m_2_value_2.gameObject.SetActive(visbile);
            m_2_value_2.text = value.ToString();
        }
        else if (count == 4)
        {
            m_3_value_2.gameObject.SetActive(visbile);
            m_3_value_2.text = value.ToString();
        }
        else if (count == 5)
        {
            m_4_value_2.gameObject.SetActive(visbile);
            m_4_value_2.text = value.ToString();
        }
        else if (count == 6)
        {
            m_5_value_2.gameObject.SetActive(visbile);
            m_5_value_2.text = value.ToString();
        }
        else if (count == 7)
        {
            m_6_value_2.gameObject.SetActive(visbile);
            m_6_value_2.text = value.ToString();
        }
    }
    #endregion

    /// <summary>
    /// 升阶成功提示
    /// </summary>
    public void OpenShengJieSuccess(Dictionary<int, float> PreDic, Dictionary<int, float> CurDic)
    {
        // Opens the success window through DalbeNo.UI and fills it. Row 1 shows m_MyGrade to
        // m_MyGrade + 1, which Refresh relies on by calling this before updating m_MyGrade. Then
        // comes one row per previous-total id, with 0 when the new totals lack that id. Each id
        // needs a RoleTipVO, since data.Name is read unchecked.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess
                    , true
                    , false
                    , false
                    , true);

        GradeUpSuccessLogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess) as GradeUpSuccessLogic;
        if (ui != null)
        {
            DictionaryView<int, GradeUpData> list = new DictionaryView<int, GradeUpData>();
            list.Add(1, new GradeUpData(1,  m_MyGrade + TMLocalization.Get("STR_JIE5086"),  (m_MyGrade + 1) + TMLocalization.Get("STR_JIE5086"), ""));

            int arrsIndex = 2;
            var enumerator = PreDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                RoleTipVO data = ConfigVO<RoleTipVO>.Instance.GetData(enumerator.Current.Key);

                float a1 = enumerator.Current.Value;
                float a2 = 0;
                CurDic.TryGetValue(enumerator.Current.Key, out a2);
                list.Add(arrsIndex++, new GradeUpData(2, ("[adbac8]") + a1 + ("[-]"), ("[7ae47a]") + a2 + ("[-]"), ("[8dacc8]") + data.Name + ("[-]")));
            }

            ui.ShowData("", list);
        }
    }

    #region 清除
    /// <summary>
    /// Empties the attribute texts and hides the name labels before RefreshAttr refills them.
    /// </summary>
    private void ClearLabel()
    {
        m_Name_0.text = string.Empty;
        m_Name_1.text = string.Empty;
        m_Name_3.text = string.Empty;
        m_Name_4.text = string.Empty;
        m_Name_5.text = string.Empty;
        m_Name_6.text = string.Empty;

        m_Name_0.gameObject.SetActive(false);
        m_Name_1.gameObject.SetActive(false);
        m_Name_2.gameObject.SetActive(false);
        m_Name_3.gameObject.SetActive(false);
        m_Name_4.gameObject.SetActive(false);
        m_Name_5.gameObject.SetActive(false);
        m_Name_6.gameObject.SetActive(false);



        m_0_value_1.text = string.Empty;
        m_1_value_1.text = string.Empty;
        m_2_value_1.text = string.Empty;
        m_3_value_1.text = string.Empty;
        m_4_value_1.text = string.Empty;
        m_5_value_1.text = string.Empty;
        m_6_value_1.text = string.Empty;

        m_0_value_2.text = string.Empty;
        m_1_value_2.text = string.Empty;
        m_2_value_2.text = string.Empty;
        m_3_value_2.text = string.Empty;
        m_4_value_2.text = string.Empty;
        m_5_value_2.text = string.Empty;
        m_6_value_2.text = string.Empty;
    }
    #endregion

    #region 刷新战力
    /// <summary>
    /// A missing row leaves the previous combat power on screen.
    /// </summary>
    private void RefreshFightNum(int grade, int heart)
    {
        WeddingRingCultureVO wData = GetWedingRing(grade, heart);
        if (wData != null)
        {
            int num = wData.ZhanLi;
            m_ZanDouLi_Label.text = num.ToString();
        }
    }
    #endregion

    /// <summary>
    /// Reuses the grid's first child as the model holder or instantiates m_ModalItem at z 10, so
    /// only one holder exists. The holder's first child carries Modal3DShow. The bundle id loses
    /// its ".unity3d" suffix before loading. Coordinate must have at least three comma-separated
    /// fields, because indexes 0 to 2 are read directly.
    /// </summary>
    private void LoadModel(WeddingRingCultureVO VO)
    {
        string fashion = VO.Model3D;
        if (m_FlyGrid != null)
        {
            Transform child = null;
            if (m_FlyGrid.transform.childCount > 0)
            {
                child = m_FlyGrid.transform.GetChild(0);
            }

            if (child == null && m_ModalItem != null)
            {
                GameObject go;
                go = NGUITools.AddChild(m_FlyGrid.gameObject, m_ModalItem);
                child = go.transform;
                child.localPosition = new Vector3(0f, 0f, 10f);
            }


            if (child != null)
            {
                GameObject panel = child.transform.GetChild(0).gameObject;

                string name = string.Empty;
                if (fashion != null)
                {
                    name = MuAssetManager.GetBundleID("UIModel", fashion);
                    name = name.Replace(".unity3d", string.Empty);
                }
                m_model = panel.GetComponent<Modal3DShow>();

                Vector3 v3 = Vector3.zero;
                string[] arrs = VO.Coordinate.Split(',');
                float pX = 0f;
                float pY = 0f;
                float pZ = 0f;

                if (arrs[0] != null)
                {
                    pX = Global.SafeConvertToFloat(arrs[0]);
                }

                if (arrs[1] != null)
                {
                    pY = Global.SafeConvertToFloat(arrs[1]);
                }

                if (arrs[2] != null)
                {
                    pZ = Global.SafeConvertToFloat(arrs[2]);
                }

                m_model.transform.localPosition = new Vector3(pX, pY, pZ);

                if (m_model != null)
                {
                    UIHelper.LoadModelResource(m_model, name, VO.Size);
                }
            }
        }
    }

    /// <summary>
    /// 获取基础属性
    /// </summary>
    /// <param name="grade"></param>
    /// <param name="heart"></param>
    /// <returns></returns>
    private Dictionary<int, float> GetBaseAttr(int grade, int heart)
    {
        // Parses Property as "id,value|id,value". Values go through int conversion before being
        // stored as float, and duplicate ids keep the first value, so "1,100|2,50" gives {1: 100,
        // 2: 50}. Returns null when the row is missing and an empty dictionary when Property is
        // empty.
        WeddingRingCultureVO wData = GetWedingRing(grade, heart);
        Dictionary<int, float> dic = new Dictionary<int, float>();
        string property = string.Empty;
        if (wData != null)
        {
            property = wData.Property;

            if (!string.IsNullOrEmpty(property))
            {
                string[] str_arr = property.Split('|');
                for (int i = 0; i < str_arr.Length; i++)
                {
                    int index = Global.SafeConvertToInt32(str_arr[i].Split(',')[0]);
                    float value = Global.SafeConvertToInt32(str_arr[i].Split(',')[1]);
                    if (!dic.ContainsKey(index))
                    {
                        dic.Add(index, value);
                    }
                }
            }

            return dic;
        }
        return null;
    }

    /// <summary>
    /// 获取当前拥有的属性值
    /// </summary>
    /// <param name="grade"></param>
    /// <param name="heart"></param>
    private Dictionary<int, float> GetBaseTotalAttr(int grade, int heart)
    {
        // Clears and refills the shared AttrDic from the single row at (grade, heart), since both
        // loops run once. Duplicate ids are summed, so "1,100|1,20" gives {1: 120}. A missing row
        // or null Property returns the buffer empty.
        if (AttrDic == null)
        {
            AttrDic = new Dictionary<int, float>();
        }
        if (AttrDic.Count > 0)
        {
            AttrDic.Clear();
        }
        
        for (int i = grade; i <= grade; i++)
        {
            for (int j = heart; j <= heart; j++)
            {
                WeddingRingCultureVO wData = GetWedingRing(i, j);
                if (wData != null)
                {
                    if (wData.Property == null)
                        continue;

                    string[] str_arr = wData.Property.Split('|');

                    for (int k = 0; k < str_arr.Length; k++)
                    {
                        string[] arrs = str_arr[k].Split(',');
                        int index = arrs.Length <= 0 ? 0 : Global.SafeConvertToInt32(arrs[0]);
                        float value = arrs.Length <= 1 ? 0 : Global.SafeConvertToInt32(arrs[1]);
                        float temp;

                        if (AttrDic.TryGetValue(index, out temp))
                        {
                            temp += value;
                            AttrDic[index] = temp;
                        }
                        else
                        {
                            AttrDic.Add(index, value);
                        }
                    }
                }
            }
        }
        return AttrDic;
    }

    /// <summary>
    /// Returns the shared OriginalDic, cleared and refilled from row grade 1, heart 0. A missing
    /// id falls back to key 0, and a missing value falls back to 0.
    /// </summary>
    public Dictionary<int, float> GetOriginalAttr()
    {
        if (OriginalDic == null)
        {
            OriginalDic = new Dictionary<int, float>();
        }
        if (OriginalDic.Count > 0)
        {
            OriginalDic.Clear();
        }        
        WeddingRingCultureVO wData = GetWedingRing(1, 0);
        if (wData != null)
        {
            string[] str_arr = wData.Property.Split('|');

            for (int k = 0; k < str_arr.Length; k++)
            {
                string[] arrs = str_arr[k].Split(',');
                int index = arrs.Length <= 0 ? 0 : Global.SafeConvertToInt32(arrs[0]);
                float value = arrs.Length <= 1 ? 0 : Global.SafeConvertToInt32(arrs[1]);
                // Unlike GetBaseTotalAttr, a repeated id keeps its first value here instead of
                // being summed.
                if (!OriginalDic.ContainsKey(index))
                {
                    OriginalDic.Add(index, value);
                }
            }
        }
        return OriginalDic;
    }
    /// <summary>
    /// Single lookup point for rows. Every caller treats a null result as a missing step.
    /// </summary>
    private WeddingRingCultureVO GetWedingRing(int grade, int heart)
    {
        return WeddingRingCultureVO.GetDataByHertAndGrade(grade, heart);
    }

    
}
