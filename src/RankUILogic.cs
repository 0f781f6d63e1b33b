/*
 * Drives a full-screen leaderboard window. Opening loads the rank layout, and InitializeComponent
 * binds the widgets, wires the clicks and asks the subclass for rank data. Incoming PaiHangData is
 * sorted by the subclass and fed to a recycling XWrapContent list, whose callback fills each
 * visible row. Row transforms are tracked by role ID in rankDir, so admire buttons can be hidden
 * later without rebuilding the list. Selecting a row records its role ID and rank and requests
 * that role's details; RefreshModel, called with the role data, then shows a 3D model. The
 * selected rank and scroll state can be saved and restored through IRecoverable.
 */
using AldaRix;
using AldaRix.Common;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Msdk;
using Server;
using Server.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class RankUILogic : TMUIBase, IRecoverable
{
    /// <summary>
    /// Saved view state. selectRank is the 1-based rank of the selected row and scrollContextData
    /// is the scroll view's own saved state; barVal is filled only by the ContextData getter.
    /// </summary>
    public class UIRankContextData : ContextDataBase
    {
        public float barVal;
        public int selectRank;
        public ContextDataBase scrollContextData;
    }
    /// <summary>
    /// Per-row wrapper handed to the wrap list. rank is the 1-based position after sorting, and
    /// animEnable is cleared once the row's entry tween has played, so a recycled row does not
    /// replay it.
    /// </summary>
    public class PaiHangRankItemUIData
    {
        public PaiHangItemData itemData;
        public int rank;
        public bool animEnable;
    }
    const string chongbaiBtn = "chongbaiBtn";
    const string playerDetail = "playerDetail";
	const string chongbaiMine = "chongbaiMine";
	const string chongbaiTheirs = "chongbaiTheirs";
	const string myrank = "myrank";
	const string RefreshRule = "RefreshRule";
	const string item = "item";
	const string RenWuModel = "RenWuModel";
    const string ChiangBangModel = "ChiangBangModel";
    const string ShengHuiModel = "ShengHuiModel";
    const string LeftFlowerUI = "LeftFlowerUI";
	const string Grid = "Grid";
    const string n_norank = "norank";
    const string n_NoInfoObj = "NoInfoObj";
    const string n_ShareBtn = "ShareBtn";

    protected const string n_NoInfoLb = "NoInfoLb";
    protected const string n_bg = "bg";
    protected const string n_flowerLb = "flowerLb";

	/// <summary>
	/// Cap on the player's own admire count; only rows ranked 1 to 10 ever get an admire button.
	/// </summary>
	public const int MAX_CHONGBAI = 10; 
    const string n_rankicon = "rankicon";
    const string n_playername = "playername";
    const string n_WrapLabel = "WrapLabel";
    const string n_ranknum = "ranknum";
    const string n_hasChongBai = "hasChongBai";
    const string n_isme = "isme";
    const string n_icon = "icon";
    const string n_profession = "profession";
	protected const string n_zhanMengLb = "zhanMengLb";

    /// <summary>
    /// Set on every Open and exposed through Inst; Close does not clear it.
    /// </summary>
    private static RankUILogic m_inst;
	private TMButton m_chongbaiBtn;
    UISprite m_playerDetail;
	private UILabel m_chongbaiMine;
	private UILabel m_chongbaiTheirs;
	private UILabel m_myrank;
	private UILabel m_RefreshRule;

    protected UILabel m_NoInfoLb;
    protected ShowNetImage m_bg;
    protected UILabel m_flowerLb;
    GameObject m_item;
	GameObject m_RenWuModel;
    GameObject m_ChiangBangModel;
    GameObject m_ShengHuiModel;
    protected GameObject m_LeftFlowerUI;
    private UIGrid m_Grid;
    GameObject m_norank;
    GameObject m_NoInfoObj;
    TMButton m_ShareBtn;

    PaiHangData m_Data;

    /// <summary>
    /// Role targeted by the shared admire button and the detail click; written only by
    /// SetSelectItem.
    /// </summary>
    int _currentSelecetedRoleID;
    protected Modal3DShow renWuModalShow;
    protected Modal3DShow chiBangModalShow;
    protected Modal3DShow shengHuiModalShow;
    /// <summary>
    /// Maps a role ID to the row transform last bound to it. Open recreates it and Close sets it to
    /// null, so every reader checks for null.
    /// </summary>
    Dictionary<int, Transform> rankDir = new Dictionary<int, Transform>();
    /// <summary>
    /// 1-based; it starts at 1 so the first row shows as toggled before any click.
    /// </summary>
    int _currentSelectRank = 1;

    /// <summary>
    /// Filled by LoadContext or the ContextData setter and read only by the recovery coroutine.
    /// </summary>
    UIRankContextData m_ContextData;

	
	protected RankUILogic()
    { }
    public static RankUILogic Inst
    {
        get { return m_inst; }
    }
	protected UILabel ChongBaiTheirs
	{
		get { return m_chongbaiTheirs; }
	}
	protected UILabel ChongBaiMine
	{
		get { return m_chongbaiMine; }
	}
	protected TMButton ChongBaiBtn
	{
		get { return m_chongbaiBtn; }
	}
    /// <summary>
    /// SortListItem must reorder data.PaiHangList itself, because ranks are taken from list
    /// positions afterwards; the two item-text hooks fill each row's WrapLabel.
    /// </summary>
    protected abstract void RequestRankData(); // 请求数据
    protected abstract string GetRefreshRuleStr(); // 获取刷新规则
    protected abstract string GetItemContent(PaiHangItemData data); // 获取列表项显示信息
    protected abstract string GetItemContentTitle(PaiHangItemData data); // 获取列表项显示title
    protected abstract void SortListItem(PaiHangData data); // 排序 
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.NONE;
    }
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }
    protected override void OnUILoadFinish(bool bSuccess)
    {

    }
    /// <summary>
    /// Widgets are bound first because RefreshChongBai and InitUIEvent use them, and the data
    /// request goes out only after the click handlers and labels exist. The shared admire button is
    /// enabled only below the cap: a count of 9 enables it, 10 disables it.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
		m_chongbaiBtn = GetTMButton(chongbaiBtn);
        m_playerDetail = GetSprite(playerDetail);
		m_chongbaiMine = GetLabel(chongbaiMine);
		m_chongbaiTheirs = GetLabel(chongbaiTheirs);
		m_myrank = GetLabel(myrank);
		m_RefreshRule = GetLabel(RefreshRule);
		m_item = GetGameObject(item);
		m_RenWuModel = GetGameObject(RenWuModel);
        m_ChiangBangModel = GetGameObject(ChiangBangModel);
        m_ShengHuiModel = GetGameObject(ShengHuiModel);
        m_LeftFlowerUI = GetGameObject(LeftFlowerUI);
        m_Grid = GetGrid(Grid);
        m_norank = GetGameObject(n_norank);
        m_NoInfoObj = GetGameObject(n_NoInfoObj);
        m_ShareBtn = GetTMButton(n_ShareBtn);

        m_NoInfoLb = GetLabel(n_NoInfoLb);
        m_bg = GetNetImage(n_bg);
        m_flowerLb = GetLabel(n_flowerLb);

        renWuModalShow = m_RenWuModel.GetComponent<Modal3DShow>();
        chiBangModalShow = m_ChiangBangModel.GetComponent<Modal3DShow>();
        shengHuiModalShow = m_ShengHuiModel.GetComponent<Modal3DShow>();
        RefreshChongBai();
        m_chongbaiBtn.isEnabled = AldaRix.GameEngine.Logic.Global.Data.roleData.AdorationCount < RankUILogic.MAX_CHONGBAI;
        m_RefreshRule.text = GetRefreshRuleStr();
        InitUIEvent();
        RequestRankData();
        RefreshStaticInfo();
        NetAtlasManagerEx.SetAtlasAndSprite(m_norank, "local_Atlas", "WeiShangBang");
        m_norank.transform.localPosition = new Vector3(205.0f, 10.0f, 0.0f);
    }

    /// <summary>
    /// Default static setup hides the flower widgets and sets the background image; each widget is
    /// null-checked before use, and subclasses may override this.
    /// </summary>
    protected virtual void RefreshStaticInfo()
    {
        if(m_LeftFlowerUI!=null)
        {
            m_LeftFlowerUI.SetActive(false);
        }
        if (m_flowerLb != null)
        {
            m_flowerLb.gameObject.SetActive(false);
        }
        if (m_bg != null)
        {
            m_bg.URL = "NetImages/GameRes/MU2ImagesNew/Rank/PaiHanGPeiTu.png";
        }
    }
    /// <summary>
    /// Positions the admire button found under the item template m_item.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        GetTMButton(chongbaiBtn, m_item).transform.localPosition = new Vector3(212, 20, 0);
    }

    /// <summary>
    /// Text shown when the rank list is empty; subclasses may override it.
    /// </summary>
    protected virtual string GetNoRankInfoStr() {
        return TMLocalization.Get("STR_MUQIANWUSHANGBANGXIN886");
    }

    /// <summary>
    /// Shows the own admire count as "used/10". At or above the cap it always shows "10/10" in
    /// grey, so a count of 12 gives "[8e8e8f]10/10", and it hides the admire button on every
    /// tracked row. Below the cap it only sets the text and does not re-show any button.
    /// </summary>
    void RefreshChongBai()
    {
        if (AldaRix.GameEngine.Logic.Global.Data.roleData.AdorationCount >= MAX_CHONGBAI) {
            m_chongbaiMine.text = "[8e8e8f]" + MAX_CHONGBAI + "/" + MAX_CHONGBAI;
            SetAllChongBaiBtnActive(false);
        }
        else {
            m_chongbaiMine.text = AldaRix.GameEngine.Logic.Global.Data.roleData.AdorationCount + "/" + MAX_CHONGBAI;
        }
    }
	/// <summary>
	/// Closes an already-open instance before reopening. Close nulls rankDir, which is why rankDir
	/// is checked and rebuilt again afterwards, before base.Open.
	/// </summary>
	public override void Open()
	{
        m_inst = this;
        rankDir = new Dictionary<int, Transform>();
		m_bIsFullScreenUI = true;
		if(isOpen()) 
		{
			Close();
		}

		if (rankDir == null)
		{
			rankDir = new Dictionary<int, Transform>();
		}
		base.Open();
		
		LoadUIByPath(UIConst.UI_RANK_PATH);
		OpenForm();
		TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Mainmenu_OpenRank", 1f, 0f, false);
	}

    /// <summary>
    /// Both shared controls act on _currentSelecetedRoleID, so they follow the currently selected
    /// row.
    /// </summary>
    void InitUIEvent()
    {
        m_chongbaiBtn.MouseLeftButtonUp = ReqestChongBai;
        UIEventListener.Get(m_playerDetail.gameObject).onClick = RequestLookOther;
    }

    /// <summary>
    /// Applies counts from the server: the selected player's admired count goes to the "admired by"
    /// label, and the own count is stored in role data. For example, a count of 10 gives leftCount
    /// 0, which disables the shared button, and RefreshChongBai hides the row buttons.
    /// </summary>
    public void RefreshChongInfo(int _beiAdmireCount, int _myAdmireCount )
    {
        AldaRix.GameEngine.Logic.Global.Data.roleData.AdorationCount = _myAdmireCount;
        m_chongbaiTheirs.text = string.Format(TMLocalization.Get("STR_BEICHONGBAICISHU6620"), _beiAdmireCount.ToString());
        int leftCount = MAX_CHONGBAI - _myAdmireCount;//我还剩下多少次崇拜机会
        RefreshChongBai();
        if (leftCount <= 0)
        {
            m_chongbaiBtn.isEnabled = false;
        }
    }
    public void RequestLookOther(GameObject obj)
    {
        ITopListUI.instance.RequestLookOther(_currentSelecetedRoleID);
    }
    public void ReqestChongBai(GameObject obj)
    {
        ITopListUI.instance.ReqestChongBai(_currentSelecetedRoleID);
    }
    /// <summary>
    /// Entry point for arriving rank data; null is ignored. It updates the own rank, then builds
    /// the list (which stores m_Data and selects a row), then refreshes the admire count so row
    /// buttons are hidden if the cap is reached.
    /// </summary>
    public void RefreshRankInfo(PaiHangData _data)
    {
        if (_data == null) return;

        //更新自己排名
        RefreshMyRankNum((ITopListUI.RankType)_data.PaiHangType);
        InitItemList(_data);
        RefreshChongBai();
    }

    /// <summary>
    /// A rank of 0 or less, or no ITopListUI instance, means unranked: the rank label is emptied
    /// and the "not ranked" sprite is shown. The admire button gets the same position in both
    /// cases.
    /// </summary>
    private void RefreshMyRankNum(ITopListUI.RankType _type)
    {
        int rankNum = 0;
        if (ITopListUI.instance != null)
        {
            rankNum = ITopListUI.instance.GetSelfRankNum(_type);
        }

        if (rankNum > 0)
        {
            m_myrank.text = rankNum.ToString();
            m_norank.SetActive(false);
            m_chongbaiBtn.gameObject.transform.localPosition = new Vector3(-90, -305, 0);
        }else
        {
            m_myrank.text = string.Empty;
            m_norank.SetActive(true);
            m_chongbaiBtn.gameObject.transform.localPosition = new Vector3(-90, -305, 0);
        }
    }

    /// <summary>
    /// A null or empty list hides the "admired by" panel and the detail sprite and shows the
    /// no-info message; no selection is made and m_Data keeps its previous value. Otherwise the
    /// data is sorted and stored, and one wrapper per entry is built with rank = index + 1.
    /// </summary>
    void InitItemList(PaiHangData data) {
        if (data.PaiHangList == null || data.PaiHangList.Count == 0)
        {
            m_chongbaiTheirs.transform.parent.gameObject.SetActive(false);
            m_playerDetail.gameObject.SetActive(false);
            m_NoInfoObj.SetActive(true);
            m_NoInfoLb.text = GetNoRankInfoStr();
        }
        else {
            m_chongbaiTheirs.transform.parent.gameObject.SetActive(true);
            m_playerDetail.gameObject.SetActive(true);
            m_NoInfoObj.SetActive(false);
            // 排序
            SortListItem(data);

            m_Data = data;
            //此参数为true 表示在被从滚动面板还原时，
            //必须先将选中项置为当前索引项
            bool recoverEnable = false;
            bool animEnable = !recoverEnable; /*用于第一次打开时播放动画的 flag*/

            #region 优化创建列表及初始化列表逻辑
            var listData = new ListView<PaiHangRankItemUIData>();
            for (int i = 0; i < data.PaiHangList.Count; ++i)
            {
                var d = new PaiHangRankItemUIData()
                {
                    itemData = data.PaiHangList[i],
                    rank = i + 1,
                    animEnable = animEnable,
                };

                listData.Add(d);
            }

            var xWrapCom = m_Grid.GetComponent<XWrapContent>();
            // Called by the wrap list whenever a row object is bound to a data item. Ranks 1 to 5
            // play the entry scale tween once with a staggered delay: rank 3 gives index 2 and a
            // delay of 0.3 + 0.2 = 0.5 s. Other rows, and rows that already played, jump straight
            // to the end state.
            xWrapCom.RefreshDataDel = (item, e) =>
            {
                var d = e as PaiHangRankItemUIData;
                // Expects the row's first child to carry a TweenScale.
                var tween = item.transform.GetChild(0).GetComponent<TweenScale>();

                var itemIdx = d.rank - 1;

                if (itemIdx < 5 && d.animEnable)
                {
                    tween.delay = 0.3f + itemIdx * 0.1f;
                    tween.PlayForward();
                    d.animEnable = false;
                }
                else
                {
                    tween.ResetToEnd();
                }
                InitItemInfo(item.transform, d);
            };
            xWrapCom.InitItemData(listData);

            var sv = m_Grid.transform.parent.GetComponent<UIScrollView>();
            if (recoverEnable)
            {
                StartCoroutine(YieldToRecover(m_ContextData, sv, listData), "RankUILogic_YieldToRecover", false);
            }
            else
            {
                // Selects rank 1 by default; the list cannot be empty in this branch.
                SetSelectItem(listData[0].itemData, listData[0].rank);
            }

            #endregion
        }
    }

    /// <summary>
    /// Waits 0.5 s plus two frames so the wrap list has laid out its rows. Then selectRank is
    /// turned into an index: selectRank 4 gives index 3, which is selected only if the list has at
    /// least 4 items. The scroll view's state is restored afterwards.
    /// </summary>
    IEnumerator YieldToRecover(UIRankContextData context, UIScrollView sv, ListView<PaiHangRankItemUIData> rankDataListView)
    {
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        int defaultSelectIdx = 0;

        if (context != null)
        {
            defaultSelectIdx = context.selectRank - 1;
            if ( defaultSelectIdx < rankDataListView.Count )
            {
                SetSelectItem(rankDataListView[defaultSelectIdx].itemData, rankDataListView[defaultSelectIdx].rank );
            }

            if (sv)
            {
                sv.LoadContext(context.scrollContextData);
            }
        }
    }

    /// <summary>
    /// The getter builds a fresh snapshot with the scrollbar value and the selected rank, but no
    /// scrollContextData. The setter only stores the value for the recovery path.
    /// </summary>
    public UIRankContextData ContextData
    {
        get
        {
            var sv = m_Grid.transform.parent.GetComponent<UIScrollView>();
            UIRankContextData ctx = new UIRankContextData();
            if (sv)
            {
                ctx.barVal = sv.verticalScrollBar.value;
            }
            ctx.selectRank = _currentSelectRank;

            return ctx;
        }

        set
        {
            m_ContextData = value;
        }
    }

    void InitItemInfo(Transform trans, PaiHangRankItemUIData data)
    {
        InitItemInfo(trans,data.rank,data.itemData);
    }

    /// <summary>
    /// Fills one recycled row and registers it in rankDir under the role ID, overwriting any
    /// earlier transform for that role.
    /// </summary>
    void InitItemInfo(Transform trans, int rank, PaiHangItemData data) {
        if (rankDir.ContainsKey(data.RoleID))
        {
            rankDir[data.RoleID] = trans;
        }
        else
        {
            rankDir.Add(data.RoleID,trans);
        }
        GameObject go = trans.gameObject;
        ShowNetImage _Icon = GetNetImage(n_icon, go);
        ShowNetImage _Profession = GetNetImage(n_profession, go);
        UILabel _Playername = GetLabel(n_playername, go);
        WrapLabel _WrapLabel = GetGameObject(n_WrapLabel, go).GetComponent<WrapLabel>();
        UILabel _RankNum = GetLabel(n_ranknum, go);
		UILabel _Zhanmeng = GetLabel(n_zhanMengLb, go);

        UISprite _RankIcon = GetSprite(n_rankicon, go);
        GameObject _IsMe = GetGameObject(n_isme, go);
        GameObject _HasChongBai = GetGameObject(n_hasChongBai, go);
        NetAtlasManagerEx.SetAtlasAndSprite(_HasChongBai, "local_Atlas", "PaiHang_YiChongBai");
        GameObject LunchFromCenter = GetGameObject("LunchFromCenterParent", go);
        UISprite QQVip = GetSprite("QQVip", go);
        UISprite TencentVedioVip = GetSprite("TencentVedioVip", go);
        UIGrid VipFlagGrid = GetGrid("VIPFlagGrid", go);
		

        // The row's own admire button targets this row's role rather than the shared selection.
        TMButton _Btn_Chongbai = GetTMButton(chongbaiBtn, go);
        // Zeroes the stored fetch time for the Admire ranking before sending the admire request.
        _Btn_Chongbai.MouseLeftButtonUp = (obj) =>
        {
            ITopListUI._lastRankDataTime[(int)ITopListUI.RankType.Admire] = 0;
            ITopListUI.instance.ReqestChongBai(data.RoleID);
        };
        bool _hasChongbai = ITopListUI.instance.CheckIsHaveAdmired(data.RoleID);
        bool _chongBaiMaxCount = (AldaRix.GameEngine.Logic.Global.Data.roleData.AdorationCount >= MAX_CHONGBAI);
		// The row button shows only if the role is not yet admired, the rank is 10 or better, and
		// the own count is under the cap, so rank 11 never gets one.
		_Btn_Chongbai.gameObject.SetActive(!_hasChongbai && rank <= MAX_CHONGBAI && !_chongBaiMaxCount);
        _HasChongBai.SetActive(_hasChongbai);
        _IsMe.SetActive(data.RoleID == AldaRix.GameEngine.Logic.Global.Data.RoleID);

        // The top three use medal sprites "PaiHang_MingCi_01" to "03"; rank 4 and below show the
        // number instead.
        if (rank < 4) {
            _RankNum.gameObject.SetActive(false);
            _RankIcon.gameObject.SetActive(true);
            _RankIcon.spriteName = "PaiHang_MingCi_0" + rank;
            _RankIcon.MakePixelPerfect();
        }
        else {
            _RankNum.gameObject.SetActive(true);
            _RankIcon.gameObject.SetActive(false);
            _RankNum.text = rank.ToString();
        }

        //////////////////////////////////////////////////////////////////////////
        // 设置头像
		if(ShareManager.ShareOpen)
		{
			// A StartUpCenter value of 1 marks a player who launched from the game center; only
			// then is the launch badge component created.
			bool _isUserStartFromGameCenter = (data.StartUpCenter == 1);
			LunchFromCenter.SetActive(_isUserStartFromGameCenter);
			if(_isUserStartFromGameCenter)
			{
				LunchFromGameCenterComponent _lfcComponent = LunchFromGameCenterComponent.CreateInstance(LunchFromCenter);
				if(null != _lfcComponent)
				{
					_lfcComponent.Init(PlatSDKMgr.MsdkPlatform);
					_lfcComponent.size = LunchFromGameCenterComponent.ItemSize.Small;
					_lfcComponent.EnableClick = true;
					_lfcComponent.LunchFromCenter = true;
				}
			}

			// On QQ, QQVip values 1 and 2 pick different badge sprites and any other value hides
			// the badge. On Weixin the badge appears only for game-center launches. Other
			// platforms always hide it.
			switch (PlatSDKMgr.MsdkPlatform)
			{
			case ePlatform.ePlatform_QQ:
				switch (data.QQVip)
				{
				case 1://黄Q
					{
						QQVip.gameObject.SetActive(true);
						QQVip.spriteName = "TouXiang_SQ";
						QQVip.MakePixelPerfect();
						break;
					}
				case 2://超Q
					{
						QQVip.gameObject.SetActive(true);
						QQVip.spriteName = "TouXiang_CJ";
						QQVip.MakePixelPerfect();
						break;
					}
				default:
					QQVip.gameObject.SetActive(false);
					break;
				}
				break;
			case ePlatform.ePlatform_Weixin:
				if (_isUserStartFromGameCenter)
				{
					QQVip.gameObject.SetActive(true);
					QQVip.spriteName = "TouXiang_WX";
					QQVip.MakePixelPerfect();
				}
				else
				{
					QQVip.gameObject.SetActive(false);
				}
				break;
			default:
				QQVip.gameObject.SetActive(false);
				break;
			}
			// The video badge needs both the flag value 1 and ShareManager.TecentVideoOpen.
			if (data.TencentVedioVip == 1)
			{
				TencentVedioVip.gameObject.SetActive(ShareManager.TecentVideoOpen);
			}
			else
			{
				TencentVedioVip.gameObject.SetActive(false);
			}

			// Badges were toggled above, so the grid is told to reflow its flags.
			if (VipFlagGrid)
			{
				VipFlagGrid.repositionNow = true;
			}
		}
        
        if (_Profession != null) {
            _Profession.ShowImage(TouXianUILogic.GetZhiYeTitleTextureName(data.Occupation, data.ZhuanZhiLevel));
        }
        // Names containing "StrConfig" are localization keys; the translated text replaces the
        // name in the data object itself.
        if (data.RoleName.Contains("StrConfig"))
        {
            data.RoleName = TMLocalization.Get(data.RoleName);
        }

        if (m_Data != null)
        {
            // 跨服天梯 显示跨服的服名
            if (m_Data.PaiHangType == (int)ITopListUI.RankType.KuaFuTianTi)
            {
                if (AldaRix.GameEngine.Logic.Global.Data.ServerData != null)
                {
                    AldaRix.GameEngine.Logic.Global.Data.ServerData.GetServerInfo(data.ServerID);
                }
                if (data.ServerID != AldaRix.GameEngine.Logic.Global.Data.roleData.ZoneID)
                {
                    if (PlatSDKMgr.MsdkPlatform == ePlatform.ePlatform_QQ)
                    {
                        _Playername.text = "[7ae47a][Q" + data.ServerID + "][-] " + data.RoleName;
                    }
                    else if (PlatSDKMgr.MsdkPlatform == ePlatform.ePlatform_Weixin)
                    {
                        _Playername.text = "[7ae47a][W" + data.ServerID + "][-] " + data.RoleName;
                    }
                    else
                    {
                        _Playername.text = "[7ae47a][Y" + data.ServerID + "][-] " + data.RoleName;
                    }
                }
                else
                {
                    _Playername.text = data.RoleName;
                }
                _Btn_Chongbai.gameObject.SetActive(false);
            }
            else
            {
                _Playername.text = data.RoleName;
            }
        }
        else
        {
            _Playername.text = data.RoleName;
        }

        if (_Icon != null) {
            SetHeadIconTex(_Icon.gameObject, AldaRix.GameEngine.Logic.Global.CalcOriginalOccupationID(data.Occupation), data.openid, data.headIconURL);
        }
        _WrapLabel.lb1.text = GetItemContentTitle(data);
        _WrapLabel.lb2.text = GetItemContent(data);
        _WrapLabel.Execute();

        // The closure captures this binding's data and rank; it is reassigned every time the row
        // is rebound.
        UIEventListener.Get(trans.gameObject).onClick = delegate(GameObject obj) {
            SetSelectItem(data, rank);
        };
        // Recycled rows recompute their toggle, so the highlight follows the selected rank rather
        // than the row object.
        var selector = trans.GetComponent<UIToggle>();
        if (selector) selector.Set(_currentSelectRank == rank);

		// Shows the guild name, or the localized "none" text when it is null or empty.
		_Zhanmeng.text = String.Format(TMLocalization.Get("STR_ZHANMENG6621"), (string.IsNullOrEmpty(data.FactionName) ? TMLocalization.Get("STR_Common_None") : data.FactionName));
    }


    /// <summary>
    /// Records the selection. The cross-server ladder asks the game for the role by role ID and
    /// server ID; every other ranking asks ITopListUI. Other rows' toggles are not touched here.
    /// </summary>
    void SetSelectItem(PaiHangItemData data ,int rank)
    {
        _currentSelecetedRoleID = data.RoleID;
        _currentSelectRank = rank;
        if (m_Data != null && m_Data.PaiHangType == (int)ITopListUI.RankType.KuaFuTianTi)
        {
            GameInstance.Game.RankGetOtherInfo(data.RoleID, data.ServerID);
        }
        else
        {
            ITopListUI.instance.GetRoleData(data.RoleID);
        }
    }

    /// <summary>
    /// Walks every tracked row and skips rows without an admire button.
    /// </summary>
    public void SetAllChongBaiBtnActive(bool active)
    {
        if (rankDir != null)
        {
            foreach (var item in rankDir)
            {
                TMButton _Btn_Chongbai = GetTMButton(chongbaiBtn, item.Value.gameObject);
                if(_Btn_Chongbai!=null)
                    _Btn_Chongbai.gameObject.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Null data is ignored. Otherwise the admired-count label is updated before the model is
    /// redrawn.
    /// </summary>
    public void RefreshModel(RoleData4Selector _data)
    {
        if (_data == null) return;
        m_chongbaiTheirs.text = string.Format(TMLocalization.Get("STR_BEICHONGBAICISHU6620"), _data.AdmiredCount.ToString());

        RefreshShowModel(_data);
    }
    /// <summary>
    /// Clears the person model's children, shows only the person view, and builds MyShieldData once
    /// from a "level|star" string, so "5|3" gives Level 5 and Star 3. With fewer than two parts,
    /// Level and Star stay unset.
    /// </summary>
    protected virtual void RefreshShowModel(RoleData4Selector _data)
    {
        if (null != renWuModalShow)
        {
            renWuModalShow.ClearAllChildren();
            int _childCount = renWuModalShow.transform.childCount;
            for (int i = 0; i < _childCount; ++i)
            {
                UnityEngine.Object.Destroy(renWuModalShow.transform.GetChild(i).gameObject);
            }
        }
        int luolanFashionsWingsID = AldaRix.GameEngine.Logic.Global.GetLuolanFashionWingID(_data.FashionWingsID);

        if (renWuModalShow != null)
        {
            renWuModalShow.gameObject.SetActive(true);
        }
        chiBangModalShow.gameObject.SetActive(false);
        shengHuiModalShow.gameObject.SetActive(false);
        if (_data.MyShieldData == null && _data.ShieldData != null)
        {
            _data.MyShieldData = new ShieldData();
            _data.MyShieldData.IsOpen = true;
            _data.MyShieldData.IsEquip = true;
            string[] values = _data.ShieldData.Split('|');
            if (values != null && values.Length > 1)
            {
                int.TryParse(values[0], out _data.MyShieldData.Level);
                int.TryParse(values[1], out _data.MyShieldData.Star);
            }
        }
        if (renWuModalShow != null)
            UIHelper.LoadUISceneRoleRes(renWuModalShow, _data.RoleID, _data.Occupation, _data.RoleSex, _data.RoleName, _data.GoodsDataList, null, _data.MyWingData, _data.MyShieldData, _data.RoleEquipDataDic, 1.8f,
                    luolanFashionsWingsID, null, new Vector3(-2.0f, 5.1f, -17.6f), new Vector3(0f, 180f, 0f), _data.HunQiSuit, _data.PKPoint, _data.surfaceList);
    }

    //判断是什么职业
    public static string GetJobStrByInt(int _Ocu)
    {
        // Occupations 0 to 3 map to their own icons; any other value falls back to the icon for 0.
        if (_Ocu == 0)
        {
            return "NetImages/GameRes/MU2ImagesNew/Occupation/Icon/HuiBiao_ZhanShi.png";
        }
        else if (_Ocu == 1)
        {
            return "NetImages/GameRes/MU2ImagesNew/Occupation/Icon/HuiBiao_FaShi.png";
        }
        else if (_Ocu == 2)
        {
            return "NetImages/GameRes/MU2ImagesNew/Occupation/Icon/HuiBiao_GongShou.png";
        }
        else if (_Ocu == 3)
        {
            return "NetImages/GameRes/MU2ImagesNew/Occupation/Icon/HuiBiao_ShengDaoShi.png";
        }
        return "NetImages/GameRes/MU2ImagesNew/Occupation/Icon/HuiBiao_ZhanShi.png";
    }

    /// <summary>
    /// Called after admiring a role: marks that role's row as admired and hides its button. A role
    /// without a tracked row is a no-op.
    /// </summary>
    public void RefreshChongBai(int roleId)
    {
        Transform trans;
        if (rankDir != null)
        {
            if(rankDir.TryGetValue(roleId,out trans))
            {
                GetGameObject(n_hasChongBai, trans.gameObject).SetActive(true);
                TMButton _Btn_Chongbai = GetTMButton(chongbaiBtn, trans.gameObject);
                _Btn_Chongbai.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears and nulls rankDir, so Open must rebuild it before rows are bound again.
    /// </summary>
    public override void Close()
    {
        if (rankDir != null)
        {
            rankDir.Clear();
        }
        rankDir = null;
        if (aTmUIPanel) aTmUIPanel.StopAllCoroutines();  // 为防止上一界面窗口调用，在此移除
        base.Close();
    }
    #region interface
    /// <summary>
    /// Finds the scroll view among the grid's parents and saves its state together with the
    /// selected rank; barVal is left unset.
    /// </summary>
    public ContextDataBase SaveContext()
    {
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(m_Grid.gameObject);
        UIRankContextData ctx = new UIRankContextData()
        {
            scrollContextData = scrollView.SaveContext(),
            selectRank = _currentSelectRank
        };

        return ctx;
    }

    /// <summary>
    /// A context of any other type becomes null, which the recovery coroutine treats as nothing to
    /// restore.
    /// </summary>
    public void LoadContext(ContextDataBase context)
    {
        m_ContextData = context as UIRankContextData;
    }
    #endregion
}
