/*
 * Drives a full-screen window that shows the role's ChangeLifeCount, the requirements for the next
 * step (level, gold, MoJing) and attribute rows with current and added values, all read from a
 * per-occupation XML table. Open loads the prefab. OnUILoadFinish builds the attribute rows,
 * blanks them with InitTextInPrefabs, fills them through Refresh and loads the 3D model. Refresh
 * and ShowSucceedData both go through InitConfigs, which caches the matched XML row in InitXmlItem
 * and its ChangeLifeID in InitZhuanShengLevel; Close resets that cache. Submit re-runs Refresh
 * with notifications on, and NotifyResult reacts to the returned result code.
 */
using UnityEngine;
using System.Collections.Generic;

using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameFramework;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

/// <summary>
/// 转生界面类
/// </summary>
public class ZhuanShengUILogic : TMUIBase
{
    /// <summary>
    /// Parameterless callback type taken by DelayExec, so a method can be run after a delay.
    /// </summary>
    public delegate void VoidDelegate();

    /// <summary>
    /// Names of child objects in the loaded prefab; InitializeComponent passes each one to a
    /// GetTMButton, GetLabel, GetSprite, GetGameObject or GetGrid lookup, so each must match the
    /// prefab's object name exactly.
    /// </summary>
    const string Submit = "Submit";
    const string OkBtn = "OkBtn";
    const string Foreground = "Foreground";
    const string Name = "Name";
    const string title = "title"; 
    const string MoJing_Value = "MoJing_Value";
    const string MoJing_name = "MoJing_name";
    const string Money_name = "Money_name";
    const string Money_Value = "Money_Value";
    const string Level_Title = "Level_Title";
    const string Level_Value = "Level_Value";
    const string ProgressLabel = "ProgressLabel";

    const string ZhuanShengCount3 = "ZhuanShengCount3";
    const string ZhuanShengCount0 = "ZhuanShengCount0";
    const string ZhuanShengCount1 = "ZhuanShengCount1";
    const string ZhuanShengCount2 = "ZhuanShengCount2";
    const string CAttribute = "CAttribute";

    const string CAttribute1 = "CAttribute1";
    const string CAttribute2 = "CAttribute2";
    const string CAttribute3 = "CAttribute3";
    const string CAttribute4 = "CAttribute4";
    const string CAttribute5 = "CAttribute5";
    /// <summary>
    /// Object that ShowAdmin activates as the first step of a successful result.
    /// </summary>
    const string zhuansheng_fenghuang = "zhuansheng_fenghuang";

    const string CAnimation = "CAnimation";
    const string Cost = "Cost";
    const string Need_List = "Need_List";
    const string zhuansheng_jindutiao = "zhuansheng_jindutiao";
    const string MaxLevel = "MaxLevel";
    const string SuccessWin = "SuccessWin";
    const string Modal3DShow = "Modal3DShow";
    const string JiangLi_ItemList = "JiangLi_ItemList";
    const string CAttributeItem = "CAttributeItem";
    const string Attribute_List = "Attribute_List";

    private TMButton m_Submit;
    private TMButton m_OkBtn;
    private UISprite m_Foreground;
    private UILabel m_Name;
    private UILabel m_title;   
    private UILabel m_MoJing_Value;
    private UILabel m_MoJing_name;
    private UILabel m_Money_name;
    private UILabel m_Money_Value;
    private UILabel m_Level_Title;
    private UILabel m_Level_Value;
    private UILabel m_ProgressLabel;

    /// <summary>
    /// Refresh writes the current count into Count0, the next ChangeLifeID into Count1 and Count3,
    /// and the count at the maximum into Count2.
    /// </summary>
    private UILabel m_ZhuanShengCount3;
    private UILabel m_ZhuanShengCount0;
    private UILabel m_ZhuanShengCount1;
    private UILabel m_ZhuanShengCount2;
    /// <summary>
    /// The six fixed rows go into m_attribute in this order; ShowSucceedData uses index 0 for
    /// attack, then physical defence, magic defence, hit, dodge and max life.
    /// </summary>
    private GameObject m_CAttribute;
    private GameObject m_CAttribute1;
    private GameObject m_CAttribute2;
    private GameObject m_CAttribute3;
    private GameObject m_CAttribute4;
    private GameObject m_CAttribute5;
    private GameObject m_zhuansheng_fenghuang;

    private GameObject m_CAnimation;
    private GameObject m_Cost;
    private GameObject m_Need_List;
    private GameObject m_zhuansheng_jindutiao;
    private GameObject m_MaxLevel;
    private GameObject m_SuccessWin;
    private GameObject m_Modal3DShow;
    private GameObject m_JiangLi_ItemList;
    private GameObject m_CAttributeItem;
    private UIGrid m_Attribute_List;

    //动画特效
    private CAnimation _HelpAnim;
    /// <summary>
    /// Rows created at runtime under Attribute_List from the CAttributeItem template; _PAttack or
    /// _MAttack gets the first row depending on occupation, and the rest each get their own row.
    /// </summary>
    private CAttribute _PAttack;
    private CAttribute _MAttack;
    private CAttribute _DAttack;
    private CAttribute _PDefence;
    private CAttribute _MDefence;
    private CAttribute _Hit;
    private CAttribute _Dodge;
    private CAttribute _MaxLife;

    /// <summary>
    /// 3D模型资源
    /// </summary>
    private Modal3DShow modal;
    /// <summary>
    /// 属性列表
    /// </summary>
    private List<CAttribute> m_attribute;
    /// <summary>
    /// XML row last matched by InitConfigs; it is returned unchanged while InitZhuanShengLevel
    /// still equals the requested ID.
    /// </summary>
    private XmlNodeData InitXmlItem = null;
    /// <summary>
    /// -1 means nothing is cached, so the first InitConfigs call after opening always reads the
    /// table; Close restores -1.
    /// </summary>
    private int InitZhuanShengLevel = -1;
    /// <summary>
    /// Image name of the loaded model; LoadModelByLevel skips reloading when the new name equals
    /// it, and Close empties it so the next open reloads.
    /// </summary>
    private string modelName = string.Empty;

    #region 属性
    public TMButton SubmitBtn
    {
        get
        {
            return m_Submit;
        }
    }
    public int Level
    {
        // Write-only. It shows the required level, enables Submit only when the role's level
        // reaches the value, and fills the progress bar and its marker.
        set
        {
            if (Global.Data != null && Global.Data.roleData != null)
            {
                // The localized format string receives the required level as {0}.
                m_Level_Title.text = string.Format(TMLocalization.Get("STR_ZHUANSHENG_NEEDLV"), value);

                // Level_Value stays hidden; ProgressLabel carries the level numbers instead.
                m_Level_Value.gameObject.SetActive(false);
                if (Global.Data.roleData.Level < value)
                {
                    m_Submit.isEnabled = false;
                }
                else
                {
                    m_Submit.isEnabled = true;
                }
                // Float division gives the fill ratio. Example: role level 60, required 80 gives
                // 0.75.
                m_Foreground.fillAmount = Global.Data.roleData.Level / (float)value;
                m_ProgressLabel.text = "LV" + Global.Data.roleData.Level + "/" + value;
                // The marker follows the fill across a 420-unit bar; with fill 0.75 it sits at x =
                // 315.
                m_zhuansheng_jindutiao.transform.localPosition = new Vector3(420f*m_Foreground.fillAmount,0,0);
            }
        }
    }
    public long Money
    {
        set
        {
            string temp1 = value.ToString();
            if (Global.Data != null && Global.Data.roleData != null)
            {
                // The colour-coded text is built from the gold owned (YinLiang plus Money1) and
                // the required amount.
                m_Money_Value.text = ColorCode.EncodingText1(Global.Data.roleData.YinLiang + Global.Data.roleData.Money1, value,"fd010c");
            }
        }
    }
    public long MoJing
    {
        set
        {
            string temp1 = value.ToString();
            if (Global.Data != null && Global.Data.roleData != null)
            {
                // The owned amount is the role's RongLian money type, compared against the
                // required MoJing.
                m_MoJing_Value.text = ColorCode.EncodingText1(Global.GetRoleOwnNumByMoneyType((int)MoneyTypeEnums.RongLian), value, "fd010c");
            }
        }
    }
    #endregion
    /// <summary>
    /// UI窗口类型
    /// </summary>
    /// <returns></returns>
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ZhuanShengUI;
    }
    /// <summary>
    /// 打开窗口
    /// </summary>
    public override void Open()
    {
        // Set before base.Open so the base class sees this window as full-screen.
        m_bIsFullScreenUI = true;

        // An open window is closed first, so the cached XML row, model name and attribute list are
        // reset before the prefab is loaded again.
        if (isOpen())
        {
            Close();
        }

        base.Open();

        LoadUIByPath(UIConst.UI_ZHUANSHENG_PATH);

        OpenForm();
    }
    /// <summary>
    /// 关闭窗口
    /// </summary>
    public override void Close()
    {
        ShowHelpAnim(0);
        // Tells the help system that this part is no longer active.
        SystemHelpMgr.OnAction(UIObjIDs.ZhuanShengPart, HelpStateEvents.Inactived, -1);

        if (m_attribute != null)
        {
            m_attribute.Clear();
            m_attribute = null;
        }
        InitXmlItem = null;
        // Unity's bool conversion is false for a destroyed component as well as for null, so
        // ClearAllChildren runs only on a live object.
        if (modal)
        {
            modal.ClearAllChildren();
            modal = null;
        }
        modelName = string.Empty;
        // Resetting to -1 forces InitConfigs to read the table again on the next open.
        InitZhuanShengLevel = -1;

        base.Close();
    }
    /// <summary>
    /// UI加载完成
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

        m_Submit = GetTMButton(Submit);
        m_OkBtn = GetTMButton(OkBtn);
        m_Foreground = GetSprite(Foreground);
        m_Name = GetLabel(Name);
        m_title = GetLabel(title);
        m_MoJing_Value = GetLabel(MoJing_Value);
        m_MoJing_name = GetLabel(MoJing_name);   
        m_Money_name = GetLabel(Money_name);
        m_Money_Value = GetLabel(Money_Value);
        m_Level_Title = GetLabel(Level_Title);
        m_Level_Value = GetLabel(Level_Value);
        m_ProgressLabel = GetLabel(ProgressLabel);

        m_ZhuanShengCount3 = GetLabel(ZhuanShengCount3);
        m_ZhuanShengCount0 = GetLabel(ZhuanShengCount0);
        m_ZhuanShengCount1 = GetLabel(ZhuanShengCount1);
        m_ZhuanShengCount2 = GetLabel(ZhuanShengCount2);
        m_CAttribute = GetGameObject(CAttribute);
        m_CAttribute1 = GetGameObject(CAttribute1);   
        m_CAttribute2 = GetGameObject(CAttribute2);
        m_CAttribute3 = GetGameObject(CAttribute3);   
        m_CAttribute4 = GetGameObject(CAttribute4);
        m_CAttribute5 = GetGameObject(CAttribute5);
        m_zhuansheng_fenghuang = GetGameObject(zhuansheng_fenghuang);
        m_CAnimation = GetGameObject(CAnimation);
        m_Cost = GetGameObject(Cost);
        m_Need_List = GetGameObject(Need_List);
        m_zhuansheng_jindutiao = GetGameObject(zhuansheng_jindutiao);
        m_MaxLevel = GetGameObject(MaxLevel);
        m_SuccessWin = GetGameObject(SuccessWin);
        m_Modal3DShow = GetGameObject(Modal3DShow);
        m_JiangLi_ItemList = GetGameObject(JiangLi_ItemList);
        m_CAttributeItem = GetGameObject(CAttributeItem);
        m_Attribute_List = GetGrid(Attribute_List);


        _HelpAnim = m_CAnimation.GetComponent<CAnimation>();
        modal = m_Modal3DShow.GetComponent<Modal3DShow>();
        
        m_attribute = new List<CAttribute>();
        m_attribute.Add(m_CAttribute.GetComponent<CAttribute>());
        m_attribute.Add(m_CAttribute1.GetComponent<CAttribute>());
        m_attribute.Add(m_CAttribute2.GetComponent<CAttribute>());
        m_attribute.Add(m_CAttribute3.GetComponent<CAttribute>());
        m_attribute.Add(m_CAttribute4.GetComponent<CAttribute>());
        m_attribute.Add(m_CAttribute5.GetComponent<CAttribute>());

        
    }
    /// <summary>
    /// UI加载完成
    /// </summary>
    /// <param name="bSuccess"></param>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The first row is the attack row; which attack field receives it depends on the base
        // occupation.
        GameObject go = NGUITools.AddChild(m_Attribute_List.gameObject, m_CAttributeItem);
        // Maps the role's occupation to its base occupation, so both variants of a class share a
        // branch.
        Occupation tempOccupation = Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation);
        
        if (tempOccupation == Occupation.Swordsman || tempOccupation == Occupation.Archer)
        {
            _PAttack = go.GetComponent<CAttribute>();
        }
        else if (tempOccupation == Occupation.Magician || tempOccupation== Occupation.Wizzard)
        {
            _MAttack = go.GetComponent<CAttribute>();
        }
        _PDefence = CreateAttributeItem(m_Attribute_List.gameObject);
        _MDefence = CreateAttributeItem(m_Attribute_List.gameObject);
        _Hit = CreateAttributeItem(m_Attribute_List.gameObject);
        _Dodge = CreateAttributeItem(m_Attribute_List.gameObject);
        _MaxLife = CreateAttributeItem(m_Attribute_List.gameObject);

        // InitTextInPrefabs runs before Refresh: it resets Value and MaxValue to 0, and Refresh
        // then fills the current values, which later Refresh calls keep from the cache.
        InitTextInPrefabs();
        // Notifications stay off while loading; the help animation object is shown only when every
        // requirement is met.
        bool tempIsLvUp = Refresh(false);
        _HelpAnim.gameObject.SetActive(tempIsLvUp);
        InitCtrl();
        LoadModelByLevel();
    }
    /// <summary>
    /// 使用预设物体创建属性对象
    /// </summary>
    /// <param name="parent"></param>
    /// <returns></returns>
    private CAttribute CreateAttributeItem(GameObject parent)
    {
        // NGUITools.AddChild instantiates the template as a child of parent and returns the new
        // object.
        GameObject go = NGUITools.AddChild(parent, m_CAttributeItem);
        return go.GetComponent<CAttribute>();
    }
    /// <summary>
    /// 初始化控件逻辑
    /// </summary>
    private void InitCtrl()
    {
        if (null != m_Submit)
        {
            // Plain assignment replaces any earlier handler, so calling InitCtrl again does not
            // stack clicks.
            m_Submit.MouseLeftButtonUp = OnSubmit;
        }
    }
    /// <summary>
    /// 初始化预设上的字符串
    /// </summary>
    private void InitTextInPrefabs()
    {
        // Each row's name is the localized property name plus a full-width colon. Attack and
        // defence rows also reset MaxValue, while hit, dodge and max life rows show a single
        // value.
        if (null != _PAttack)
        {
            _PAttack.Name = ExtPropIndexes.ExtPropIndexChineseNames[(int)ExPropsIndex.MaxWPa] + "：";
        }
        if (null != _PAttack)
        {
            _PAttack.Value = _PAttack.MaxValue = 0;
        }
        if (null != _MAttack)
        {
            _MAttack.Name = ExtPropIndexes.ExtPropIndexChineseNames[(int)ExPropsIndex.MaxMA] + "：";
        }
        if (null != _MAttack)
        {
            _MAttack.Value = _MAttack.MaxValue = 0;
        }
        if (null != _DAttack)
        {
            _DAttack.Name = ExtPropIndexes.ExtPropIndexChineseNames[(int)ExPropsIndex.MaxTA] + "：";
        }
        if (null != _DAttack)
        {
            _DAttack.Value = _DAttack.MaxValue = 0;
        }
        _PDefence.Name = ExtPropIndexes.ExtPropIndexChineseNames[(int)ExPropsIndex.MaxWDef] + "：";
        _PDefence.Value = _PDefence.MaxValue = 0;
        _MDefence.Name = ExtPropIndexes.ExtPropIndexChineseNames[(int)ExPropsIndex.MaxMD] + "：";
        _MDefence.Value = _MDefence.MaxValue = 0;
        _Hit.Name = ExtPropIndexes.ExtPropIndexChineseNames[(int)ExPropsIndex.Hit] + "：";
        _Hit.Value = 0;
        _Dodge.Name = ExtPropIndexes.ExtPropIndexChineseNames[(int)ExPropsIndex.Avoid] + "：";
        _Dodge.Value = 0;
        _MaxLife.Name = ExtPropIndexes.ExtPropIndexChineseNames[(int)ExPropsIndex.MaxLife] + "：";
        _MaxLife.Value = 0;
    }
    /// <summary>
    /// 转生
    /// </summary>
    /// <param name="sender"></param>
    void OnSubmit(GameObject sender)
    {           
            // Refresh(true) re-checks requirements on click and shows at most one message about
            // the first unmet one.
            bool tempIsCanLvUp = Refresh(true);
            _HelpAnim.gameObject.SetActive(tempIsCanLvUp);
            //转生请求
            if (tempIsCanLvUp)
            {
                // The request is made only when every requirement passes.
                GameInstance.Game.SpriteExecuteZhuanSheng();
            }
            // Reported to the help system whether or not the request was made.
            SystemHelpMgr.OnAction(UIObjIDs.ZhuanShengSubmit, HelpStateEvents.Clicked, -1);
    }
    /// <summary>
    /// 刷新面板
    /// </summary>
    /// <returns></returns>
    public bool Refresh(bool showNotify = false)
    {
        // Starts true, and any failed check clears it. A missing role, or a ChangeLifeCount at the
        // maximum, returns false before the checks run.
        bool tempIsCanLvUp = true;
        int tempCount = 0;
        int tempChangeLifeIDNew = 0;
        int tempOccupation = 0;

        if (Global.Data == null || Global.Data.roleData == null)
        {
            return false;
        }
        tempCount = Global.Data.roleData.ChangeLifeCount;
        // The row to show is one past the current count. Example: count 2 looks up ChangeLifeID 3.
        tempChangeLifeIDNew = tempCount + 1;
        tempOccupation = Global.Data.roleData.Occupation;
        m_ZhuanShengCount0.text = string.Format("{0}", tempCount);
        m_ZhuanShengCount1.text = string.Format("{0}", tempChangeLifeIDNew);

        // Runs before the maximum check, so attribute rows are updated even when no further step
        // is allowed.
        XmlNodeData tempXmlItem = InitConfigs(tempChangeLifeIDNew, _PAttack, _MAttack, _DAttack, _PDefence, _MDefence, _Hit, _Dodge, _MaxLife);
        //达到满级
        if (Global.Data.roleData.ChangeLifeCount >= ConfigSystemParam.GetSystemParamIntByName("ChangeLifeMaxValue"))
        {
            // At the maximum the cost panel hides and every DeltaValue is set to 0, so no row
            // shows a further increase.
            m_MaxLevel.SetActive(true);
            m_ZhuanShengCount2.text = Global.Data.roleData.ChangeLifeCount + string.Empty;
            m_Cost.SetActive(false);
            if (_PAttack != null)
                _PAttack.DeltaValue = 0;
            if (_MAttack != null)
                _MAttack.DeltaValue = 0;
            if (_DAttack != null)
                _DAttack.DeltaValue = 0;
            if (_PDefence != null)
                _PDefence.DeltaValue = 0;
            if (_MDefence != null)
                _MDefence.DeltaValue = 0;
            if (_Hit != null)
                _Hit.DeltaValue = 0;
            if (_Dodge != null)
                _Dodge.DeltaValue = 0;
            if (_MaxLife != null)
                _MaxLife.DeltaValue = 0;

            return false;
        }

        // Below the maximum the cost panel is shown again, reversing an earlier maximum state.
        m_Cost.SetActive(true);
        m_MaxLevel.gameObject.SetActive(false);
        m_ZhuanShengCount1.text = string.Format("{0}", tempChangeLifeIDNew);
        m_ZhuanShengCount3.text = string.Format("{0}", tempChangeLifeIDNew);

        int tempLevel = tempChangeLifeIDNew;

        tempLevel = XmlManager.GetXElementAttributeInt(tempXmlItem, "Level");
        long tempJinBi = XmlManager.GetXElementAttributeLong(tempXmlItem, "NeedJinBi");
        int tempNeedMoJing = XmlManager.GetXElementAttributeInt(tempXmlItem, "NeedMoJing");
        string tempNeedGoodsStr = XmlManager.GetXElementAttributeStr(tempXmlItem, "NeedGoods");
        int attributeTemp = XmlManager.GetXElementAttributeInt(tempXmlItem, "AwardShuXing");
        string tempAwardGoodsStr = XmlManager.GetXElementAttributeStr(tempXmlItem, "AwardGoods");

        // These setters update the requirement labels, the Submit button's enabled state and the
        // progress bar.
        Level = tempLevel;
        Money = tempJinBi;
        MoJing = tempNeedMoJing;
        // The checks run in order: level, then MoJing, then gold. After the first message
        // showNotify turns false, so later failures still clear the result but show nothing.
        // Example: low level and low gold show only the level message.
        if (Global.Data.roleData.Level < tempLevel)
        {
            tempIsCanLvUp = false;
            if (showNotify)
            {
                ShowErrorMsg(string.Format(DalbeNo.GetStringByLocalization("STR_ZHUANSHENG_NOLV"), tempLevel));
                showNotify = false;
            }
        }

        // A required amount of 0 or less skips this check.
        if (tempNeedMoJing > 0 && Global.GetRoleOwnNumByMoneyType((int)MoneyTypeEnums.RongLian) < tempNeedMoJing)
        {
            tempIsCanLvUp = false;
            if (showNotify)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedRongLian, null, string.Empty, string.Empty);
                showNotify = false;
            }
        }

        // Gold is compared against YinLiang plus Money1 together.
        if (tempJinBi > 0 && Global.Data.roleData.YinLiang + Global.Data.roleData.Money1 < tempJinBi)
        {
            tempIsCanLvUp = false;
            if (showNotify)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null, string.Empty, string.Empty);
                showNotify = false;
            }
        }

        // A NeedGoods string of three characters or fewer hides Need_List; a longer string leaves
        // its active state unchanged.
        if (tempNeedGoodsStr.Length <= 3)
        {
            m_Need_List.SetActive(false);
        }
        return tempIsCanLvUp;
    }
    /// <summary>
    /// 显示转生成功后的属性
    /// </summary>
    void ShowSucceedData()
    {
        // Called 1.2 s after a successful result, when ChangeLifeCount is read as the step just
        // completed.
        m_title.text = Global.Data.roleData.ChangeLifeCount + string.Empty;   
        Occupation tempOc = Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation);
        if (tempOc == Occupation.Swordsman || tempOc == Occupation.Archer)
        {
            m_Name.text = DalbeNo.GetStringByLocalization("STR_ZHUANSHENG_WULIATTACK");
            // isSuc forces a reload and also parses the matching row into the current values, so
            // the fixed rows show totals that include this step. It also overwrites the cache with
            // the current count, so the next Refresh asks for count+1, sees a different ID and
            // reloads.
            InitConfigs(Global.Data.roleData.ChangeLifeCount, m_attribute[0], null, null, m_attribute[1], m_attribute[2], m_attribute[3], m_attribute[4], m_attribute[5], true);
        }
        else if (tempOc == Occupation.Magician || tempOc == Occupation.Wizzard)
        {
            m_Name.text = DalbeNo.GetStringByLocalization("STR_ZHUANSHENG_MOFAATTACK");
            InitConfigs(Global.Data.roleData.ChangeLifeCount, null, m_attribute[0], null, m_attribute[1], m_attribute[2], m_attribute[3], m_attribute[4], m_attribute[5], true);
        }
        // Reloads the model for the current count; this does nothing if the image name is
        // unchanged.
        LoadModelByLevel();
    }
    //转生成功飘花刷新
    void ShowSuccessDeco()
    {
        // Called 2 s after success, so the panel moves on to the next step's requirements after
        // the success display.
        Refresh(false);
    }
    void ShowAdmin()
    {
        if (m_zhuansheng_fenghuang != null)
        {
            m_zhuansheng_fenghuang.gameObject.SetActive(true);
        }
    }

    #region 属性定义
    /// <summary>
    /// 展示资源逻辑
    /// </summary>
    /// <param name="changeLifeIDNew"></param>
    private XmlNodeData InitConfigs(int changeLifeIDNew, CAttribute m_PAttack, CAttribute m_MAttack, CAttribute m_DAttack,
                                        CAttribute m_PDefence, CAttribute m_MDefence, CAttribute m_Hit, CAttribute m_Dodge, CAttribute m_MaxLife, bool isSuc = false)
    {
        // The table is read again only when the requested ID differs from the cached one or isSuc
        // is set; otherwise the cached row and the rows' current values stay as they are.
        if (changeLifeIDNew != InitZhuanShengLevel || isSuc)
        {
            Dictionary<int, AttributeValueEx> attributeDataBefore = new Dictionary<int, AttributeValueEx>();
            Dictionary<int, AttributeValueEx> attributeDataAfter = new Dictionary<int, AttributeValueEx>();
            Dictionary<int, AttributeValueEx> attributeDataPast = new Dictionary<int, AttributeValueEx>();
            // Cleared first, so if no row matches, null is returned and InitZhuanShengLevel keeps
            // its old value.
            InitXmlItem = null;
            //加载XML
            XmlNodeData xmlDataZhuansheng = XmlDataManager.GetXmlData(UIConst.GetZhuanShengXmlFilePath(Global.Data.roleData.Occupation));
            if (xmlDataZhuansheng == null)
                return null;
            List<XmlNodeData> xmlItemZhuansheng = xmlDataZhuansheng.NodeList;
            // Rows with a smaller ID are parsed into the current-value dictionary, and the
            // matching row into the added-value dictionary. The loop stops at the match, so only
            // rows listed before it are read. Example: ID 3 parses rows 1 and 2 as current and row
            // 3 as added, then caches 3.
            foreach (var item in xmlItemZhuansheng)
            {
                int tempChangeLifeID = XmlManager.GetXElementAttributeInt(item, "ChangeLifeID");
                string attributeStr = XmlManager.GetXElementAttributeStr(item, "AwardShuXing");

                if (changeLifeIDNew > 1 && tempChangeLifeID == (changeLifeIDNew - 1))
                {
                    Global.ParseXmlAttributeValueExItemDict(attributeDataPast, attributeStr);
                }

                if (tempChangeLifeID < changeLifeIDNew)
                {
                    Global.ParseXmlAttributeValueExItemDict(attributeDataBefore, attributeStr);
                }
                else if (tempChangeLifeID == changeLifeIDNew)
                {
                    if (isSuc)
                    {
                        Global.ParseXmlAttributeValueExItemDict(attributeDataBefore, attributeStr);
                    }
                    Global.ParseXmlAttributeValueExItemDict(attributeDataAfter, attributeStr);
                    InitXmlItem = item;
                    InitZhuanShengLevel = changeLifeIDNew;
                    break;
                }
            }
            //设置当前属性值
            AttributeValueEx targetAttributeValueEx;
            // Ranged stats take Value from AttributeValue0 and MaxValue and DeltaValue from
            // AttributeValue1. A stat missing from a dictionary leaves the row's earlier numbers
            // in place.
            if (null != m_PAttack && attributeDataBefore.TryGetValue((int)ExPropsIndex.MaxWPa, out targetAttributeValueEx))
            {
                m_PAttack.Value = (long)targetAttributeValueEx.AttributeValue0;
                m_PAttack.MaxValue = (long)targetAttributeValueEx.AttributeValue1;
            }
            if (null != m_PAttack && attributeDataAfter.TryGetValue((int)ExPropsIndex.MaxWPa, out targetAttributeValueEx))
            {
                m_PAttack.DeltaValue = (long)targetAttributeValueEx.AttributeValue1;
            }

            if (null != m_MAttack && attributeDataBefore.TryGetValue((int)ExPropsIndex.MaxMA, out targetAttributeValueEx))
            {
                m_MAttack.Value = (long)targetAttributeValueEx.AttributeValue0;
                m_MAttack.MaxValue = (long)targetAttributeValueEx.AttributeValue1;
            }
            if (null != m_MAttack && attributeDataAfter.TryGetValue((int)ExPropsIndex.MaxMA, out targetAttributeValueEx))
            {
                m_MAttack.DeltaValue = (long)targetAttributeValueEx.AttributeValue1;
            }

            if (null != _DAttack && attributeDataBefore.TryGetValue((int)ExPropsIndex.MaxTA, out targetAttributeValueEx))
            {
                m_DAttack.Value = (long)targetAttributeValueEx.AttributeValue0;
                m_DAttack.MaxValue = (long)targetAttributeValueEx.AttributeValue1;
            }
            if (null != _DAttack && attributeDataAfter.TryGetValue((int)ExPropsIndex.MaxTA, out targetAttributeValueEx))
            {
                m_DAttack.DeltaValue = (long)targetAttributeValueEx.AttributeValue1;
            }


            if (null != m_PDefence && attributeDataBefore.TryGetValue((int)ExPropsIndex.MaxWDef, out targetAttributeValueEx))
            {
                m_PDefence.Value = (long)targetAttributeValueEx.AttributeValue0;
                m_PDefence.MaxValue = (long)targetAttributeValueEx.AttributeValue1;
            }
            if (null != m_PDefence && attributeDataAfter.TryGetValue((int)ExPropsIndex.MaxWDef, out targetAttributeValueEx))
            {
                m_PDefence.DeltaValue = (long)targetAttributeValueEx.AttributeValue1;
            }

            if (null != m_MDefence && attributeDataBefore.TryGetValue((int)ExPropsIndex.MaxMD, out targetAttributeValueEx))
            {
                m_MDefence.Value = (long)targetAttributeValueEx.AttributeValue0;
                m_MDefence.MaxValue = (long)targetAttributeValueEx.AttributeValue1;
            }
            if (null != m_MDefence && attributeDataAfter.TryGetValue((int)ExPropsIndex.MaxMD, out targetAttributeValueEx))
            {
                m_MDefence.DeltaValue = (long)targetAttributeValueEx.AttributeValue1;
            }
            //命中
            if (null != m_Hit && attributeDataBefore.TryGetValue((int)ExPropsIndex.Hit, out targetAttributeValueEx))
            {
                m_Hit.Value = (long)targetAttributeValueEx.AttributeValue0;
            }
            if (null != m_Hit && attributeDataAfter.TryGetValue((int)ExPropsIndex.Hit, out targetAttributeValueEx))
            {
                m_Hit.DeltaValue = (long)targetAttributeValueEx.AttributeValue0;
            }

            if (null != m_Dodge && attributeDataBefore.TryGetValue((int)ExPropsIndex.Avoid, out targetAttributeValueEx))
            {
                m_Dodge.Value = (long)targetAttributeValueEx.AttributeValue0;
            }
            if (null != m_Dodge && attributeDataAfter.TryGetValue((int)ExPropsIndex.Avoid, out targetAttributeValueEx))
            {
                m_Dodge.DeltaValue = (long)targetAttributeValueEx.AttributeValue0;
            }

            if (null != m_MaxLife && attributeDataBefore.TryGetValue((int)ExPropsIndex.MaxLife, out targetAttributeValueEx))
            {
                m_MaxLife.Value = (long)targetAttributeValueEx.AttributeValue0;
            }
            if (null != m_MaxLife && attributeDataAfter.TryGetValue((int)ExPropsIndex.MaxLife, out targetAttributeValueEx))
            {
                m_MaxLife.DeltaValue = (long)targetAttributeValueEx.AttributeValue0;
            }
        }
        // Returns the cached row, which is null if the last reload found no matching row.
        return InitXmlItem;
    }
    #endregion
    /// <summary>
    /// 展示资源逻辑
    /// </summary>
    private void LoadModelByLevel()
    {
        // Looks up the row equal to the current ChangeLifeCount, not count+1, because the model
        // shows the state already reached.
        XmlNodeData xmlDataZhuansheng = XmlDataManager.GetXmlData(UIConst.GetZhuanShengXmlFilePath(Global.Data.roleData.Occupation));
        if (xmlDataZhuansheng == null)
            return;
        string modelnames = string.Empty;
        string effectname = string.Empty;
        List<XmlNodeData> xmlItemZhuansheng = xmlDataZhuansheng.NodeList;
        for (int i = 0; i < xmlItemZhuansheng.Count; i++)
        {
            if (XmlManager.GetXElementAttributeInt(xmlItemZhuansheng[i], "ChangeLifeID") == Global.Data.roleData.ChangeLifeCount)
            {
                modelnames = XmlManager.GetXElementAttributeStr(xmlItemZhuansheng[i], "Image");
                effectname = XmlManager.GetXElementAttributeStr(xmlItemZhuansheng[i], "Effect");
                break;
            }
        }

        // With no matching row the name stays empty. If modelName is also empty, nothing loads.
        if (modelnames == modelName)
            return;
        modelName = modelnames;
        // Clears the previous model before loading the new one into the same holder.
        modal.Clear();
        string id = MuAssetManager.GetBundleID("UIModel", modelnames);
        UIHelper.LoadModelResource(modal, id, 80, modelnames);
    }
    private void ShowErrorMsg(string msg)
    {
        Super.HintMainText(msg, 0, MainHintLogic.HintIconType.Goods, -1, -1);
    }

    public void ShowHelpAnim(int id, int state = 0)
    {
    }

    System.Collections.IEnumerator DelayExec(float delayTime, VoidDelegate del)
    {
        // WaitForSeconds uses scaled game time, so the delay stretches or shrinks with
        // Time.timeScale.
        yield return new WaitForSeconds(delayTime);
        del();
    }

    /// <summary>
    /// Called with a result code. Code 1 is success; the negative codes show a message or guide
    /// window for a level, gold or goods problem; any other code is ignored.
    /// </summary>
    public void NotifyResult(int ret, int roleID, int newChangeLiftID)
    {
        switch (ret)
        {
            case 1:
                // On success the effect object appears at once, the success data follows at 1.2 s
                // and the refresh at 2 s, and both coroutines run on aTmUIPanel.
                ShowAdmin();
                aTmUIPanel.StartCoroutine(DelayExec(1.2f, ShowSucceedData));
                aTmUIPanel.StartCoroutine(DelayExec(2, ShowSuccessDeco));
                HintQueueUILogic hql = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                // Processes queued hints after success when the hint queue logic exists.
                if (hql != null) hql.ProcessHintQueue(true);
                break;
            case -1:
                ShowErrorMsg(DalbeNo.GetStringByLocalization("STR_ZHUANSHENG_NOLV2"));
                break;
            case -2:
                // A gold shortfall opens the same guide window that Refresh opens for gold.
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null, string.Empty, string.Empty);
                break;
            case -3:
                ShowErrorMsg(DalbeNo.GetStringByLocalization("STR_ZHUANSHENG_NOGOODS"));
                break;
            case -4:
                ShowErrorMsg(DalbeNo.GetStringByLocalization("STR_ZHUANSHENG_NOGOODSCOUNT"));
                break;
            default:
                break;
        }                               
    }
}
