/*
 * Runs the full-screen window where a player with no BangHui browses, searches, joins or creates
 * one. Open loads the UI; InitializeComponent binds widgets by name, wires the check box, create
 * panel, level header, apply and clear buttons, then asks for the first page, while OnUILoadFinish
 * wires chat, search and one-key join. Server replies come in through the public GetDataFromServer
 * and Notify methods on the static Instance, which keep the list in mBangHuiListData, sort it and
 * hand it to XWrapContent, whose recycled rows are filled by InitItem. CurrentSelectedPage moves
 * forward after each list reply and is reset to 0 before any new search or filter, and a
 * five-second DispatcherTimer guards the create request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

/// <summary>
/// Class FightTeamCreateLogic.
/// </summary>
public class FightTeamCreateLogic : TMUIBase
{
    #region members
    /// <summary>Btn勾选框</summary>
    protected const string Btn_CheckBox = "Btn_CheckBox";
    /// <summary>Btn打开创建公会面板</summary>
    protected const string Btn_OpenCreatePanel = "Btn_OpenCreatePanel";
    /// <summary>BtnCreate</summary>
    protected const string Btn_Create = "Btn_Create";
    /// <summary>BtnClose</summary>
    protected const string Btn_Close = "Btn_Close";
    /// <summary>Btn一键加入</summary>
    protected const string Btn_OneKey = "Btn_OneKey";
    /// <summary>Btn申请加入</summary>
    protected const string Btn_Apply = "Btn_Apply";
    /// <summary>Btn聊天</summary>
    protected const string Btn_Chat = "Btn_Chat";
    /// <summary>BtnSerch</summary>
    protected const string SearchBtn = "SearchBtn";
    /// <summary>BtnClear</summary>
    protected const string ClearBtn = "ClearBtn";
    /// <summary>Spr勾选框</summary>
    protected const string Spr_CheckBox = "Spr_CheckBox";
    /// <summary>LevelOrder</summary>
    protected const string LevelOrder = "LevelOrder";
    /// <summary>Lbl需要金币</summary>
    protected const string Lbl_NeedJinBi = "Lbl_NeedJinBi";
    /// <summary>Lbl需要信物</summary>
    protected const string Lbl_NeedXinWu = "Lbl_NeedXinWu";
    /// <summary>Lbl需要等级</summary>
    protected const string Lbl_NeedLevel = "Lbl_NeedLevel";
    /// <summary>LblZhanMengTxt</summary>
    protected const string NoZhanMengTxt = "NoZhanMengTxt";
    /// <summary>LblMengZhuName</summary>
    protected const string MengZhuName = "MengZhuName";
    /// <summary>LblSwearText</summary>
    protected const string SwearText = "SwearText";
    /// <summary>LblLevelLabel</summary>
    protected const string LevelLabel = "LevelLabel";
    /// <summary>LblLeftNum</summary>
    protected const string LeftNum = "LeftNum";
    /// <summary>打开创建公会面板</summary>
    protected const string CreatePanel = "CreatePanel";
    /// <summary>创建战盟命名输入框</summary>
    protected const string Input = "Input";
    /// <summary>创建3D模型</summary>
    protected const string Model3DShow = "Model3DShow";
    /// <summary>Item</summary>
    protected const string Item = "Item";
    /// <summary>创建公会等级 滚动条</summary>
    protected const string CreateScrollBar = "CreateScrollBar";
    /// <summary>输入框</summary>
    protected const string SerchInput = "SerchInput";
    /// <summary>滚动视图</summary>
    protected const string ScrollView = "ScrollView";
    /// <summary>列表网格</summary>
    protected const string Grid = "Grid";
    
    /// <summary>
    /// 每次获取数据个数
    /// </summary>
    private const int NumOfPage = 100;
    #endregion

    #region properties

    /// <summary>
    /// Singleton
    /// </summary>
    public static FightTeamCreateLogic Instance;

    /// <summary>
    /// Widget references, looked up by the matching name constants in InitializeComponent; they
    /// stay null until the UI has loaded.
    /// </summary>
    protected TMButton m_Btn_CheckBox;
    protected TMButton m_Btn_OpenCreatePanel;
    protected TMButton m_Btn_Create;
    protected TMButton m_Btn_Close;
    protected TMButton m_Btn_OneKey;
    protected TMButton m_Btn_Apply;
    protected TMButton m_Btn_Chat;
    protected TMButton m_SearchBtn;
    protected TMButton m_ClearBtn;
    protected UISprite m_Spr_CheckBox;
    protected UISprite m_LevelOrder;
    protected UILabel m_Lbl_NeedJinBi;
    protected UILabel m_Lbl_NeedXinWu;
    protected UILabel m_Lbl_NeedLevel;
    protected UILabel m_NoZhanMengTxt;
    protected UILabel m_MengZhuName;
    protected UILabel m_SwearText;
    protected UILabel m_LevelLabel;
    protected UILabel m_LeftNum;
    protected GameObject m_CreatePanel;
    protected GameObject m_Input;
    protected GameObject m_Model3DShow;
    protected GameObject m_Item;
    protected GameObject m_CreateScrollBar;
    protected UIInput m_SerchInput;
    protected UIScrollView m_ScrollView;
    protected UIGrid m_Grid;

    #endregion

    #region Data
    /// <summary>
    /// Recycling list on the Grid object; it calls OnRefreshDataDel for each row it fills, so the
    /// rows are reused views, not one object per BangHui.
    /// </summary>
    private XWrapContent m_wrapContent;
    /// <summary>
    /// Counts row refreshes since the last DisplayZhanMengList; it only sets the stagger delay of
    /// the opening row animation.
    /// </summary>
    private int m_wrapContentindex;
    /// <summary>
    /// BHID of the selected BangHui, kept apart from the row objects so that a recycled row showing
    /// that BHID selects itself again in InitItem.
    /// </summary>
    private int m_curSelectedZhanMengId;
    /// <summary>
    /// 当前选中页
    /// </summary>
    private int CurrentSelectedPage = 0;
    #endregion

    #region Handle
    /// <summary>
    /// Name input on the create panel. DisplayCreatePart sets its hint text, and the Create handler
    /// cleans and checks its value.
    /// </summary>
    private UIInput mInput;
    private UIScrollBar m_Scrollbar;
    #endregion

    #region Bool
    /// <summary>
    /// Requirement flags worked out by DisplayCreatePart each time the create panel opens; the
    /// Create handler reads LevelOk and MoneyOk.
    /// </summary>
    private bool MoneyOk = true;
    private bool GoodsOk = true;
    private bool LevelOk = true;
    /// <summary>
    /// Stays true until a row with index 8 or more is filled, so only the first screenful plays the
    /// scale-in animation.
    /// </summary>
    private bool isFirstLoad = true;
    /// <summary>
    /// Timeout started by ShowNetWaiting after a create request. NotifyCreateBangHuiResult and
    /// Close dispose it and clear it to null.
    /// </summary>
    private DispatcherTimer mDispatcherTimer;

    #endregion

    #region Methods (6)

    // Public Methods (5) 

    public override E_UIWindows_Type UIWinowsType()
    {
        // Window type that this screen registers under; ClickBtn_Chat uses the same value to hide
        // this window.
        return E_UIWindows_Type.E_UIWindows_FightTeamCreate;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Closes an already open copy before opening again, so the load and OpenForm always start from
    /// a closed window.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FightTeamCreate_PATH);
        OpenForm();
    }

    /// <summary>
    /// Stores the static Instance that server callbacks go through, and binds the handlers that
    /// need the loaded widgets.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        Instance = this;
        m_Btn_Chat.MouseLeftButtonUp = ClickBtn_Chat;
        m_SearchBtn.MouseLeftButtonUp = (GameObject obj) =>
        {
            // A search always starts again from the first page.
            CurrentSelectedPage = 0;

            string SearchStr = m_SerchInput.value.Trim();
            // A blank or whitespace-only search falls back to the normal paged list instead of
            // sending an empty search.
            if (SearchStr.Length == 0)
            {
                GetListData();
                return;
            }
            // Builds the request as role ID and search text joined by a colon, for example
            // 1001:abc.
            string param = Global.Data.roleData.RoleID + ":" + SearchStr;
            SendMessage(TCPGameServerCmds.CMD_SPR_SEARCH_BANGHUI_LIST, param);
        };

        m_Btn_OneKey.MouseLeftButtonUp = (GameObject obj) =>
        {
            // With no list loaded, ProcessNoTeam shows a prompt instead and the one-key request is
            // not sent.
            if (ProcessNoTeam()) return;
            OnSubmit(true);
        };
    }

    protected override void InitializeComponent_Local()
    {
        // Turns off pixel snapping so the fixed 190 width is kept; the Create button has its width
        // set on its UISprite directly.
        m_Btn_OneKey.pixelSnap = false;
        m_Btn_OneKey.target.width = 190;
        m_Btn_Apply.pixelSnap = false;
        m_Btn_Apply.target.width = 190;
        m_Btn_OpenCreatePanel.pixelSnap = false;
        m_Btn_OpenCreatePanel.target.width = 190;
        m_Btn_Create.pixelSnap = false;
        m_Btn_Create.transform.GetComponent<UISprite>().width = 190;
        m_Item.GetComponent<FightTeamCreateItem>().Applyed.GetComponent<UISprite>().width = 140;
    }

    /// <summary>
    /// 处理未加入战盟时的逻辑.
    /// </summary>
    /// <returns></returns>
    private bool ProcessNoTeam()
    {
        // Returns true and shows a message box when the list is null or empty; confirming the box
        // runs the Open Create Panel button handler, so the player is taken to the create panel.
        if (mBangHuiListData == null || mBangHuiListData.BangHuiItemDataList == null || mBangHuiListData.BangHuiItemDataList.Count <= 0)
        {
            //此时点击此按钮进入创建战盟界面
            DalbeNo.MessageBox(String.Format(TMLocalization.Get("STR_DANGQIANHUANMEIYOUZHAN5762")), (GameObject sv) =>
            {
                m_Btn_OpenCreatePanel.MouseLeftButtonUp(m_Btn_OpenCreatePanel.gameObject);
            });
            return true;
        }
        return false;
    }

    /// <summary>
    /// Clicks the BTN_ chat.
    /// </summary>
    /// <param name="go">The go.</param>
    private void ClickBtn_Chat(GameObject go)
    {
        if (null != curItem)
        {
            // Finds the BangHuiItemData whose BHID matches the selected row; the loop does not
            // stop early, so the last match is the one used.
            List<BangHuiItemData> itemDataList = mBangHuiListData.BangHuiItemDataList;
            BangHuiItemData searchItemData = null;
            for (int index = 0; index < itemDataList.Count; index++)
            {
                if (itemDataList[index].BHID == curItem.ZhanMengId)
                {
                    searchItemData = itemDataList[index];
                }
            }
            if (searchItemData == null)
            {
                return;
            }
            // Hides this window before the private chat opens with the leader's role, zone, level,
            // base occupation and head icon data.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamCreate, false, false, true);

            PlayZone.GetInstance().ShowPrivateChat(searchItemData.BZRoleID, searchItemData.BZRoleName, searchItemData.ZoneID, searchItemData.BZLevel, (int)Global.CalcOriginalOccupationID(searchItemData.BZOccupation), 0, searchItemData.openid, searchItemData.headIconURL);
        }
    }

    /// <summary>
    /// Sorts the up.
    /// </summary>
    /// <param name="a">The a.</param>
    /// <param name="b">The b.</param>
    /// <returns>System.Int32.</returns>
    public static int SortUp(Transform a, Transform b)
    {
        // Comparer for row Transforms that reads back the displayed labels: level first, then the
        // member count before the slash.
        FightTeamCreateItem itemA = a.GetComponent<FightTeamCreateItem>();
        FightTeamCreateItem itemB = b.GetComponent<FightTeamCreateItem>();

        int valueA = itemA.Lbl_TeamLevel.text.SafeConvertToInt32();
        int valueB = itemB.Lbl_TeamLevel.text.SafeConvertToInt32();
        if (valueA == valueB)
        {
            // For a member label of 12/30 this takes 12; SafeConvertToInt32 turns the text piece
            // into an int.
            int countA = itemA.Lbl_MemberCount.text.Split('/')[0].SafeConvertToInt32();
            int countB = itemB.Lbl_MemberCount.text.Split('/')[0].SafeConvertToInt32();
            // Ascending: lower level first, and on equal level fewer members first, as in level 3
            // with 5 members before level 3 with 9.
            return countA - countB;
        }
        return valueA - valueB;
    }

    /// <summary>
    /// Sorts the down.
    /// </summary>
    /// <param name="a">The a.</param>
    /// <param name="b">The b.</param>
    /// <returns>System.Int32.</returns>
    public static int SortDown(Transform a, Transform b)
    {
        // Same as SortUp with the operands swapped, so higher level and then more members come
        // first.
        FightTeamCreateItem itemA = a.GetComponent<FightTeamCreateItem>();
        FightTeamCreateItem itemB = b.GetComponent<FightTeamCreateItem>();

        int valueA = itemA.Lbl_TeamLevel.text.SafeConvertToInt32();
        int valueB = itemB.Lbl_TeamLevel.text.SafeConvertToInt32();
        if (valueA == valueB)
        {
            int countA = itemA.Lbl_MemberCount.text.Split('/')[0].SafeConvertToInt32();
            int countB = itemB.Lbl_MemberCount.text.Split('/')[0].SafeConvertToInt32();
            return countB - countA;
        }
        return valueB - valueA;
    }

    /// <summary>
    /// News the type of the sort up.
    /// </summary>
    /// <param name="a">a.</param>
    /// <param name="b">The b.</param>
    /// <returns>System.Int32.</returns>
    public static int NewSortUp(BangHuiItemData a, BangHuiItemData b)
    {
        // Works on the data rather than the labels: ascending by QiLevel, with ties broken by
        // ascending TotalNum.
        int valueA = a.QiLevel;
        int valueB = b.QiLevel;
        if (valueA == valueB)
        {
            int countA = a.TotalNum;
            int countB = b.TotalNum;
            return countA - countB;
        }
        return valueA - valueB;
    }

    /// <summary>
    /// News the type of the sort down.
    /// </summary>
    /// <param name="a">a.</param>
    /// <param name="b">The b.</param>
    /// <returns>System.Int32.</returns>
    public static int NewSortDown(BangHuiItemData a, BangHuiItemData b)
    {
        // Descending by QiLevel, ties by descending TotalNum; DisplayZhanMengList uses this for
        // the default order, which matches the Down_02 arrow set at start.
        int valueA = a.QiLevel;
        int valueB = b.QiLevel;
        if (valueA == valueB)
        {
            int countA = a.TotalNum;
            int countB = b.TotalNum;
            return countB - countA;
        }
        return valueB - valueA;
    }

    /// <summary>
    /// Closes this instance.
    /// </summary>
    public override void Close()
    {
        // A pending create timeout is disposed first so its callback cannot fire after the window
        // is gone; the net-waiting indicator is hidden only in that case.
        if (mDispatcherTimer != null)
        {
            mDispatcherTimer.Dispose();
            mDispatcherTimer = null;
            Super.HideNetWaiting();
        }
        // Clearing Instance lets callers that go through the static reference know the window is
        // closed, and curItem is dropped so a later open starts with no selection.
        Instance = null;
        curItem = null;
        base.Close();
    }

    // Protected Methods (1) 

    /// <summary>
    /// Initializes the component.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

        m_Btn_CheckBox = GetTMButton(Btn_CheckBox);
        m_Btn_OpenCreatePanel = GetTMButton(Btn_OpenCreatePanel);
        m_Btn_Create = GetTMButton(Btn_Create);
        m_Btn_Close = GetTMButton(Btn_Close);
        m_Btn_OneKey = GetTMButton(Btn_OneKey);
        m_Btn_Apply = GetTMButton(Btn_Apply);
        m_Btn_Chat = GetTMButton(Btn_Chat);
        m_SearchBtn = GetTMButton(SearchBtn);
        m_ClearBtn = GetTMButton(ClearBtn);
        m_Spr_CheckBox = GetSprite(Spr_CheckBox);
        m_LevelOrder = GetSprite(LevelOrder);
        m_Lbl_NeedJinBi = GetLabel(Lbl_NeedJinBi);
        m_Lbl_NeedXinWu = GetLabel(Lbl_NeedXinWu);
        m_Lbl_NeedLevel = GetLabel(Lbl_NeedLevel);
        m_NoZhanMengTxt = GetLabel(NoZhanMengTxt);
        m_MengZhuName = GetLabel(MengZhuName);
        m_SwearText = GetLabel(SwearText);
        m_LevelLabel = GetLabel(LevelLabel);
        m_LeftNum = GetLabel(LeftNum);
        m_CreatePanel = GetGameObject(CreatePanel);
        m_Input = GetGameObject(Input);
        m_Model3DShow = GetGameObject(Model3DShow);
        m_Item = GetGameObject(Item);
        m_CreateScrollBar = GetGameObject(CreateScrollBar);
        m_SerchInput = GetUIInput(SerchInput);
        m_ScrollView = GetUIScrollView(ScrollView);
        m_Grid = GetGrid(Grid);
        m_wrapContent = m_Grid.GetComponent<XWrapContent>();


        m_Scrollbar = m_CreateScrollBar.GetComponent<UIScrollBar>();
        mInput = m_Input.GetComponent<UIInput>();

		if (TMLocalization.CurLanguage != "zh" && Context.IsDNY)
		{
			mInput.characterLimit = 12;
			m_LeftNum.text = string.Format( TMLocalization.Get( "STR_CREATE_NUM" ), 0 );
		}

        EventDelegate.Add(mInput.onChange, delegate()
        {
            m_LeftNum.text = String.Format( "{0}/12" , mInput.value.Length);
        
		});

		m_Spr_CheckBox.enabled = false;

        m_Btn_CheckBox.MouseLeftButtonUp = (GameObject s) =>
        {
            //匹配的战盟
            m_Spr_CheckBox.enabled = !m_Spr_CheckBox.enabled;
            CurrentSelectedPage = 0;
            GetListData();
        };

        m_Btn_OpenCreatePanel.MouseLeftButtonUp = (GameObject s) =>
        {
            DisplayCreatePart();
        };

        m_Btn_Close.MouseLeftButtonUp = (GameObject s) =>
        {
            m_CreatePanel.SetActive(false);
        };

        GetListData();

        m_LevelOrder.spriteName = "Down_02";
        UIEventListener.Get(m_LevelLabel.gameObject).onClick = delegate(GameObject obj)
        {
            if (mBangHuiListData != null && mBangHuiListData.BangHuiItemDataList != null && mBangHuiListData.BangHuiItemDataList.Count > 0)
            {
                if (m_LevelOrder.spriteName == "Down_02")
                {
                    m_LevelOrder.spriteName = "Up_02";
                    mBangHuiListData.BangHuiItemDataList.Sort(NewSortUp);
                }
                else
                {
                    m_LevelOrder.spriteName = "Down_02";
                    mBangHuiListData.BangHuiItemDataList.Sort(NewSortDown);
                }
                m_curSelectedZhanMengId = mBangHuiListData.BangHuiItemDataList[0].BHID;
                m_wrapContent.RefreshItemData(mBangHuiListData.BangHuiItemDataList);
            }
        };

        m_Btn_Apply.MouseLeftButtonUp = (GameObject obj) =>
        {
            if (ProcessNoTeam()) return;
            if (null != curItem)
            {
                OnSubmit(false);
            }
        };

        m_ClearBtn.MouseLeftButtonUp = (GameObject obj) =>
        {
            CurrentSelectedPage = 0;
            GetListData();
            m_SerchInput.value = string.Empty;
        };

        m_wrapContent.RefreshDataDel = OnRefreshDataDel;
    }

    #endregion

    #region methods (5)

    /// <summary>
    /// 显示3D模型.
    /// </summary>
    private void Show3dModel()
    {
        // Removes the model loaded before, if there is one, so models do not pile up under
        // Model3DShow.
        if (m_Model3DShow.transform.childCount > 0)
        {
            GameObject.Destroy(m_Model3DShow.transform.GetChild(0).gameObject);
        }
        ListView<BangHuiShenJiVO> list = BangHuiShenJiVO.GetAllData();
        // Uses the first BangHuiShenJiVO entry's FlagName with .unity3d taken out and UIModel/
        // added in front; for example flag.unity3d becomes UIModel/flag.
        string path = list[0].FlagName.Replace(".unity3d", string.Empty);
        path = "UIModel/" + path;
        UIHelper.LoadModelResource(m_Model3DShow.GetComponent<Modal3DShow>(), path, 1f);
    }

    /// <summary>
    /// 显示下一页.
    /// </summary>
    private void ShowNextPage()
    {
        // The page index was already moved on by GetDataFromServer, so this asks for the following
        // window.
        GetListData();
    }

    /// <summary>
    /// 获取列表数据.
    /// </summary>
    private void GetListData()
    {
        // Works out a window of NumOfPage entries: page 0 asks for 0 to 100, page 2 for 200 to
        // 300.
        int start = CurrentSelectedPage * NumOfPage;
        int end = start + NumOfPage;
        // The check box sprite's visibility chooses the filter: 0 when it is shown, -1 when it is
        // hidden.
        int condition = m_Spr_CheckBox.enabled ? 0 : -1;
        GameInstance.Game.SpriteGetBangHuiListData(condition, start, end);
    }

    /// <summary>
    /// 显示创建面板.
    /// </summary>
    private void DisplayCreatePart()
    {
        int NeedPropID = Global.CreateBangHuiNeedDaoju;
        // An item ID of -1 means no item is needed; GoodsOk then keeps the value it had before.
        if (NeedPropID != -1)
        {
            int propNum = GoodsManager.GetTotalGoodsCountByID(NeedPropID);
            m_Lbl_NeedXinWu.text = string.Format(TMLocalization.Get("STR_ZHANMENGLING5763"), propNum);
            if (propNum <= 0)
            {
                GoodsOk = false;
                m_Lbl_NeedXinWu.color = DalbeNo.HexToColorEx(UIConst.Color_UInt_Red);
            }
            else
            {
                GoodsOk = true;
                m_Lbl_NeedXinWu.color = DalbeNo.HexToColorEx(UIConst.Color_UInt_EquipGreen);
            }
        }

        string MoneyStrColor = UIConst.NewUI_Str_White;
        // MoneyOk is false when role Gold is below CreateBangHuiNeedTongQian, and the amount is
        // shown in red in that case.
        if (Global.Data.roleData.Gold < Global.CreateBangHuiNeedTongQian)
        {
            MoneyStrColor = UIConst.NewUI_Str_Red;
            MoneyOk = false;
        }
        else
        {
            MoneyOk = true;
        }
        m_Lbl_NeedJinBi.text = MoneyStrColor + Global.CreateBangHuiNeedTongQian.ToString() + string.Empty;

        string LevelStrColor = UIConst.Color_Str_Normal;
        // Starts as met and is only cleared by the checks below. A ChangeLifeCount below the
        // required one always fails, a higher one always passes, and an equal one passes only if
        // Level reaches CreateBangHuiNeedLevel.
        LevelOk = true;
        if (Global.Data.roleData.ChangeLifeCount < Global.CreateBangHuiZhuansheng)
        {
            LevelStrColor = UIConst.Color_Str_Red;
            LevelOk = false;
        }
        else if (Global.Data.roleData.ChangeLifeCount == Global.CreateBangHuiZhuansheng && Global.Data.roleData.Level < Global.CreateBangHuiNeedLevel)
        {
            LevelStrColor = UIConst.Color_Str_Red;
            LevelOk = false;
        }
        m_Lbl_NeedLevel.text = LevelStrColor + String.Format(Global.GetLang("【{0}】"), Global.SetLevel(Global.CreateBangHuiNeedLevel));

		mInput.defaultText = TMLocalization.Get( "STR_DIANJISHURU2415" ); //"点击输入";
        m_CreatePanel.SetActive(true);

        // The handler is reassigned each time the panel is opened, so it always reads the flags
        // from that opening.
        m_Btn_Create.MouseLeftButtonUp = (GameObject s) =>
        {
            if (!Global.IsHavingBangHui())
            {
                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BangHuiSystem))
                {
                    Super.HintMainText(TMLocalization.Get("STR_RENWUWEIDACHENGWU5765"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                if (MUDebug.IsOpenDebug)
                {
                    MUDebug.Log("the input value is " + mInput.value);
                }
                // Cleans the name in the input itself: trims it, then removes the apostrophe,
                // pipe, dollar sign, colon and full-width colon. The dollar sign is the separator
                // used when the create request joins the name with PlatName.
                mInput.value = mInput.value.Trim();
                mInput.value = Global.StringReplaceAll(mInput.value, "'", string.Empty);
                mInput.value = Global.StringReplaceAll(mInput.value, "|", string.Empty);
                mInput.value = Global.StringReplaceAll(mInput.value, "$", string.Empty);
                mInput.value = Global.StringReplaceAll(mInput.value, ":", string.Empty);
                mInput.value = Global.StringReplaceAll(mInput.value, "：", string.Empty);

                if (Global.IncludeReplaceFilterFileds(mInput.value))
                {
                    DalbeNo.MessageBox(TMLocalization.Get("STR_ZHANMENGMINGCHENGDANGZHONG2417"));
                    return;
                }

                // Checked a second time after the cleaning steps, so any branch that reaches the
                // server was in no BangHui at that moment.
                if (Global.IsHavingBangHui())
                {
                    Super.HintMainText(TMLocalization.Get("STR_NIYIJINGZAIZHANMENG2418"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                // A name equal to that localized placeholder text counts as not entered.
                if (mInput.value == TMLocalization.Get("STR_ZHANMENGMINGCHENGLIUGE5766"))
                {
                    Super.HintMainText(TMLocalization.Get("STR_QINGSHURUYAOCHUANGJIAN2420"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                // Length is checked after cleaning, so "  ab$ " turns into ab and passes with
                // length 2, while anything longer than 12 characters is refused.
                if (mInput.value.Length < 2)
                {
                    Super.HintMainText(TMLocalization.Get("STR_NINSHURUDEZHANMENG5767"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                else if (mInput.value.Length > 12)
                {
                    Super.HintMainText(TMLocalization.Get("STR_NINSHURUDEZHANMENG5769"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                if (Global.ContainsEmoji(mInput.value))
                {
                    Super.HintMainText(TMLocalization.Get("STR_SHURUMINGZIBUNENG17"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                // LevelOk and MoneyOk come from DisplayCreatePart, so they reflect the role data
                // from when the panel opened, not from this click.
                if (!LevelOk)
                {
                    Super.HintMainText(String.Format(TMLocalization.Get("STR_CHUANGJIANZHANMENGXUYAO2425"), Global.CreateBangHuiNeedLevel), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                if (!MoneyOk)
                {
                    // When money is short, a selectable message box shows the shortfall as
                    // CreateBangHuiNeedTongQian minus Gold, for example 500000 minus 300000 gives
                    // 200000; confirming runs the same filter and create steps as the normal path.
                    string hint = Global.GetLang(String.Format(TMLocalization.Get("STR_NINDANGQIANBUZUSHI5446"), UIHelper.getBindYuanBaoName()));
                    DalbeNo.MessageBoxCanSelect(hint, (GameObject g) =>
                    {
                        WordsFilterMgr.ExecWordsFilter(mInput.value, delegate(object content, ExecWordsFilterEventArgs result) {
                            // A positive ret is an error from the filter service and is shown with
                            // ret and msg; otherwise a positive is_dirty refuses the name; only a
                            // clean result sends the request.
                            if (result.ret > 0)
                            {
                                Super.HintMainText(string.Format(TMLocalization.Get("STR_YUGUOLVCIFUWU2426"), result.ret, result.msg), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else if (result.is_dirty > 0)
                            {
                                Super.HintMainText(TMLocalization.Get("STR_ZHANMENGMINGCHENGHEZHAN2427"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            else
                            {
            
								// Sends the trimmed name and PlatName joined by a dollar sign,
								// then starts the timeout.
								GameInstance.Game.SpriteCreateBangHui(string.Format("{0}${1}", Global.StringTrim(mInput.value), PlatSDKMgr.PlatName), string.Empty);
                                ShowNetWaiting();
                            }
                        });
                    }, null, MsgBoxUILogic.MsgBoxBtnType.IsSweep, 40, Global.CreateBangHuiNeedTongQian - Global.Data.roleData.Gold);
                    return;
                }
                // Normal path with enough money: the name goes through the words filter, and the
                // create request is sent only from its callback.
                WordsFilterMgr.ExecWordsFilter(mInput.value, delegate(object content, ExecWordsFilterEventArgs result) {
                    if (result.ret > 0)
                    {
                        Super.HintMainText(string.Format(TMLocalization.Get("STR_YUGUOLVCIFUWU2426"), result.ret, result.msg), 0, MainHintLogic.HintIconType.Goods);
                    }
                    else if (result.is_dirty > 0)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_ZHANMENGMINGCHENGHEZHAN2427"), 0, MainHintLogic.HintIconType.Goods);
                    }
                    else
                    {
					  GameInstance.Game.SpriteCreateBangHui(string.Format("{0}${1}", Global.StringTrim(mInput.value), PlatSDKMgr.PlatName), string.Empty);
                        ShowNetWaiting();
                    }
                });
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_NINYIJINGJIARUZHAN2533"), 0, MainHintLogic.HintIconType.Goods);
            }
        };
    }

    /// <summary>
    /// Shows the net waiting.
    /// </summary>
    public void ShowNetWaiting()
    {
        // Starts only the timeout. If no NotifyCreateBangHuiResult disposes it within 5 seconds,
        // it shows a network hint and hides the waiting indicator.
        mDispatcherTimer = UIHelper.DelayInvoke(5f, delegate(object s, EventArgs e)
        {
            Super.HintMainText(TMLocalization.Get("STR_WANGLUOHUANJINGJIAOCHA5769"), 0, MainHintLogic.HintIconType.Goods);
            Super.HideNetWaiting();
        });
    }

    /// <summary>
    /// Gets the data from server.
    /// </summary>
    /// <param name="data">The data.</param>
    public void GetDataFromServer(BangHuiListData data)
    {
        // Null data or a null list is ignored and leaves the page index as it was, so the same
        // page is asked for again next time.
        if (data == null || data.BangHuiItemDataList == null)
        {
            return;
        }
        // Moves the page forward before showing the data, so the next GetListData asks for the
        // following window.
        CurrentSelectedPage++;

        if (data.BangHuiItemDataList.Count > 1)
        {
            data.BangHuiItemDataList.Sort(
                delegate(BangHuiItemData a, BangHuiItemData b)
                {
                    // Sorts by TotalCombatForce, highest first; DisplayZhanMengList then sorts the
                    // same list again with NewSortDown.
                    return b.TotalCombatForce > a.TotalCombatForce ? 1 : (b.TotalCombatForce < a.TotalCombatForce ? -1 : 0);
                });
        }
        // Kept for the later sort, chat, apply-state and empty-list checks in the rest of the
        // window.
        mBangHuiListData = data;
        DisplayZhanMengList(data);

        //加载引导
        UserHelpManager.Instance.OnOpenUI(GetUIWindowType());
    }

    /// <summary>
    /// 显示战盟列表
    /// </summary>
    /// <param name="data">初始数据</param>
    private void DisplayZhanMengList(BangHuiListData data)
    {
        List<BangHuiItemData> itemDataList = data.BangHuiItemDataList;
        // An empty list still refreshes the wrap content with an empty list, so old rows are
        // cleared, and it shows the no-entry text.
        if (null == itemDataList || itemDataList.Count == 0)
        {
            m_wrapContent.RefreshItemData(new List<BangHuiItemData>());
            m_NoZhanMengTxt.gameObject.SetActive(true);
            return;
        }

        m_NoZhanMengTxt.gameObject.SetActive(false);

        itemDataList.Sort(NewSortDown);
        // Resets the stagger counter and selects the first entry, which after NewSortDown is the
        // highest level, before the rows are built.
        m_wrapContentindex = 0;
        m_curSelectedZhanMengId = itemDataList[0].BHID;
        m_wrapContent.InitItemData(itemDataList);
    }

    /// <summary>
    /// 滚动刷新事件
    /// </summary>
    /// <param name="item"></param>
    /// <param name="itemData"></param>
    private void OnRefreshDataDel(GameObject item, object itemData)
    {
        // Every row gets a 0.2 second base delay and a 0.1 second step, ordered by how many rows
        // were filled before it.
        InitItem(item, itemData as BangHuiItemData, 0.2f, 0.1f, m_wrapContentindex);
        m_wrapContentindex++;
    }

    /// <summary>
    /// 初始化item
    /// </summary>
    private void InitItem(GameObject itemObj, BangHuiItemData itemData, float delay, float interval, int index)
    {
        //一开始错开播放的动画
        itemObj.SetActive(true);
        // Row index 3 on first load starts at 0.2 plus 3 times 0.1, so after 0.5 seconds. The
        // first row with index 8 or more turns the animation off for good and just sets full
        // scale.
        if (isFirstLoad && index < 8)
        {
            TweenScale tween = itemObj.GetComponent<TweenScale>();
            tween.ResetToBeginning();
            tween.delay = delay + index * interval;
            tween.PlayForward();
        }
        else
        {
            isFirstLoad = false;
            itemObj.transform.localScale = Vector3.one;
        }

        FightTeamCreateItem item = itemObj.GetComponent<FightTeamCreateItem>();
        //item name
        item.Lbl_TeamName.text = itemData.BHName;
        //item level
        ZhanMengJiBieVO vo = ConfigVO<ZhanMengJiBieVO>.Instance.GetData(itemData.QiLevel);
        item.Lbl_TeamLevel.text = itemData.QiLevel.ToString();
        // Shows something like 12/30; SortUp and SortDown read the part before the slash.
        item.Lbl_MemberCount.text = itemData.TotalNum.ToString() + "/" + vo.RenShuShangXian;
        item.ZhanMengId = itemData.BHID;
        item.Item_Lbl_ID.text = itemData.ZoneSeqID.ToString();

        item.itemData = itemData;

        bool appled = false;
        // A row counts as applied when its BHID is in AppliedBHList; a null list means none are
        // applied.
        if (mBangHuiListData.AppliedBHList != null)
        {
            for (int index1 = 0; index1 < mBangHuiListData.AppliedBHList.Count; index1++)
            {
                if (itemData.BHID == mBangHuiListData.AppliedBHList[index1])
                {
                    appled = true;
                    break;
                }
            }
        }
        item.ShenQing = appled;
        // Clicking a row selects it. The row matching m_curSelectedZhanMengId is selected at once,
        // so the selection stays when rows are recycled.
        UIEventListener.Get(item.gameObject).onClick = ClickCreateItem;
        item.IsSelected = false;
        if (m_curSelectedZhanMengId == itemData.BHID)
        {
            ClickCreateItem(itemObj);
        }
    }

    /// <summary>
    /// 选择战盟.
    /// </summary>
    /// <param name="go">The go.</param>
    private void ClickCreateItem(GameObject go)
    {
        FightTeamCreateItem item = go.GetComponent<FightTeamCreateItem>();
        if (item.ShenQing)
        {
            // The apply button is turned off for a BangHui already applied to and turned on for
            // any other.
            m_Btn_Apply.isEnabled = false;
        }
        else
        {
            m_Btn_Apply.isEnabled = true;
        }
        if (item.itemData != null)
        {
            // A bulletin equal to one of these two keys is shown through TMLocalization; any other
            // bulletin text is shown as it is.
            if (item.itemData.Bulletin == "StrServerConfig_500843" || item.itemData.Bulletin == "StrConfig_525887")
            {
                m_SwearText.text = TMLocalization.Get(item.itemData.Bulletin);
            }
            else
            {
                m_SwearText.text = item.itemData.Bulletin;
            }
            m_MengZhuName.text = item.itemData.BZRoleName;
        }
        
        // Clears the highlight on the row selected before, so only one row is marked.
        if (curItem != null)
        {
            curItem.IsSelected = false;
        }
        curItem = item;
        curItem.IsSelected = true;
        // Remembers the BHID so the same BangHui is selected again after the list is refreshed or
        // recycled.
        m_curSelectedZhanMengId = curItem.ZhanMengId;

    }

    /// <summary>
    /// 申请加入
    /// </summary>
    private void OnSubmit(bool isOneKey = false)
    {
		

		// Checks run in order: feature opened, not already applied (one-key skips this), level,
		// then not in a BangHui; the first failing check shows its hint and stops.
		if (!GongnengYugaoMgr.IsGongNengOpened( GongNengIDs.BangHuiSystem ))
        {
            Super.HintMainText(TMLocalization.Get("STR_RENWUWEIDACHENGWU5770"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        if (curItem.ShenQing == true && !isOneKey)
        {
            Super.HintMainText(TMLocalization.Get("STR_YISHENQINGJIARU5771"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        // The join level is only checked while ChangeLifeCount is 0; any role with a higher count
        // passes whatever its level.
        if (Global.Data.roleData.Level < Global.JoinBangHuiNeedLevel && Global.Data.roleData.ChangeLifeCount == 0)
        {
            Super.HintMainText(String.Format(TMLocalization.Get("STR_JIAOSEDENGJIDADAO2520"), Global.SetLevel(Global.JoinBangHuiNeedLevel)), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        if (!Global.IsHavingBangHui())
        {
            if (isOneKey)
            {
                // One-key join sends -1 and no name in place of a chosen BangHui.
                GameInstance.Game.SpriteApplyToBHMember(-1, null);
            }
            else
            {
                GameInstance.Game.SpriteApplyToBHMember(curItem.ZhanMengId, curItem.Lbl_TeamName.text);
            }
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_NIYIJINGZAIZHANMENG2523"), 0, MainHintLogic.HintIconType.Goods);
        }
    }

    /// <summary>
    /// 通知申请结果
    /// </summary>
    /// <param name="applyInt">Apply int.</param>
    public void NotifyApplyResult(List<int> applyInt)
    {
        // Replaces the applied list with the one from the server, using an empty list instead of
        // null so Contains below always has a list to search.
        mBangHuiListData.AppliedBHList = applyInt;
        if (mBangHuiListData.AppliedBHList == null)
        {
            mBangHuiListData.AppliedBHList = new List<int>();
        }

        FightTeamCreateItem item = null;

        // Updates the applied flag on every grid child, whatever list entry each child is showing
        // now.
        List<Transform> childList = m_Grid.GetChildList();
        for (int index = 0; index < childList.Count; index++)
        {
            item = childList[index].GetComponent<FightTeamCreateItem>();
            if (mBangHuiListData.AppliedBHList.Contains(item.ZhanMengId))
            {
                item.ShenQing = true;
            }
            else
            {
                item.ShenQing = false;
            }
        }
    }

    /**
    *@brief 战盟创建成功，通知 
    */
    public void NotifyCreateBangHuiResult(int retCode, int roleID, int bangHuiID)
    {
        
        // Stops the timeout first, so a late reply does not show the network hint as well.
        if (mDispatcherTimer != null)
        {
            mDispatcherTimer.Dispose();
            mDispatcherTimer = null;
        }
        if (retCode < 0)
        {
            // Each known negative code shows its own localized hint, and any other negative code
            // shows a general hint with the code filled in.
            if (retCode == -2)
            {
                Super.HintMainText(TMLocalization.Get("STR_CHUANGJIANZHANMENGSHIBAI2430"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (retCode == -3)
            {
                Super.HintMainText(TMLocalization.Get("STR_CHUANGJIANZHANMENGSHIBAI2431"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (retCode == -4)
            {
                Super.HintMainText(TMLocalization.Get("STR_CHUANGJIANZHANMENGSHIBAI2432"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (retCode == -1031)
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_YAOCHUANGJIANDEZHANMENG2433")), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (retCode == -1051)
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_DANGQIANCHUYUCHUANGJIAN5772")), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (retCode == -10)
            {
                // These two codes open a guide window, and choosing there closes this window.
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, delegate(object s, DPSelectedItemEventArgs e)
                {
                    Close();
                    CloseByPublicUI(null, false);
                });
            }
            else if (retCode == -11)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, delegate(object s, DPSelectedItemEventArgs e)
                {
                    Close();
                    CloseByPublicUI(null, false);
                });
            }
            else if (retCode == -1217)
            {
                Super.HintMainText(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (retCode == -1218)
            {
                Super.HintMainText(TMLocalization.Get("STR_ZHANMENGGONGNENGWEIKAI5773"), 0, MainHintLogic.HintIconType.Goods);
            }
            else
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_CHUANGJIANZHANMENGSHIFA2434"), retCode), 0, MainHintLogic.HintIconType.Goods);
            }
            return;
        }
        // Any code of zero or more counts as success: the window closes and the BangHui UI opens.
        Close();
        PlayZone.GetInstance().ShowUI(ChuanQiUI.BangHui, 0);
    }

    /// <summary>
    /// Notifies the result.
    /// </summary>
    /// <param name="banghuiId">The banghui unique identifier.</param>
    /// <param name="retCode">The ret code.</param>
    public void NotifyApplyResult(int banghuiId, int retCode)
    {
        // Marks as applied only the first grid child whose ZhanMengId equals banghuiId, then stops
        // the loop.
        FightTeamCreateItem item = null;

        List<Transform> childList = m_Grid.GetChildList();
        for (int index = 0; index < childList.Count; index++)
        {
            item = childList[index].GetComponent<FightTeamCreateItem>();
            if (item.ZhanMengId == banghuiId)
            {
                item.ShenQing = true;
                break;
            }
        }
    }

    #endregion

    #region Fields (3)

    /// <summary>
    /// Last list accepted from the server, set only in GetDataFromServer; its AppliedBHList is
    /// replaced by NotifyApplyResult.
    /// </summary>
    private BangHuiListData mBangHuiListData;

    /// <summary>
    /// Selected row's FightTeamCreateItem, set by ClickCreateItem and cleared by Close; it is a
    /// recycled view object, so its data changes as the list scrolls.
    /// </summary>
    private FightTeamCreateItem curItem;

    #endregion
}
