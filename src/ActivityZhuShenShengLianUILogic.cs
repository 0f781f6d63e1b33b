/*
 * Drives a tower-climbing activity screen. It reads the player's progress and the per-floor
 * configuration for one fixed tower type, builds a list of boss floors for a 3D scrolling wrap
 * component, and keeps the labels, boss panels and buttons in step with the floor currently at the
 * front. OnUILoadFinish gathers the data, and InitAllData derives the next floor to fight, the
 * full-clear flag and the remaining sweep count. It does this before the wrap component is
 * initialized, and the wrap callbacks (OnRefreshItem, MoveStateChanged, OnNotifyUpdate) read that
 * shared state. The challenge button enters the floor through the static entry check, the sweep
 * button checks counts and item costs before sending the sweep command, and OnSaoDangOver
 * refreshes the sweep count afterwards.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Server.Data;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server;
using AldaRix.GameEngine.Network;
using AldaRix.Common;

/// <summary>
/// 诸神圣炼
/// </summary>
public class ActivityZhuShenShengLianUILogic : ActivityShowUIBaseLogic
{
    /// <summary>
    /// Child object names looked up under the activity panel in InitializeComponent.
    /// </summary>
    protected const string n_UIShowModalInUISceneCtrl = "UIShowModalInUISceneCtrl";
    protected const string n_DragController = "DragController";
    protected const string n_BtnTiaoZhan = "BtnTiaoZhan";
    protected const string n_BtnSaoDang = "BtnSaoDang";
    protected const string n_BtnGoBackToCurrent = "BtnGoBackToCurrent";
    protected const string n_BtnNext = "BtnNext";
    protected const string n_BtnPrev = "BtnPrev";
    protected const string n_CostGoods = "CostGoods";

    /// <summary>
    /// Three boss info panels fed from the front entry and the two entries behind it.
    /// </summary>
    protected const string n_BossUIItem1 = "BossUIItem1";
    protected const string n_BossUIItem2 = "BossUIItem2";
    protected const string n_BossUIItem3 = "BossUIItem3";
    protected const string n_HandleGroup = "HandleGroup";
    protected const string n_BossUIGroup = "BossUIGroup";

    /// <summary>
    /// Names looked up inside each boss panel on every UpdateBossUIItem call.
    /// </summary>
    protected const string n_LevelNumberLb = "LevelNumberLb";
    protected const string n_ShenGeLevelLb = "ShenGeLevelLb";
    protected const string n_BossNameLb = "BossNameLb";
    protected const string n_FightNumberLb = "FightNumberLb";
    protected const string n_GoodsGrid = "GoodsGrid";

    protected const string n_CommingSoonObj = "CommingSoonObj";
    protected const string n_DeadObj = "DeadObj";

    protected GameObject m_UIShowModalInUISceneCtrl;
    protected GameObject m_DragController;
    protected GameObject m_CostGoods;
    protected TMButton m_BtnTiaoZhan;
    protected TMButton m_BtnSaoDang;
    protected TMButton m_BtnGoBackToCurrent;
    protected TMButton m_BtnNext;
    protected TMButton m_BtnPrev;

    protected GameObject m_BossUIItem1;
    protected GameObject m_BossUIItem2;
    protected GameObject m_BossUIItem3;
    protected GameObject m_HandleGroup;
    protected GameObject m_BossUIGroup;

    /// <summary>
    /// Floor configuration list; the entry at index i is floor i + 1, as GetLayerNum counts it.
    /// </summary>
    protected ListView<ActivityAllVO> m_ActivityAllVo;
    /// <summary>
    /// Floor the challenge button enters, set only in InitAllData, independent of which floor is
    /// scrolled to.
    /// </summary>
    protected ActivityAllVO _curFightActivityAllVO;
    // 我的最高层
    protected int _myCurrentLayer = 0;
    // 正在挑战的层
    protected int _currentFightLayer = 0;
    // 剩余扫荡次数
    private int _reminSweepNum = 0;
    // 是否全通关
    protected bool _isPassed;
    // 爬塔配置数据
    protected ClimbingTowerVO currentClimbingTowerVO;
    // 爬塔数据
    protected Server.Data.ClimbingTowerData currentClimbingTowerData;
    #region 公共属性
    /// <summary>
    /// Fixed key used to fetch the tower data and config, and sent with the sweep command.
    /// </summary>
    public TowerTypes CurrentTowerType
    {
        get
        {
            return TowerTypes.ZhuShenShengLian;
        }
    }

    public ActivityTeamType CurrentActivityTeamType
    {
        get
        {
            return ActivityTeamType.ZhuShenShengLian;
        }
    }

    public GongNengIDs CurrentGongNengIDs
    {
        get
        {
            return GongNengIDs.ZhuShenShengLian;
        }
    }

    // 最大层数
    public int MaxLayer
    {
        get
        {
            // Inclusive count of instance IDs; for example FuBenIDMin 100 and FuBenIDMax 149 give
            // 50 floors. With no config both IDs are 0, so MaxLayer is 1.
            return MaxLevelFuBenID - MinLevelFuBenID + 1;
        }
    }
    #endregion

    #region 静态方法
    /// <summary>
    /// Entry gate shared by the challenge button: a low role level blocks entry outright, while a
    /// missing or low god-head level only warns and lets the player confirm.
    /// </summary>
    public static void EnterZhuShenShengLian(ActivityAllVO vo, UIEventListener.VoidDelegate cancelHandler = null)
    {
        if (vo == null)
            return;

        if (vo.MinLevel > Global.Data.roleData.Level)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZU5278"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        // Wrapped in a delegate so the same entry call runs either at once or from the confirm
        // button of the message box.
        Action enter = delegate ()
        {
            GameInstance.Game.SpriteEnterFuBen(vo.HuoDongMap, false);
        };

        int godHeadLevel = Global.Data.roleData.GodHeadLevel;
        string hintText = string.Empty;
        // A level of 0 or below counts as not unlocked and is checked first, so the low-level
        // warning only appears for players who have unlocked it.
        if (godHeadLevel <= 0)
        {
            hintText = TMLocalization.Get("EnterZSSL_ShenGeNotOpen");
        }
        else if (godHeadLevel < vo.NeedShenGeLevel)
        {
            hintText = TMLocalization.Get("EnterZSSL_ShenGeLowLevel");
        }

        if (string.IsNullOrEmpty(hintText))
        {
            enter();
        }
        else
        {
            // Confirming enters the instance; cancelHandler is passed to the box as the cancel
            // action.
            DalbeNo.MessageBox(hintText, (obj) =>
            {
                enter();
            }, cancelHandler);
        }
        
    }
    #endregion
    #region 构造方法
    public ActivityZhuShenShengLianUILogic()
    {
    }
    #endregion
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ZhuShenShengLianUI;
    }
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }
    public override void Open()
    {
        // Marks the window as full-screen before the base open runs.
        m_bIsFullScreenUI = true;
        base.Open();
    }
    public override void Close()
    {
        // The model controller clone is parented under UISceneManager rather than this panel, so
        // it is destroyed here explicitly when the window closes.
        UnityEngine.Object.Destroy(_ShowModalCtrl);
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }
        base.Close();
    }
    /// <summary>
    /// Returns 0 when the tower config is missing; MaxLayer and the list filtering in
    /// OnUILoadFinish depend on these bounds.
    /// </summary>
    public virtual int MinLevelFuBenID
    {
        get
        {
            if (currentClimbingTowerVO == null)
                return 0;
            return  currentClimbingTowerVO.FuBenIDMin;
        }
    }
    public virtual int MaxLevelFuBenID
    {
        get
        {
            if (currentClimbingTowerVO == null)
                return 0;
            return currentClimbingTowerVO.FuBenIDMax;
        }
    }

    // 总扫荡次数
    private int totalSweepNum
    {
        get
        {
            // With no config the total is 0, so the remaining count in InitAllData is 0 or
            // negative and the sweep button stays disabled.
            if (currentClimbingTowerVO == null)
                return 0;
            return currentClimbingTowerVO.SweepTimes;
        }
    }

    #region 3DModal Display
    /// <summary>
    /// Clone of the scene model controller, created in OnUILoadFinish and destroyed in Close.
    /// </summary>
    private GameObject _ShowModalCtrl;
    private Camera _ModalCamera;
    private Transform _ModalParent;
    private WrapComponent _wrapComponent;
    protected int _max = 5;
    private ListView<Modal3DShow> _ModalGroup = new ListView<Modal3DShow>();

    /// <summary>
    /// BOSS UI显示数据类
    /// </summary>
    public class ShengLianItemData {
        /// <summary>
        /// configVO is null for the trailing padding entries. LayerCount is i + 1 for configured
        /// floors and the list position + 1 for padding.
        /// </summary>
        public ActivityAllVO configVO;
        public int LayerCount;
    }

    /// <summary>
    /// 层数状态
    /// </summary>
    public enum StageState
    {
        /// <summary>
        /// 无数据
        /// </summary>
        None = 0,
        /// <summary>
        /// 已通关
        /// </summary>
        Passed = 1,
        /// <summary>
        /// 去挑战
        /// </summary>
        Fight = 2,
        /// <summary>
        /// 敬请期待
        /// </summary>
        CommingSoon = 3,
    }

    /// <summary>
    /// Screen-space mouse positions taken at drag start and drag end; only their vertical
    /// difference is used.
    /// </summary>
    private Vector2 startPos = Vector2.zero;
    private Vector2 endPos = Vector2.zero;

    /// <summary>
    /// 初始化控件
    /// </summary>
    /// <param name="bSuccess"></param>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        m_BtnTiaoZhan = GetTMButton(n_BtnTiaoZhan, m_ActivityPanel);
        m_BtnSaoDang = GetTMButton(n_BtnSaoDang,m_ActivityPanel);
        m_BtnGoBackToCurrent = GetTMButton(n_BtnGoBackToCurrent,m_ActivityPanel);
        m_BtnNext = GetTMButton(n_BtnNext,m_ActivityPanel);
        m_BtnPrev = GetTMButton(n_BtnPrev, m_ActivityPanel);
        m_UIShowModalInUISceneCtrl = GetGameObject(n_UIShowModalInUISceneCtrl,m_ActivityPanel);
        m_DragController = GetGameObject(n_DragController,m_ActivityPanel);
        m_CostGoods = GetGameObject(n_CostGoods,m_ActivityPanel);


        m_BossUIItem1 = GetGameObject(n_BossUIItem1, m_ActivityPanel);
        m_BossUIItem2 = GetGameObject(n_BossUIItem2, m_ActivityPanel);
        m_BossUIItem3 = GetGameObject(n_BossUIItem3, m_ActivityPanel);
        m_HandleGroup = GetGameObject(n_HandleGroup, m_ActivityPanel);
        m_BossUIGroup = GetGameObject(n_BossUIGroup, m_ActivityPanel);

        m_BtnTiaoZhan.MouseLeftButtonUp = OnBtnTiaoZhanClick;
        m_BtnSaoDang.MouseLeftButtonUp = OnBtnSaoDangClick;
        m_BtnGoBackToCurrent.MouseLeftButtonUp = OnBtnGoBackToCurrentClick;
        m_BtnNext.MouseLeftButtonUp = OnBtnNextClick;
        m_BtnPrev.MouseLeftButtonUp = OnBtnPrevClick;

        UIEventListener.Get(m_DragController).onDragStart = OnDragStart;
        UIEventListener.Get(m_DragController).onDragEnd = OnDragEnd;
    }

    /// <summary>
    /// Per-language layout tweaks: the hint button, help background and return button get fixed
    /// sizes, and the cost-goods anchor is shifted horizontally for four languages while others
    /// keep the prefab position.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_BtnHint.transform.localPosition = new Vector3(0, 186, 300);
        m_HelpPanel.transform.Find("bg").GetComponent<UISprite>().width = 660;
        m_BtnGoBackToCurrent.pixelSnap = false;
        m_BtnGoBackToCurrent.target.width = 220;
        if(TMLocalization.CurLanguage=="en")
        {
            m_CostGoods.transform.localPosition = new Vector3(-245, -108, 0);
        }
        if(TMLocalization.CurLanguage=="th")
        {
            m_CostGoods.transform.localPosition = new Vector3(-325, -108, 0);
        }
        if(TMLocalization.CurLanguage=="ina")
        {
            m_CostGoods.transform.localPosition = new Vector3(-230, -108, 0);
        }
        if(TMLocalization.CurLanguage=="ru")
        {
            m_CostGoods.transform.localPosition = new Vector3(-280, -108, 0);
        }
    }


    /// <summary>
    /// 界面文件加载回调
    /// </summary>
    /// <param name="bSuccess"></param>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        // 爬塔数据
        currentClimbingTowerData = ClimbingTowerDataManager.GetClimbingTowerDataByType((int)CurrentTowerType);
        // boss数据
        m_ActivityAllVo = GetVoData(CurrentActivityTeamType);

        // 爬塔配置数据
        currentClimbingTowerVO = ClimbingTowerDataManager.GetClimbingTowerVOByType((int)CurrentTowerType);

        // Builds the wrap component's data: configured floors in range, up to two preview floors
        // past the range, then two blank padding entries.
        List<object> listData = new List<object>(10);
        // 添加空白modal
        int emptyCount = 2;
        // Floors below the minimum ID are skipped. Of those above the maximum, the first two are
        // kept as previews and the rest are dropped. For example, with 12 entries whose maps are
        // 1..12 and the range 1..10, entries 1..10 and 11..12 are kept. Floors 11 and 12 get a
        // layer number above MaxLayer, so they show as coming soon.
        for (int i = 0; i < m_ActivityAllVo.Count; i++)
        {
            if (m_ActivityAllVo[i].HuoDongMap < MinLevelFuBenID)
                continue;
            else if (m_ActivityAllVo[i].HuoDongMap > MaxLevelFuBenID)
            {
                if (emptyCount <= 0)
                {
                    continue;
                }
                else 
                {
                    emptyCount--;
                }
            }
            listData.Add(new ShengLianItemData() { configVO = m_ActivityAllVo[i], LayerCount = i + 1 });
        }
        // Two null entries pad the tail so RefreshBossUIItem can read StepOffset + 1 and + 2 when
        // the last real entry is at the front; UpdateBossUIItem hides a panel for a null config.
        for (int i = 0; i < 2; i++) {
            listData.Add(new ShengLianItemData() { configVO = null, LayerCount = listData.Count + 1 });
        }

        // The controller is cloned from a template inside the panel and moved under the UI scene
        // manager.
        _ShowModalCtrl = UnityEngine.Object.Instantiate(m_UIShowModalInUISceneCtrl);
        _ShowModalCtrl.transform.SetParent(UISceneManager.Instance.transform);

        _ModalParent = _ShowModalCtrl.transform.FindChild("PointGroup");
        List<GameObject> modalPoints = new List<GameObject>();
        for (int i = 0, count = _ModalParent.childCount; i < count; i++)
        {
            modalPoints.Add(_ModalParent.GetChild(i).gameObject);
        }

        // The wrap component reports item refreshes, scroll start and stop, and settled position
        // through these callbacks.
        _wrapComponent = _ShowModalCtrl.GetComponent<WrapComponent>();
        _wrapComponent.updateItemDelegate = OnRefreshItem;
        _wrapComponent.MovingStateChange = MoveStateChanged;
        _wrapComponent.NotifyUpdateAction = OnNotifyUpdate;
        Camera m_TempCamera = null;
        // Uses the first camera tagged MainUICamera; if none exists the wrap component gets null.
        for (int i = 0; i < Camera.allCameras.Length; i++)
        {
            if (Camera.allCameras[i].gameObject.tag == "MainUICamera")
            {
                m_TempCamera = Camera.allCameras[i];
                break;
            }
        }
        _wrapComponent.UICamera = m_TempCamera;

        // Progress defaults to 0 passed floors and 0 sweeps used when the server has sent no tower
        // data.
        int myCurrentLayer = 0;
        int saodangNum = 0;
        if (currentClimbingTowerData != null)
        {
            myCurrentLayer = currentClimbingTowerData.passLayerCount;
            saodangNum = currentClimbingTowerData.sweepTimes;
        }

        SetDescWidth(420);

        InitAllData(myCurrentLayer, saodangNum);

        // The start offset is a list index. After a full clear it is the last floor; otherwise it
        // is the next floor to fight. For example, 3 passed floors gives offset 3, which is floor
        // 4 when no entry was skipped below the minimum ID.
        if (_isPassed)
        {
            _wrapComponent.Init(WrapComponent.Arrow.Y, listData, 50, 0.6f, myCurrentLayer - 1);
        }
        else 
        {
            _wrapComponent.Init(WrapComponent.Arrow.Y, listData, 50, 0.6f, myCurrentLayer);
        }
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }
    /// <summary>
    /// Overridden with an empty body, so no blur work runs for this window.
    /// </summary>
    protected override void ShowBlur()
    {
    }
  

    /// <summary>
    /// Fills the info panel, rewards and cost icon for the floor at the front, then updates which
    /// buttons show.
    /// </summary>
    private void SetCurShow(ActivityAllVO vo) {
        SetBaseInfo(vo, false);
        int layerNum = GetLayerNum(vo);
        // Rewards are shown as obtainable only for floors above the highest passed floor.
        bool btnEnable = _myCurrentLayer < layerNum;
        SetRewardGoods(vo.AwardGoods, btnEnable);
        m_NameSubLb.text = string.Format(TMLocalization.Get("STR_DICENG5456"), layerNum);
        Dictionary<int, string> list = new Dictionary<int, string>();
        list.Add(1, string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5210"), vo.HuoDongTime));
        list.Add(2, string.Format(TMLocalization.Get("STR_HUODONGRENSHU5211"), vo.HuoDongNum));
        list.Add(3, string.Format(TMLocalization.Get("STR_WODEJILUDICENG309"), _myCurrentLayer));
        list.Add(4, string.Format(TMLocalization.Get("STR_WODESHENGESHENGE310"), Global.Data.roleData.GodHeadLevel));
        // Used sweeps are total minus remaining; for example 3 total and 1 remaining shows 2 of 3,
        // in white. With 0 remaining the text turns red.
        int saodangNum = totalSweepNum - _reminSweepNum;
        list.Add(5, string.Format(TMLocalization.Get("STR_SAODANGCISHU311"), (_reminSweepNum>0?"[FFFFFF]":"[F94F4F]"), saodangNum, totalSweepNum));

        // Only the first parsed cost item is shown and checked.
        List<GoodsData> listData = GetSweepCostGoods();
        if (listData != null && listData.Count > 0)
        {
            var goodVo = ConfigVO<GoodVO>.Instance.GetData(listData[0].GoodsID);
            if (goodVo == null)
            {
                MUDebug.LogError(@"goods.xml中不存在的物品ID=" + listData[0].GoodsID);
                // An unknown item ID logs and returns here, before SetInfoData and
                // UpdateBtnVisible run.
                return;
            }

            int goodCount = GoodsManager.GetTotalGoodsCountByID(listData[0].GoodsID);
            string str = "[FFFFFF]";
            // The cost line turns red when the bag holds fewer than the required count.
            if (goodCount < listData[0].GCount)
                str = "[F94F4F]";

            list.Add(6, string.Format(TMLocalization.Get("STR_SAODANGXIAOHAO312"), str, goodVo.Title, listData[0].GCount));
            var goodsData = new Server.Data.GoodsData() { GoodsID = listData[0].GoodsID, NeedCount = listData[0].GCount };
            // The icon goes under the cost anchor positioned per language in
            // InitializeComponent_Local.
            var gi = GetGoodsIcon(goodsData);
            gi.OnMouseButtonUp = (e) => { TMTools.ShowTip(gi, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, gi.goodsData); };
            gi.SetPartent(m_CostGoods.transform);
        }

        SetInfoData(list);

        UpdateBtnVisible();
    }

    /// <summary>
    /// Returns null when no sweep cost is configured; callers treat null or empty as a sweep that
    /// needs no items.
    /// </summary>
    private List<GoodsData> GetSweepCostGoods() {
        if (currentClimbingTowerVO != null && !string.IsNullOrEmpty(currentClimbingTowerVO.SweepCostGoods)) {
            return UIHelper.ParseRewardGoodsList(currentClimbingTowerVO.SweepCostGoods);
        }
        return null;
    }
    public override string GetPrefabPath()
    {
        return UIConst.UI_ZhuShenShengLian_Path;
    }
    /// <summary>
    /// Called by the wrap component for each model slot. Padding entries have a null config,
    /// GetLayerNum returns 0 for them, and GetStageState then yields Passed.
    /// </summary>
    private void OnRefreshItem(GameObject item, object data) {
        ShengLianItemData pci = data as ShengLianItemData;
        ActivityZhuShenShengLianModalItem zhuShenShengLianItem = item.GetComponent<ActivityZhuShenShengLianModalItem>();
        int layerNum = GetLayerNum(pci.configVO);
        StageState ss = GetStageState(layerNum);

        zhuShenShengLianItem.LoadModal(pci.configVO, ss);
    }
    /// <summary>
    /// While the list scrolls, the boss panels and handle buttons are hidden; they return when
    /// scrolling stops.
    /// </summary>
    private void MoveStateChanged(bool moving) {
        m_BossUIGroup.SetActive(!moving);
        SetHandable(!moving);
    }
    /// <summary>
    /// Runs after the list settles: it refreshes the three boss panels and the info panel from the
    /// entry at StepOffset.
    /// </summary>
    private void OnNotifyUpdate() {
        RefreshBossUIItem();
        ShengLianItemData pci = _wrapComponent.GetDataByIdx(_wrapComponent.StepOffset) as ShengLianItemData;
        SetCurShow(pci.configVO);
    }
    /// <summary>
    /// A whole drag moves exactly one step, chosen only by the sign of the vertical movement.
    /// </summary>
    private void OnDragStart(GameObject obj) {
        startPos = Input.mousePosition;
    }
    private void OnDragEnd(GameObject obj)
    {
        endPos = Input.mousePosition;
        OnDrag(obj, endPos - startPos);
    }
    private void OnDrag(GameObject go, Vector2 delta) {
        // Drags are ignored while the list is still moving. An upward drag (positive y in screen
        // coordinates) steps back by one; anything else steps forward.
        if (_wrapComponent && _wrapComponent.MovingState == false) {
            _wrapComponent.OffsetStep(delta.y > 0 ? -1 : 1, true);
        }
    }
    private void SetHandable(bool handable) {
        m_HandleGroup.SetActive(handable);
    }

    private void RefreshBossUIItem() {
        ShengLianItemData pci = _wrapComponent.GetDataByIdx(_wrapComponent.StepOffset) as ShengLianItemData;
        // The front boss shows without rewards, and the two behind it show with rewards. The
        // padding items have a null configVO, and UpdateBossUIItem hides the panel for them.
        UpdateBossUIItem(m_BossUIItem1, pci.configVO, false);

        // These reads stay in range at the last real floor because of the two padding entries
        // added in OnUILoadFinish.
        ShengLianItemData pci2 = _wrapComponent.GetDataByIdx(_wrapComponent.StepOffset + 1) as ShengLianItemData;
        UpdateBossUIItem(m_BossUIItem2, pci2.configVO, true);
        ShengLianItemData pci3 = _wrapComponent.GetDataByIdx(_wrapComponent.StepOffset + 2) as ShengLianItemData;
        UpdateBossUIItem(m_BossUIItem3, pci3.configVO, true);
    }

    /// <summary>
    /// Clamps progress to 0..MaxLayer and derives the fight floor. With MaxLayer 10, progress 4
    /// gives fight floor 5 and not cleared. Progress 10 gives 11, which is clamped to 10, and sets
    /// the cleared flag.
    /// </summary>
    private void InitAllData(int currentLayer, int saodangNum)
    {
        if (currentLayer < 0)
        {
            currentLayer = 0;
        }
        else if (currentLayer > MaxLayer)
        {
            currentLayer = MaxLayer;
        }

        _currentFightLayer = currentLayer + 1;

        if (_currentFightLayer > MaxLayer)
        {
            _currentFightLayer = MaxLayer;
        }

        _isPassed = currentLayer >= MaxLayer;
        _myCurrentLayer = currentLayer;

        // 剩余扫荡次数初始化
        _reminSweepNum = totalSweepNum - saodangNum;

        // Indexing by the fight layer picks the next floor to fight, and after a full clear it
        // picks the last floor. It relies on the config list holding at least _currentFightLayer
        // entries.
        _curFightActivityAllVO = m_ActivityAllVo[_currentFightLayer - 1];

        // After a full clear the challenge button is disabled and relabelled; otherwise it is
        // enabled with the challenge text.
        if (_isPassed)
        {
            m_BtnTiaoZhan.Label.text = TMLocalization.Get("STR_YITONGGUAN5182");
            m_BtnTiaoZhan.isEnabled = false;
        }
        else
        {
            m_BtnTiaoZhan.Label.text = TMLocalization.Get("STR_TIAOZHAN74");
            m_BtnTiaoZhan.isEnabled = true;
        }

        UpdateSaoDangBtnState();

    }

    /// <summary>
    /// 刷新扫荡按钮状态
    /// </summary>
    protected void UpdateSaoDangBtnState()
    {
        // 没有挑战过或者是指没有剩余扫荡次数的情况下扫荡按钮都不可用
        if (_myCurrentLayer > 0 && _reminSweepNum > 0)
        {
            m_BtnSaoDang.isEnabled = true;
        }
        else
        {
            m_BtnSaoDang.isEnabled = false;
        }
    }

    /// <summary>
    /// 按钮显示状态
    /// </summary>
    private void UpdateBtnVisible() {
        // The current page is the offset OnUILoadFinish and the return button target. Challenge
        // and sweep show only there, the return button shows everywhere else, and next/prev hide
        // at the list ends.
        bool curState = false;
        if (_isPassed)
        {
            curState = _wrapComponent.StepOffset == _myCurrentLayer - 1;
        }
        else {
            curState = _wrapComponent.StepOffset == _myCurrentLayer;
        }
        m_BtnSaoDang.gameObject.SetActive(curState);
        m_BtnTiaoZhan.gameObject.SetActive(curState);
        m_BtnGoBackToCurrent.gameObject.SetActive(!curState);
        m_BtnNext.gameObject.SetActive(!_wrapComponent.IsMax);
        m_BtnPrev.gameObject.SetActive(!_wrapComponent.IsMin);
    }

    /// <summary>
    /// 获取层数
    /// </summary>
    /// <param name="vo"></param>
    /// <returns></returns>
    private int GetLayerNum(ActivityAllVO vo) {
        // Linear search by ID over the full config list, returning the 1-based position. It
        // returns 0 for null or for an ID not in the list.
        if (vo == null)
            return 0;
        for (int i = 0; i < m_ActivityAllVo.Count; i++) {
            if (vo.ID == m_ActivityAllVo[i].ID) {
                return i + 1;
            }
        }
        return 0;
    }

    private void EnterFuBen()
    {
       // Always enters the next floor to fight, not the floor currently scrolled to.
       EnterZhuShenShengLian(_curFightActivityAllVO);
    }

    public void OnSaoDangOver(int saodangNum) {
        _reminSweepNum = totalSweepNum - saodangNum;
        UpdateSaoDangBtnState();

        m_InfoStrDic[5] = string.Format(TMLocalization.Get("STR_SAODANGCISHU311"), (_reminSweepNum > 0 ? "[FFFFFF]" : "[F94F4F]"), saodangNum, totalSweepNum);

        SetInfoData(m_InfoStrDic);
    }

    /// <summary>
    /// Blocked silently when the function is forbidden, and with a hint on a cross-server map or in
    /// a non-normal scene.
    /// </summary>
    public void OnBtnTiaoZhanClick(GameObject go)
    {
        if (Global.IsForbidFun((int)CurrentGongNengIDs))
        {
            return;
        }

        if (Global.isKuaFuMap(-1))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        if (Global.GetMapSceneUIClass(-1) != SceneUIClasses.Normal)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUNENG5276"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        EnterFuBen();
    }

    /// <summary>
    /// Checks run in order: forbidden function, cross-server map, no sweeps left, then the item
    /// cost. Each failure stops before the sweep command is sent.
    /// </summary>
    public void OnBtnSaoDangClick(GameObject go)
    {
        if (Global.IsForbidFun((int)CurrentGongNengIDs))
        {
            return;
        }

        if (Global.isKuaFuMap(-1))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        if (_reminSweepNum <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_SAODANGCISHUBUZU5279"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            return;
        }

        var listGoodData = GetSweepCostGoods();
        if (listGoodData != null && listGoodData.Count > 0) {

            var goodVo = ConfigVO<GoodVO>.Instance.GetData(listGoodData[0].GoodsID);
            if (goodVo == null)
            {
                MUDebug.LogError(@"goods.xml中不存在的物品ID=" + listGoodData[0].GoodsID);
                return;
            }

            int goodCount = GoodsManager.GetTotalGoodsCountByID(listGoodData[0].GoodsID);
            if (goodCount < listGoodData[0].GCount) {
                // The shortfall is paid at a per-item price; for example, needing 2 items while
                // holding 0 at a price of 20 costs 40.
                int cost = (listGoodData[0].GCount - goodCount) * currentClimbingTowerVO.SweepCostFenZuan;
                var msg = Global.GetLang(string.Format(TMLocalization.Get("STR_NINDANGQIANBUZUSHI5445"), goodVo.Title, UIHelper.getBindYuanBaoName()));
                DalbeNo.MessageBoxCanSelect(msg, o => {
                    // Gold covers part of the cost first. With cost 40 and 15 gold, 25 remains to
                    // be paid from UserMoney after a second confirmation. If UserMoney is below
                    // that, a guide window opens and this window closes.
                    int needMoney = cost - Global.Data.roleData.Gold;
                    if (needMoney > 0)
                    {
                        var msgBind = Global.GetLang(string.Format(TMLocalization.Get("STR_NINDANGQIANBUZUSHI5446"), UIHelper.getBindYuanBaoName()));
                        DalbeNo.MessageBoxCanSelect(msgBind, oo => {
                            if (Global.Data.roleData.UserMoney < needMoney)
                            {
                                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, (s, e) =>
                                {
                                    Close();
                                    CloseByPublicUI(null, false);
                                });
                            }
                            else
                            {
                                GameInstance.Game.Send_CMD_SPR_TOWER_SWEEP((int)CurrentTowerType);
                            }
                        }, null, MsgBoxUILogic.MsgBoxBtnType.IsSweep, 40, needMoney);
                    }
                    else {
                        // Gold alone covers the shortfall, so the sweep is sent after the first
                        // confirmation.
                        GameInstance.Game.Send_CMD_SPR_TOWER_SWEEP((int)CurrentTowerType);
                    }
                }, null, MsgBoxUILogic.MsgBoxBtnType.IsSweep, 50, cost);
            }else {
                // Enough items are held, so the player only confirms spending them.
                DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_SHIFOUXIAOHAO5444"), goodVo.Title, listGoodData[0].GCount), s => {
                    GameInstance.Game.Send_CMD_SPR_TOWER_SWEEP((int)CurrentTowerType);
                }, null, "","",true,-1,null,null,true);
            }
        }
        else
        {
            // No cost configured, so the sweep is sent without any prompt.
            GameInstance.Game.Send_CMD_SPR_TOWER_SWEEP((int)CurrentTowerType);
        }
    }

    private void OnBtnGoBackToCurrentClick(GameObject go)
    {
        // This jumps back to the next floor to fight. After a full clear it targets the last
        // floor, which UpdateBtnVisible treats as current.
        _wrapComponent.SetOffsetStep(_isPassed ? _myCurrentLayer - 1 : _myCurrentLayer);
    }

    /// <summary>
    /// Steps one entry forward; the button is hidden at the end of the list by UpdateBtnVisible.
    /// </summary>
    private void OnBtnNextClick(GameObject go)
    {
        _wrapComponent.OffsetStep(1);
    }
    private void OnBtnPrevClick(GameObject go)
    {
        _wrapComponent.OffsetStep(-1);
    }
    /// <summary>
    /// 层数状态
    /// </summary>
    /// <param name="layerNum"></param>
    /// <returns></returns>
    private StageState GetStageState(int layerNum) {
        // The passed check comes first, so any layer at or below progress is Passed. With MaxLayer
        // 10 and progress 4, layer 3 is Passed, layer 5 is Fight and layer 11 is CommingSoon;
        // layer 0 also counts as Passed.
        if (_myCurrentLayer >= layerNum) {
            return StageState.Passed;
        }
        if (layerNum > MaxLayer) {
            return StageState.CommingSoon;
        }
        return StageState.Fight;
    }

    /// <summary>
    /// Hides the panel for padding entries; otherwise it fills the floor number, requirements, boss
    /// name, status markers and, when asked, rewards.
    /// </summary>
    private void UpdateBossUIItem(GameObject go, ActivityAllVO vo, bool showAward) {
        go.SetActive(vo != null);
        if (vo == null)
            return;
        UILabel levelLb = GetLabel(n_LevelNumberLb, go);
        UILabel shenGeLb = GetLabel(n_ShenGeLevelLb, go);
        UILabel bossNameLb = GetLabel(n_BossNameLb, go);
        UILabel fightNumberLb = GetLabel(n_FightNumberLb, go);
        UIGrid gridTr = GetGrid(n_GoodsGrid, go);
        GameObject commingSoonObj = GetGameObject(n_CommingSoonObj, go);
        GameObject deadObj = GetGameObject(n_DeadObj, go);
        // The defeated-marker image is set on every refresh, before the marker's visibility is
        // decided.
        NetAtlasManagerEx.SetPng(deadObj.transform.Find("Sprite").gameObject, "NetImages/GameRes/MU2ImagesFromAtlas/ActivityUI/yijibai.png", 0);

        int layerNum = GetLayerNum(vo);
        StageState ss = GetStageState(layerNum);
        commingSoonObj.SetActive(ss == StageState.CommingSoon);
        deadObj.SetActive(ss == StageState.Passed);
        levelLb.text = layerNum.ToString();
        // The requirement turns red when the player's god-head level is below it; an empty color
        // string leaves the label's default color.
        string shenGeColor = Global.Data.roleData.GodHeadLevel < vo.NeedShenGeLevel ? UIConst.Color_Str_Red : string.Empty;
        shenGeLb.text = string.Format(TMLocalization.Get("STR_SHENGEJIE313"),shenGeColor, vo.NeedShenGeLevel);
        MonsterVO bossVo = ConfigVO<MonsterVO>.Instance.GetData(vo.BossId);
        if (bossVo != null)
        {
            bossNameLb.text = bossVo.SName;
        }
        // Combat power below the floor's requirement is colored red in the same way.
        string cFoColor= Global.Data.roleData.CombatForce < vo.ComZhanLi ? UIConst.Color_Str_Red : string.Empty;
        fightNumberLb.text = string.Format(TMLocalization.Get("STR_ZHANLI314"), cFoColor, vo.ComZhanLi);
        // The grid is cleared on each refresh so icons from the previous floor do not remain.
        gridTr.Clear();

        if (showAward) {
            bool gray = ss == StageState.Passed;
            // AwardGoods holds '|'-separated entries, each optionally prefixed by a flag name and
            // SYMBLE_FLAG. A flagged entry that does not split into exactly two parts keeps an
            // empty goods string and adds nothing.
            string[] rewardGoodsArr = vo.AwardGoods.Split('|');
            for (int i = 0; i < rewardGoodsArr.Length; i++)
            {
                GoodsIcon.GoodsFlagType flagType = GoodsIcon.GoodsFlagType.None;
                string goodDataStr = string.Empty;
                if (rewardGoodsArr[i].Contains(SYMBLE_FLAG.ToString()))
                {
                    var flagNGood = rewardGoodsArr[i].Split(SYMBLE_FLAG);
                    if (flagNGood.Length == 2)
                    {
                        RewardGoodsFlagDic.TryGetValue(flagNGood[0], out flagType);
                        goodDataStr = flagNGood[1];
                    }
                }
                else
                {
                    flagType = GoodsIcon.GoodsFlagType.None;
                    goodDataStr = rewardGoodsArr[i];
                }

                // Passed floors show only flagged reward entries, and other floors show only
                // unflagged ones; && binds tighter than ||, so the two cases are tested
                // separately.
                if (gray && flagType != GoodsIcon.GoodsFlagType.None || !gray && flagType == GoodsIcon.GoodsFlagType.None)
                    continue;

                if (!string.IsNullOrEmpty(goodDataStr))
                {
                    var goodData = UIHelper.ParseRewardGoodsList(goodDataStr);

                    for (int j = 0; j < goodData.Count; j++)
                    {
                        GoodsIcon icon = GetGoodsIcon(goodData[j]);
                        icon.SetPartent(gridTr.transform);
                        icon.flagType = flagType;
                        // Reward icons are scaled to 70% to fit the panel grid.
                        icon.transform.localScale = 0.7f * Vector3.one;
                        icon.OnMouseButtonUp = (e) => { TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData); };
                    }
                }
            }
            // Lays out the icons again after they are all added.
            gridTr.Reposition();
        }
    }
    #endregion
}
