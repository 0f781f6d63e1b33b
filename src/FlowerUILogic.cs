/*
 * Drives a flower-gifting window: it binds widgets from a loaded layout, asks the server about a
 * target role, and lists the flowers that role's occupation can receive. Clicking a flower opens a
 * quantity panel; ClickChooseItem compares the chosen quantity with the flowers owned and shows
 * either a send button, a get-way button, or a pay-with-currency button, all of which end in
 * SendFlower. A separate history panel requests the gift log, and GetHistoryDataBack stores it and
 * renders it newest first with date headers, using pooled row objects. Clicking a history row
 * opens a context menu whose key OnMenuItemClick turns into an action on that row's role. The
 * handlers share targetRoleId, CurrXianHuaId, _chooseNum, needYuanBao, currChooseHistoryType and
 * ChooseRoleInfo, so each must be set by the earlier step before the later handler reads it.
 */
using UnityEngine;
using System.Collections.Generic;
using Server.Data;
using AldaRix.Common;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.JavaPlugins;

public class FlowerUILogic : TMUIBase
{
    /// <summary>
    /// Names of child objects looked up at the window root in InitializeComponent; a renamed layout
    /// node must be renamed here too.
    /// </summary>
    protected const string n_BtnClose = "BtnClose";
    protected const string n_JiLuBtn = "JiLuBtn";
    protected const string n_rankBtn = "rankBtn";
    protected const string n_Sprite = "Sprite";
    protected const string n_RoleNameLabel = "RoleNameLabel";
    protected const string n_MeiLiZhiLabel = "MeiLiZhiLabel";
    protected const string n_QinMiDuLabel = "QinMiDuLabel";
    protected const string n_isNiMingToggle = "isNiMingToggle";
    protected const string n_ChooseNumPanel = "ChooseNumPanel";
    protected const string n_HistoryPanel = "HistoryPanel";
    protected const string n_RewardGrid = "RewardGrid";
    protected const string n_TargetRoleIcon = "TargetRoleIcon";
    private const string Backgrund = "Backgrund";


    protected TMButton m_BtnClose;
    protected TMButton m_JiLuBtn;
    protected TMButton m_rankBtn;
    protected UISprite m_Sprite;
    protected UILabel m_RoleNameLabel;
    protected UILabel m_MeiLiZhiLabel;
    protected UILabel m_QinMiDuLabel;
    protected UIToggle m_isNiMingToggle;
    protected GameObject m_ChooseNumPanel;
    protected GameObject m_HistoryPanel;
    protected UIGrid m_RewardGrid;
    protected ShowNetImage m_TargetRoleIcon;

    /// <summary>
    /// Holds a blurred scene texture taken from UIManage when the layout is bound and handed back
    /// in Close.
    /// </summary>
    private UITexture m_Backgrund;
    #region 选择道具数量
    /// <summary>
    /// These names are looked up under m_ChooseNumPanel rather than the window root, so they only
    /// need to be unique inside that panel.
    /// </summary>
    protected const string n_SendBtn = "SendBtn";
    protected const string n_GetWayBtn = "GetWayBtn";
    protected const string n_ByZuanShiBtn = "ByZuanShiBtn";
    protected const string n_FlowerNameLabel = "FlowerNameLabel";
    protected const string n_DesLabel = "DesLabel";
    protected const string n_TTLabel = "TTLabel";
    protected const string n_CloseSpr = "CloseSpr";
    protected const string n_ChooseItem = "ChooseItem";
    protected const string n_ChooseScrollView = "ChooseScrollView";
    protected const string n_BtnGrid = "BtnGrid";
    protected const string n_ChooseGrid = "ChooseGrid";
    protected const string n_ChoosePanelTargetNameLabel = "ChoosePanelTargetNameLabel";


    protected TMButton m_SendBtn;
    protected TMButton m_GetWayBtn;
    protected TMButton m_ByZuanShiBtn;
    protected UILabel m_FlowerNameLabel;
    protected UILabel m_DesLabel;
    protected UILabel m_TTLabel;
    protected GameObject m_CloseSpr;
    protected GameObject m_ChooseItem;
    protected UIScrollView m_ChooseScrollView;
    protected UIGrid m_BtnGrid;
    protected UIGrid m_ChooseGrid;
    protected UILabel m_ChoosePanelTargetNameLabel;
    #endregion

    #region 送礼或者收礼界面
    /// <summary>
    /// Looked up under m_HistoryPanel; m_ShouLiBtn and m_SongLiBtn are plain sprites used as the
    /// received and sent tab buttons.
    /// </summary>
    protected const string n_HistoryBtnClose = "HistoryBtnClose";
    protected const string n_ShouLiBtn = "ShouLiBtn";
    protected const string n_SongLiBtn = "SongLiBtn";
    protected const string n_CloseSprite = "CloseSprite";
    protected const string n_JiLuLabelItem = "JiLuLabelItem";
    protected const string n_JiLiItemObj = "JiLiItemObj";
    protected const string n_JiLuScrollView = "JiLuScrollView";
    protected const string n_JiLuGrid = "JiLuGrid";

    protected TMButton m_HistoryBtnClose;
    protected UISprite m_ShouLiBtn;
    protected UISprite m_SongLiBtn;
    protected GameObject m_CloseSprite;
    protected GameObject m_JiLuLabelItem;
    protected GameObject m_JiLiItemObj;
    protected UIScrollView m_JiLuScrollView;
    protected UITable m_JiLuGrid;
    #endregion

    /// <summary>
    /// Pool of quantity option objects; it only grows, and unused entries are hidden, not
    /// destroyed, so ChooseItemPool can reuse them.
    /// </summary>
    private ListView<GameObject> ChooseItemObjList = new ListView<GameObject>();

    /// <summary>
    /// The option whose selection sprite is lit; ShowChoosePanel resets it to null so the first
    /// ClickChooseItem adopts an option without clearing an old highlight.
    /// </summary>
    private GoodsIcon currChooseItem = new GoodsIcon();
    /// <summary>
    /// Last gift log from the server; ShowHistoryPanelInfo sorts its two lists in place each time
    /// it renders.
    /// </summary>
    public FlowerLogRsp _HistoryData;
    /// <summary>
    /// Null when the server sent no target info; the flower grid then stays empty and the rank
    /// button opens the ShengShiJiaRen rank.
    /// </summary>
    public FlowerRoleMinitInfo _otherRoleInfo;

    /// <summary>
    /// Set by InitTargetData and read by both send paths, so a send goes to the role last requested
    /// for the main view.
    /// </summary>
    public int targetRoleId;

    /// <summary>
    /// Row and date-header pools for the history table; hidden entries are moved off the table so
    /// they take no space in Reposition.
    /// </summary>
    private ListView<GameObject> _historyItemList = new ListView<GameObject>();
    private ListView<GameObject> _historyTimeItemList = new ListView<GameObject>();

    /// <summary>
    /// Goods id of the flower shown in the quantity panel; it stays 0 until ShowChoosePanel runs,
    /// and OnGetWayBtnClick does nothing while it is 0.
    /// </summary>
    private int CurrXianHuaId = 0;

    /// <summary>
    /// Currency cost of the current shortfall; ClickChooseItem only recomputes it when the flower
    /// can be paid for and owned stock is short.
    /// </summary>
    private int needYuanBao = 0;

    /// <summary>
    /// Quantity of the selected option, parsed from the option object's name.
    /// </summary>
    private int _chooseNum = 0;

    /// <summary>
    /// 0收礼界面，1送礼界面
    /// </summary>
    private int currChooseHistoryType = 0;
    /// <summary>
    /// Log entry of the last clicked history row; OnMenuItemClick reads roleId or toRoleId from it
    /// according to currChooseHistoryType.
    /// </summary>
    private FlowerLogInfo ChooseRoleInfo;
    private int teamState = 0;
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FlowerUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// Closing first when already open means a second Open loads the layout and state again instead
    /// of stacking on the old one.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }

        base.Open();
        LoadUIByPath(UIConst.UI_FLOWER_PATH);
        OpenForm();
    }

    /// <summary>
    /// The blur texture is released once; clearing mainTexture makes the guard fail on a later
    /// Close, so the same texture is not released twice.
    /// </summary>
    public override void Close()
    {
        base.Close();
        if (m_Backgrund && m_Backgrund.mainTexture)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_Backgrund.mainTexture as RenderTexture);
            m_Backgrund.mainTexture = null;
        }
    }
    /// <summary>
    /// A failed load closes the window at once. Otherwise every widget is looked up, with the two
    /// sub-panels' widgets searched inside their own panel. Tapping the target portrait opens the
    /// team invite window and switches it to the flower target mode when it is open. Each history
    /// tab handler sets currChooseHistoryType before calling ShowHistoryPanelInfo, because that
    /// value picks which log list is drawn. Both sub-panels start hidden, so only the main view
    /// shows until a flower or the record button is clicked.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

        m_BtnClose = GetTMButton(n_BtnClose);
        m_JiLuBtn = GetTMButton(n_JiLuBtn);
        m_rankBtn = GetTMButton(n_rankBtn);
        m_Sprite = GetSprite(n_Sprite);
        m_RoleNameLabel = GetLabel(n_RoleNameLabel);
        m_MeiLiZhiLabel = GetLabel(n_MeiLiZhiLabel);
        m_QinMiDuLabel = GetLabel(n_QinMiDuLabel);
        m_isNiMingToggle = GetToggle(n_isNiMingToggle);
        m_ChooseNumPanel = GetGameObject(n_ChooseNumPanel);
        m_HistoryPanel = GetGameObject(n_HistoryPanel);
        m_RewardGrid = GetGrid(n_RewardGrid);
        m_TargetRoleIcon = GetNetImage(n_TargetRoleIcon);

        m_Backgrund = GetUITexture(Backgrund);
        if (m_Backgrund)
        {
            m_Backgrund.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
        }
        //前往选择目标玩家界面
        UIEventListener.Get(m_Sprite.gameObject).onClick = (GameObject s) =>
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TeamNewInvite, true, false, true, true);
            TeamInviteListUILogic ut = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewInvite)
                as TeamInviteListUILogic;
            if (ut != null && ut.isOpen())
            {
                ut.currType = TeamInviteUIPanelType.FlowerChooseTarget;//窗口存在调用刷新界面方法
            }
        };
        m_BtnClose.MouseLeftButtonUp = OnBtnCloseClick;
        m_JiLuBtn.MouseLeftButtonUp = OnJiLuBtnClick;
        m_rankBtn.MouseLeftButtonUp = OnRankBtnClick;

        #region 选择道具数量
        m_SendBtn = GetTMButton(n_SendBtn, m_ChooseNumPanel);
        m_GetWayBtn = GetTMButton(n_GetWayBtn, m_ChooseNumPanel);
        m_ByZuanShiBtn = GetTMButton(n_ByZuanShiBtn, m_ChooseNumPanel);
        m_FlowerNameLabel = GetLabel(n_FlowerNameLabel, m_ChooseNumPanel);
        m_DesLabel = GetLabel(n_DesLabel, m_ChooseNumPanel);
        m_TTLabel = GetLabel(n_TTLabel, m_ChooseNumPanel);
        m_CloseSpr = GetGameObject(n_CloseSpr, m_ChooseNumPanel);
        m_ChooseItem = GetGameObject(n_ChooseItem, m_ChooseNumPanel);
        m_ChooseScrollView = GetUIScrollView(n_ChooseScrollView, m_ChooseNumPanel);
        m_BtnGrid = GetGrid(n_BtnGrid, m_ChooseNumPanel);
        m_ChooseGrid = GetGrid(n_ChooseGrid, m_ChooseNumPanel);
        m_ChoosePanelTargetNameLabel = GetLabel(n_ChoosePanelTargetNameLabel, m_ChooseNumPanel);

        UIEventListener.Get(m_CloseSpr).onClick = OnCloseChoosePanel;

        m_SendBtn.MouseLeftButtonUp = OnSendBtnClick;
        m_GetWayBtn.MouseLeftButtonUp = OnGetWayBtnClick;
        m_ByZuanShiBtn.MouseLeftButtonUp = OnByZuanShiBtnClick;

        #endregion

        #region 查看记录
        m_HistoryBtnClose = GetTMButton(n_HistoryBtnClose, m_HistoryPanel);
        m_ShouLiBtn = GetSprite(n_ShouLiBtn, m_HistoryPanel);
        m_SongLiBtn = GetSprite(n_SongLiBtn, m_HistoryPanel);
        m_CloseSprite = GetGameObject(n_CloseSprite, m_HistoryPanel);
        m_JiLuLabelItem = GetGameObject(n_JiLuLabelItem, m_HistoryPanel);
        m_JiLiItemObj = GetGameObject(n_JiLiItemObj, m_HistoryPanel);
        m_JiLuScrollView = GetUIScrollView(n_JiLuScrollView, m_HistoryPanel);
        m_JiLuGrid = GetTable(n_JiLuGrid, m_HistoryPanel);

        m_HistoryBtnClose.MouseLeftButtonUp = OnHistoryBtnCloseClick;
        UIEventListener.Get(m_ShouLiBtn.gameObject).onClick = (GameObject s) =>
            {
                currChooseHistoryType = 0;
                m_ShouLiBtn.spriteName = "2JiYeQian_01";
                m_SongLiBtn.spriteName = "2JiYeQian_02";
                m_ShouLiBtn.GetComponentInChildren<UILabel>().renderStyle = UILabel.RenderStyle.Outline;
                m_ShouLiBtn.GetComponentInChildren<UILabel>().applyGradient = true;
                m_ShouLiBtn.GetComponentInChildren<UILabel>().effectStyle = UILabel.Effect.Shadow;
                m_SongLiBtn.GetComponentInChildren<UILabel>().renderStyle = UILabel.RenderStyle.Outline;
                m_SongLiBtn.GetComponentInChildren<UILabel>().applyGradient = true;
                m_SongLiBtn.GetComponentInChildren<UILabel>().effectStyle = UILabel.Effect.Shadow;
                ShowHistoryPanelInfo();
            };
        UIEventListener.Get(m_SongLiBtn.gameObject).onClick = (GameObject s) =>
            {
                currChooseHistoryType = 1;
                m_SongLiBtn.spriteName = "2JiYeQian_01";
                m_ShouLiBtn.spriteName = "2JiYeQian_02";
                m_SongLiBtn.GetComponentInChildren<UILabel>().renderStyle = UILabel.RenderStyle.Outline;
                m_SongLiBtn.GetComponentInChildren<UILabel>().applyGradient = true;
                m_SongLiBtn.GetComponentInChildren<UILabel>().effectStyle = UILabel.Effect.Shadow;
                m_ShouLiBtn.GetComponentInChildren<UILabel>().renderStyle = UILabel.RenderStyle.Outline;
                m_ShouLiBtn.GetComponentInChildren<UILabel>().applyGradient = true;
                m_ShouLiBtn.GetComponentInChildren<UILabel>().effectStyle = UILabel.Effect.Shadow;
                ShowHistoryPanelInfo();
            };
        #endregion


        m_ChooseNumPanel.SetActive(false);
        m_HistoryPanel.SetActive(false);
    }

    /// <summary>
    /// Fixed layout overrides for the history panel: a base 700 wide, a clip region 700 by 515
    /// shifted 15 down, rows 620 wide with a 630 by 60 collider, and the table origin at (-310,
    /// 220) so the first row starts inside the clip region.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        #region 记录界面
        m_HistoryPanel.transform.Find("BaseSprite").GetComponent<UISprite>().width = 700;
        m_HistoryBtnClose.transform.localPosition = new Vector3(310, 262, 0);
        m_ShouLiBtn.transform.localPosition = new Vector3(-410, 225, 0);
        m_SongLiBtn.transform.localPosition = new Vector3(-410, 165, 0);
        m_JiLuScrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -15, 700, 515);
        m_JiLiItemObj.GetComponent<UISprite>().width = 620;
        m_JiLiItemObj.GetComponent<BoxCollider>().size = new Vector3(630, 60, 0);
        m_JiLuGrid.transform.localPosition = new Vector3(-310, 220, 0);
        #endregion
    }
    protected override void OnUILoadFinish(bool bSuccess)
    {
    }

    private void OnBtnCloseClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// The panel is shown before the request returns, so the previous rows stay visible until
    /// GetHistoryDataBack renders the new data.
    /// </summary>
    private void OnJiLuBtnClick(GameObject go)
    {
        m_HistoryPanel.SetActive(true);
        GameInstance.Game.GetFlowerHistoryData();
    }

    /// <summary>
    /// Nothing happens while the rank feature is locked. With no target, or when the target's
    /// original occupation gives sex value 1, the ShengShiJiaRen rank opens; any other value opens
    /// ShengShiYingJie.
    /// </summary>
    private void OnRankBtnClick(GameObject go)
    {
        if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Rank, true, false) == true)
        {
            if (_otherRoleInfo == null || RoleManagerUILogic.GetRoleSexByOccupation(Global.CalcOriginalOccupationID(_otherRoleInfo.occupation)) == 1)//男性职业
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ShengShiJiaRenRank, true, true, true, true);
                PublicNewLeftUILogic.ScrollViewMoveToEnd();
            }
            else
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ShengShiYingJieRank, true, true, true, true);
                PublicNewLeftUILogic.ScrollViewMoveToEnd();
            }
        }
    }
    private void OnCloseChoosePanel(GameObject go)
    {
        m_ChooseNumPanel.SetActive(false);
    }

    /// <summary>
    /// 送出鲜花
    /// </summary>
    /// <param name="go"></param>
    private void OnSendBtnClick(GameObject go)
    {
        // The anonymity flag goes to the server as 1 when the toggle is on and 0 otherwise; this
        // button is only visible when owned stock covers _chooseNum.
        GameInstance.Game.SendFlower(targetRoleId,CurrXianHuaId,_chooseNum,m_isNiMingToggle.value?1:0);
        m_ChooseNumPanel.SetActive(false);
    }

    /// <summary>
    /// 跳转去获得
    /// </summary>
    /// <param name="go"></param>
    private void OnGetWayBtnClick(GameObject go)
    {
        if (CurrXianHuaId != 0)
        {
            Super.ShowGuideWindow(CurrXianHuaId);
        }
    }

    /// <summary>
    /// 用元宝送出
    /// </summary>
    /// <param name="go"></param>
    private void OnByZuanShiBtnClick(GameObject go)
    {
        // The confirmation text shows needYuanBao. Balance is checked again inside the callback,
        // since it may change while the box is open: short funds open the currency guide, and
        // enough funds send the same request as the send button.
        DalbeNo.MessageBoxCanSelect(string.Format(TMLocalization.Get("STR_QUEDINGYAOHUAFEIZUAN370"), needYuanBao), (GameObject g) =>
        {
            if (Global.Data.roleData.UserMoney < needYuanBao)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
            }
            else
            {
                GameInstance.Game.SendFlower(targetRoleId, CurrXianHuaId, _chooseNum, m_isNiMingToggle.value?1:0);
                m_ChooseNumPanel.SetActive(false);
            }
        },null, MsgBoxUILogic.MsgBoxBtnType.All, 40, needYuanBao);
    }


    private void OnHistoryBtnCloseClick(GameObject go)
    {
        m_HistoryPanel.SetActive(false);
    }

    /// <summary>
    /// 鲜花主界面数据初始化
    /// </summary>
    public void InitTargetData(int targetRoleId)
    {
        // The id is stored before the request so later sends target this role; the reply arrives
        // through RequestTargetInfoBack.
        this.targetRoleId = targetRoleId;
        GameInstance.Game.GetFlowerTargetRoleInfo(targetRoleId);
    }

    /// <summary>
    /// Both branches rebuild the flower grid; with null info the grid comes out empty and the charm
    /// and intimacy labels show "-".
    /// </summary>
    public void RequestTargetInfoBack(FlowerRoleMinitInfo info)
    {
        if (info != null)
        {
            _otherRoleInfo = info;
            m_RoleNameLabel.text = info.roleName;
            m_MeiLiZhiLabel.text = info.meili.ToString();
            SetQinMiDuValue(info.toRoleId,info.qinmi);
            // The head icon is drawn at 80 by 80 from the original occupation, openId and head
            // URL.
            SetHeadIconTex(m_TargetRoleIcon.gameObject, Global.CalcOriginalOccupationID(info.occupation), info.openId, info.headUrl, 80, 80, 5);
            InitXianHuaPanel();
        }
        else
        {
            _otherRoleInfo = null;
            m_RoleNameLabel.text = string.Empty;
            m_MeiLiZhiLabel.text = "-";
            m_QinMiDuLabel.text = "-";
            InitXianHuaPanel();
        }
    }

    /// <summary>
    /// Children are destroyed from the last index down because DestroyImmediate removes a child
    /// from the list at once; walking forward would skip every other child. The flower list depends
    /// on the target's occupation, and Reposition runs even when the grid is left empty.
    /// </summary>
    public void InitXianHuaPanel()
    {
        if (m_RewardGrid.transform.childCount > 0)
        {
            for (int i = m_RewardGrid.transform.childCount-1; i >= 0; i--)
            {
                Object.DestroyImmediate(m_RewardGrid.transform.GetChild(i).gameObject);
            }

        }
        if (_otherRoleInfo != null)
        {
            ListView<XianHuaVO> xhData = XianHuaVO.GetXianHuaListData(_otherRoleInfo.occupation);
            if (xhData != null)
            {
                for (int i = 0; i < xhData.Count; ++i)
                {
                    GoodsIcon gi = GetGoodsIcon();
                    gi.SetPartent(m_RewardGrid.transform);
                    GoodsData gd = new GoodsData();
                    gd.GoodsID = xhData[i].Goods;
                    gi.goodsData = gd;
                    // The handler reads GoodsID from the clicked icon instead of capturing the
                    // loop value, so each icon opens the panel for its own flower.
                    gi.OnMouseButtonUp = (GameObject s) =>
                    {
                        m_ChooseNumPanel.SetActive(true);
                        ShowChoosePanel(s.GetComponent<GoodsIcon>().goodsData.GoodsID);
                    };
                }
            }
        }
        m_RewardGrid.Reposition();
    }

    /// <summary>
    /// Server result after a gift: it refreshes charm and intimacy, and intimacy is still shown
    /// only for friends.
    /// </summary>
    public void SendFlowerCallBack(int toClientMeiLi, int toClientQinMiDu,int toRoleId)
    {
        m_MeiLiZhiLabel.text = toClientMeiLi.ToString();
        SetQinMiDuValue(toRoleId,toClientQinMiDu);
    }

    /// <summary>
    /// Intimacy appears as a number only when toRoleId is a friend; otherwise a localized
    /// non-friend text replaces it.
    /// </summary>
    private void SetQinMiDuValue(int toRoleId, int qinmiDuValue)
    {
        if (m_QinMiDuLabel != null)
        {
            if (FriendsManager.isFriend(toRoleId))
            {
                m_QinMiDuLabel.text = qinmiDuValue.ToString();
            }
            else
            {
                m_QinMiDuLabel.text = TMLocalization.Get("STR_FEIHAOYOU371");
            }
        }
    }

    /// <summary>
    /// 显示选择数量界面
    /// </summary>
    public void ShowChoosePanel(int xianHuaId)
    {
        // Every pooled option is hidden and unhighlighted before the rebuild, so options left from
        // a flower with more quantities do not linger.
        currChooseItem = null;
        m_ChoosePanelTargetNameLabel.text = string.Empty;
        if (_otherRoleInfo != null)
        {
            m_ChoosePanelTargetNameLabel.text = _otherRoleInfo.roleName;
        }
        CurrXianHuaId = xianHuaId;
        for (int i = 0; i < ChooseItemObjList.Count; i++)
        {
            ChooseItemObjList[i].GetComponentsInChildren<GoodsIcon>(true)[0].SelectSprite.gameObject.SetActive(false);
            if (ChooseItemObjList[i].activeSelf)
            {
                ChooseItemObjList[i].SetActive(false);
            }
        }
        XianHuaVO data = XianHuaVO.GetXianHuaData(xianHuaId);
        if (data != null)
        {
            m_FlowerNameLabel.text = data.Name;
            // Stalls is a comma list of quantities; "1,9,99" yields three options named "1", "9"
            // and "99", each showing the same flower with that needed count.
            string[] stalls = data.Stalls.Split(',');
            for (int i = 0; i < stalls.Length; i++)
            {
                GameObject itemObj = ChooseItemPool();
                GoodsData gd = new GoodsData();
                gd.GoodsID = CurrXianHuaId;
                itemObj.transform.GetComponentInChildren<GoodsIcon>().goodsData = gd;
                itemObj.transform.GetComponentInChildren<GoodsIcon>().NeedGoodsCount = Global.SafeConvertToInt32(stalls[i]);
                itemObj.transform.GetComponentInChildren<GoodsIcon>().ZheZhao.gameObject.SetActive(false);
                itemObj.transform.FindChild("NumLabel").GetComponent<UILabel>().text = stalls[i] + TMLocalization.Get("STR_DUO372");
                UISprite _effect = itemObj.transform.FindChild("effectTag").GetComponent<UISprite>();
                // The effect tag is shown only when the gift entry for this flower and quantity
                // says so.
                NetAtlasManagerEx.SetAtlasAndSprite(_effect.gameObject, "local_Atlas", "texiao");
                if (_effect != null)
                {
                    XianHuaGiftVO giftVO = XianHuaGiftVO.GetXianHuaData(xianHuaId, int.Parse(stalls[i]));
                    bool b = false;
                    if (giftVO != null)
                    {
                        b = giftVO.IsShowUIEffect();
                    }
                    _effect.gameObject.SetActive(b);
                }
                // ClickChooseItem reads the quantity from this name, so the name must be set
                // before the first option is selected below.
                itemObj.name = stalls[i];
                // The first quantity is selected by default, which also fills the cost, charm and
                // effect texts.
                if (i == 0)
                {
                    ClickChooseItem(itemObj.transform.GetComponentInChildren<GoodsIcon>().gameObject);
                }
            }
        }
    }

    /// <summary>
    /// 选择数量item对象池
    /// </summary>
    /// <returns></returns>
    private GameObject ChooseItemPool()
    {
        // Returns the first hidden pooled option, shown again; otherwise it clones m_ChooseItem
        // under the choose grid and parents a new GoodsIcon inside it. The icon sits one level
        // under the option object, which is why the quantity is read from the clicked icon's
        // parent name.
        GameObject tempObj = null;
        for (int i = 0; i < ChooseItemObjList.Count; i++)
        {
            if (!ChooseItemObjList[i].activeSelf)
            {
                ChooseItemObjList[i].SetActive(true);
                return ChooseItemObjList[i];
            }
        }
        tempObj = NGUITools.AddChild(m_ChooseGrid.gameObject, m_ChooseItem).gameObject;
        GoodsIcon go = GetGoodsIcon();
        go.OnMouseButtonUp = (GameObject s) =>
        {
            ClickChooseItem(s);
        };
        go.SetPartent(tempObj.transform);
        ChooseItemObjList.Add(tempObj);
        tempObj.SetActive(true);
        return tempObj;
    }

    /// <summary>
    /// 点击选择数量
    /// </summary>
    /// <param name="o"></param>
    private void ClickChooseItem(GameObject o)
    {
        // A click on the option already selected returns early; any other click turns off the old
        // highlight before adopting the new option.
        if (currChooseItem == null)
        {
            currChooseItem = o.GetComponent<GoodsIcon>();
        }
        else
        {
            if (o.GetComponent<GoodsIcon>() == currChooseItem)
            {
                return;
            }
            else
            {
                currChooseItem.GetComponent<GoodsIcon>().SelectSprite.gameObject.SetActive(false);
                currChooseItem = o.GetComponent<GoodsIcon>();
            }
        }
        int num = Global.SafeConvertToInt32(o.transform.parent.gameObject.name);
        _chooseNum = num;
        o.GetComponent<GoodsIcon>().SelectSprite.gameObject.SetActive(true);
        // Owned stock of the flower, compared with the chosen quantity to pick which buttons show.
        int countEH = GoodsManager.GetTotalGoodsCountByID(CurrXianHuaId);
        XianHuaVO xd = XianHuaVO.GetXianHuaData(CurrXianHuaId);
        if (xd != null)
        {
            // Shortfall case: with 3 owned, quantity 9 and a ZuanShi price of 5, the cost label
            // and needYuanBao become 5 × (9 − 3) = 30. When ZuanShiSwitch is not 1, only the
            // get-way button shows.
            if (countEH < num)
            {
                if (xd.ZuanShiSwitch == 1)
                {
                    m_SendBtn.gameObject.SetActive(false);
                    m_GetWayBtn.gameObject.SetActive(true);
                    m_ByZuanShiBtn.gameObject.SetActive(true);
                    m_ByZuanShiBtn.transform.FindChild("CostNumLabel").GetComponent<UILabel>().text = (xd.ZuanShi * (num - countEH)).ToString();
                    needYuanBao = (xd.ZuanShi * (num - countEH));
                }
                else
                {
                    m_SendBtn.gameObject.SetActive(false);
                    m_GetWayBtn.gameObject.SetActive(true);
                    m_ByZuanShiBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                m_SendBtn.gameObject.SetActive(true);
                m_GetWayBtn.gameObject.SetActive(false);
                m_ByZuanShiBtn.gameObject.SetActive(false);
            }
            // Charm gain is quantity times the flower's Charm; 9 flowers at 2 charm each show 18.
            m_TTLabel.text = string.Format(TMLocalization.Get("STR_ZENGSONGGEIZHIDINGWAN373"), (num * xd.Charm).ToString());
            // When there is no gift entry, or its Word equals the localized "none" text, the
            // effect text is drawn in 8DACC8; otherwise the gift word takes the flower's goods
            // color.
            string txt = TMLocalization.Get("STR_Common_None");
            XianHuaGiftVO gd = XianHuaGiftVO.GetXianHuaData(CurrXianHuaId,num);
            if (gd != null)
            {
                if (gd.Word == txt)
                {
                    txt = Global.GetColorStringForNGUIText("8DACC8",txt);
                }
                else
                {
                    txt = Global.GetColorStringForNGUIText(GoodVOLogic.GetGoodsColorString(CurrXianHuaId),gd.Word);
                }
            }
            else
            {
                txt = Global.GetColorStringForNGUIText("8DACC8", txt);
            }
            m_DesLabel.text = string.Format(TMLocalization.Get("STR_TESHUXIAOGUO374"), txt);
            // Buttons were just shown or hidden, so the button grid is laid out again to close
            // gaps.
            m_BtnGrid.Reposition();
        }
    }

    /// <summary>
    /// 收到历史数据返回
    /// </summary>
    /// <param name="data"></param>
    public void GetHistoryDataBack(FlowerLogRsp data)
    {
        // A null response is ignored, and the previous data and rows stay as they were.
        if(data != null)
        {
            _HistoryData = data;
            ShowHistoryPanelInfo();
        }
    }

    /// <summary>
    /// Active rows and headers are hidden and moved to the table's parent so the next Reposition
    /// counts only rows fetched in this pass; the pool functions move them back. Tab 0 draws
    /// received gifts and tab 1 sent gifts.
    /// </summary>
    public void ShowHistoryPanelInfo()
    {
        //先隐藏显示的item 和timeItem
        for (int i = 0; i < _historyItemList.Count; i++)
        {
            if (_historyItemList[i].activeSelf)
            {
                _historyItemList[i].SetActive(false);
                _historyItemList[i].transform.parent = m_JiLuGrid.transform.parent;
            }
        }
        for (int i = 0; i < _historyTimeItemList.Count; i++)
        {
            if (_historyTimeItemList[i].activeSelf)
            {
                _historyTimeItemList[i].SetActive(false);
                _historyTimeItemList[i].transform.parent = m_JiLuGrid.transform.parent;
            }
        }
        if (currChooseHistoryType == 0 && _HistoryData != null)
        {
            // Entries are sorted newest first, and a date header is added whenever the yyyy-MM-dd
            // string changes. Two gifts on one day and one on an earlier day give: header, row,
            // row, header, row.
            _HistoryData.receiveLogInfoList.Sort(DataList_Sort);
            string timeStr = string.Empty;
            for (int i = 0; i < _HistoryData.receiveLogInfoList.Count; i++)
            {
                System.DateTime data = new System.DateTime(_HistoryData.receiveLogInfoList[i].timeTick);
                if (!timeStr.Equals(data.ToString("yyyy-MM-dd")))
                {
                    MUDebug.LogError(new string[] { "   " + timeStr });
                    timeStr = data.ToString("yyyy-MM-dd");
                    GameObject timeobj = HistoryTimeItemObjPool();
                    timeobj.SetActive(true);
                    timeobj.GetComponent<UILabel>().text = "   " + timeStr;
                }
                GameObject obj = HistoryItemObjPool();
                // The row index is stored as the object name so the click handler can find the
                // entry again; the next render renames reused rows.
                obj.name = i.ToString();
                XianHuaVO xhgd = XianHuaVO.GetXianHuaData(_HistoryData.receiveLogInfoList[i].flowerId);
                if (xhgd != null)
                {
                    // Anonymous senders use the STR_SHOUDAODUO375 text, and their row gets a null
                    // click handler, which also removes any handler a reused pooled row still had.
                    if (_HistoryData.receiveLogInfoList[i].GetSendFlowerIsHideName() == true)
                    {
                        obj.GetComponentInChildren<UILabel>().text = string.Format(TMLocalization.Get("STR_SHOUDAODUO375"), _HistoryData.receiveLogInfoList[i].GetShowSendFlowerRolename(), _HistoryData.receiveLogInfoList[i].flowerNum, xhgd.Name);
                        UIEventListener.Get(obj).onClick = null;
                    }
                    else
                    {
                        obj.GetComponentInChildren<UILabel>().text = string.Format(TMLocalization.Get("STR_SHOUDAODUO376"), _HistoryData.receiveLogInfoList[i].GetShowSendFlowerRolename(), _HistoryData.receiveLogInfoList[i].flowerNum, xhgd.Name);
                        UIEventListener.Get(obj).onClick = (GameObject s) =>
                        {
                            ChooseRoleInfo = _HistoryData.receiveLogInfoList[Global.SafeConvertToInt32(s.name)];
                            ClickHistoryItem(s);
                        };
                    }
                }
            }
        }
        else if (currChooseHistoryType == 1 && _HistoryData != null)
        {
            // The sent list has no anonymity case; every row names the recipient and opens the
            // menu.
            _HistoryData.sendLogInfoList.Sort(DataList_Sort);
            string timeStr = string.Empty;
            for (int i = 0; i < _HistoryData.sendLogInfoList.Count; i++)
            {
                System.DateTime data = new System.DateTime(_HistoryData.sendLogInfoList[i].timeTick);
                if (!timeStr.Equals(data.ToString("yyyy-MM-dd")))
                {
                    MUDebug.LogError(new string[] { "   " + timeStr });
                    timeStr = data.ToString("yyyy-MM-dd");
                    GameObject timeobj = HistoryTimeItemObjPool();
                    timeobj.SetActive(true);
                    timeobj.GetComponent<UILabel>().text = "   " + timeStr;
                }
                GameObject obj = HistoryItemObjPool();
                obj.name = i.ToString();
                XianHuaVO xhgd = XianHuaVO.GetXianHuaData(_HistoryData.sendLogInfoList[i].flowerId);
                if (xhgd != null)
                {
                    obj.GetComponentInChildren<UILabel>().text = string.Format(TMLocalization.Get("STR_ZENGSONGGEIDUO377"), _HistoryData.sendLogInfoList[i].toRoleName
                        , _HistoryData.sendLogInfoList[i].flowerNum, xhgd.Name);
                    UIEventListener.Get(obj).onClick = (GameObject s) =>
                    {
                        ChooseRoleInfo = _HistoryData.sendLogInfoList[Global.SafeConvertToInt32(s.name)];
                        ClickHistoryItem(s);
                    };
                }
            }
        }
        m_JiLuGrid.Reposition();
        m_JiLuScrollView.ResetPosition();
    }
    /// <summary>
    /// Comparing b to a gives descending timeTick order, so the newest entry comes first.
    /// </summary>
    private int DataList_Sort(FlowerLogInfo a, FlowerLogInfo b)
    {
        return b.timeTick.CompareTo(a.timeTick);
    }

    /// <summary>
    /// Reuses a hidden row and puts it back under the table, or clones m_JiLiItemObj there; callers
    /// set its name, text and click handler.
    /// </summary>
    private GameObject HistoryItemObjPool()
    {
        GameObject tempObj = null;
        for (int i = 0; i < _historyItemList.Count; i++)
        {
            if (!_historyItemList[i].activeSelf)
            {
                _historyItemList[i].SetActive(true);
                _historyItemList[i].transform.parent = m_JiLuGrid.transform;
                return _historyItemList[i];
            }
        }
        tempObj = NGUITools.AddChild(m_JiLuGrid.gameObject, m_JiLiItemObj);
        tempObj.SetActive(true);
        _historyItemList.Add(tempObj);
        return tempObj;
    }

    /// <summary>
    /// Same pooling for date headers, cloned from m_JiLuLabelItem.
    /// </summary>
    private GameObject HistoryTimeItemObjPool()
    {
        GameObject tempObj = null;
        for (int i = 0; i < _historyTimeItemList.Count; i++)
        {
            if (!_historyTimeItemList[i].activeSelf)
            {
                _historyTimeItemList[i].SetActive(true);
                _historyTimeItemList[i].transform.parent = m_JiLuGrid.transform;
                return _historyTimeItemList[i];
            }
        }
        tempObj = NGUITools.AddChild(m_JiLuGrid.gameObject, m_JiLuLabelItem);
        tempObj.SetActive(true);
        _historyTimeItemList.Add(tempObj);
        return tempObj;
    }

    /// <summary>
    /// The menu offers keys 1, 2, 4, 5, 6 and 7, and OnMenuItemClick acts on them. It is parented
    /// three levels above the row and drawn at the panel depth plus 100.
    /// </summary>
    public void ClickHistoryItem(GameObject obj)
    {
        var dic = new Dictionary<int, string>
        {
            {1,TMLocalization.Get("STR_CHAKANSHUXING6815")},
            {2,TMLocalization.Get("STR_SIRENLIAOTIAN1161")},
            {4,TMLocalization.Get("STR_YAOQINGZHANMENG1162")},
            {5,TMLocalization.Get("STR_JIAWEIHAOYOU1164")},
            {6,TMLocalization.Get("STR_FUZHIMINGZI1165")},
            {7,TMLocalization.Get("STR_ZENGSONGXIANHUA46")}
        };


        DalbeNo.ShowMenuWidget(dic, OnMenuItemClick, obj.transform.parent.parent.parent, (aUIPanel.depth + 100), true);
    }

    /// <summary>
    /// The target is the sender (roleId) on the received tab and the recipient (toRoleId) on the
    /// sent tab; this local hides the targetRoleId field, which only case 7 changes, through
    /// InitTargetData.
    /// </summary>
    public void OnMenuItemClick(int key)
    {
        if (ChooseRoleInfo != null)
        {
            int targetRoleId = currChooseHistoryType == 0 ? ChooseRoleInfo.roleId : ChooseRoleInfo.toRoleId;
            switch (key)
            {
                case 1:
                    GameInstance.Game.SpriteGetOtherAttrib(targetRoleId, false);
                    break;
                case 2:
                    // Private chat is refused in the HuanYingSiYuan scene; otherwise the window
                    // closes, and level, occupation, sex and head data come from OtherRoles when
                    // the role is cached, or zeros and empty strings when it is not.
                    if (Global.GetMapSceneUIClass() == SceneUIClasses.HuanYingSiYuan)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), 0, MainHintLogic.HintIconType.Goods);
                    }
                    else
                    {
                        Close();
                        RoleData selectData = null;
                        Global.Data.OtherRoles.TryGetValue(targetRoleId, out selectData);
                        if (selectData == null)
                        {
                            PlayZone.GetInstance().ShowPrivateChat(targetRoleId, currChooseHistoryType == 0 ? ChooseRoleInfo.roleName : ChooseRoleInfo.toRoleName, Global.Data.roleData.ZoneID, 0, 0, 0, string.Empty, string.Empty);
                        }
                        else
                        {
                            PlayZone.GetInstance().ShowPrivateChat(targetRoleId, currChooseHistoryType == 0 ? ChooseRoleInfo.roleName : ChooseRoleInfo.toRoleName, Global.Data.roleData.ZoneID, selectData.Level, selectData.Occupation, selectData.RoleSex, selectData.openid, selectData.headIconURL);
                        }
                    }
                    break;
                case 3:
                    break;
                case 4:
                    // A guild invite is refused on cross-server maps, and nothing happens unless
                    // the target is in OtherRoles. The player needs a faction and guild name, or
                    // must be in KFXuHuanFuBen; an invite to oneself is ignored, and the target
                    // needs a rebirth or at least JoinBangHuiNeedLevel.
                    if (Global.isKuaFuMap())
                    {
                        Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
                        return;
                    }
                    RoleData otherRoleInfo = null;
                    if (Global.Data.OtherRoles != null && Global.Data.OtherRoles.ContainsKey(targetRoleId))
                    {
                        otherRoleInfo = Global.Data.OtherRoles[targetRoleId];
                    }
                    if (otherRoleInfo != null)
                    {
                        if ((Global.Data.roleData.Faction != 0 && Global.Data.roleData.BHName != string.Empty) || Global.GetMapSceneUIClass() == SceneUIClasses.KFXuHuanFuBen)
                        {
                            if (targetRoleId != Global.Data.roleData.RoleID)
                            {
                                if (otherRoleInfo.ChangeLifeCount > 0 || (otherRoleInfo.ChangeLifeCount == 0 && otherRoleInfo.Level >= Global.JoinBangHuiNeedLevel))
                                {
                                    GameInstance.Game.SpriteAddBHMember(Global.Data.roleData.Faction, targetRoleId, currChooseHistoryType == 0 ? ChooseRoleInfo.roleName : ChooseRoleInfo.toRoleName, 1);
                                }
                                else
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZUWUFA3270"), 0, MainHintLogic.HintIconType.Goods);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            Super.HintMainText(TMLocalization.Get("STR_NIDANGQIANMEIYOUZHAN5574"), 0, MainHintLogic.HintIconType.Goods);
                        }
                    }
                    break;
                case 5:
                    // Adding a friend is refused in the KFXuHuanFuBen scene.
                    if (Global.GetMapSceneUIClass() == SceneUIClasses.KFXuHuanFuBen)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268"), 0, MainHintLogic.HintIconType.Goods);
                    }
                    else
                    {
                        GameInstance.Game.SpriteAddFriend(targetRoleId, currChooseHistoryType == 0 ? ChooseRoleInfo.roleName : ChooseRoleInfo.toRoleName, 0);
                    }
                    break;
                case 6:
                    // Shows a hint and copies the row's role name to the clipboard through
                    // QMQJJava.
                    Super.HintMainText(TMLocalization.Get("STR_YICHENGGONGJIANGJIAOSE5948"), 0, MainHintLogic.HintIconType.Goods);
                    QMQJJava.SetClipBoardData(currChooseHistoryType == 0 ? ChooseRoleInfo.roleName : ChooseRoleInfo.toRoleName);
                    break;
                case 7:
                    // Only in the ZhanMengLingDi or Default scene does this hide the history panel
                    // and reload the main view for this role; elsewhere the key does nothing.
                    if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi || Global.GetMapSceneUIClass() == SceneUIClasses.Default)
                    {
                        m_HistoryPanel.SetActive(false);
                        InitTargetData(targetRoleId);
                    }

                    break;
            }
        }
    }
}
