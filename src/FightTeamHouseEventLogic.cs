/*
 * Drives the FightTeamHouse window: it binds widgets and click handlers, fills the BangHui detail
 * panel, shows a filterable event list grouped by date, runs the daily fuli and weekly FenHong
 * countdowns, and manages the QQ or WeChat group binding. OnUILoadFinish asks the server for the
 * BangHui detail and an event page. Their replies arrive through RefreshZhanMengInfo and
 * DisplayEventList, which fill the panels and then call InitFenHongState and
 * ProcessPlateformGroup. MyBangHuiDetailData is state shared by the handlers, the per-second
 * Update timer and the MSDK callbacks, and many handlers return early while it is null.
 * GetComponent runs from InitializeComponent after sdkType is set and subscribes the MSDK events,
 * which Close removes again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.UIEngine;
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.Common;
using Msdk;
using AldaRix.GameFramework.Logic;

public class FightTeamHouseEventLogic : TMUIBase
{		
	#region 常量部分
	/// <summary>
	/// Upper bound on bulletin length. It is the input's characterLimit and the base of the
	/// remaining-characters counter, and OnSubmitGongGaoInput checks it again before the text goes
	/// to the word filter.
	/// </summary>
	public const int MaxSwearWords = 80;
	
	/// <summary>
	/// Each string below is the name of a child object in the loaded prefab. GetComponent looks
	/// these names up, some of them under a panel parent such as m_Left, m_Right, m_CreateWeiXin or
	/// m_TeamSword, so renaming a prefab node means changing the matching constant.
	/// </summary>
	protected const string n_SendBtn			= "SendBtn";
	protected const string n_CancelSwearBtn		= "CancelSwearBtn";
	protected const string n_CloseSwearBtn		= "CloseSwearBtn";
	protected const string n_SwearLeftNum		= "SwearLeftNum";
	protected const string n_TextInPut			= "TextInPut";
	
	protected const string n_CreateWXBtn		= "CreateWXBtn";
	protected const string n_CloseWeiXinBg		= "CloseWeiXinBg";
	protected const string n_LeftNum			= "LeftNum";
	protected const string n_WeiXinInput		= "WeiXinInput";

	protected const string ZhanMengHome			= "ZhanMengHome";
	protected const string LeftSprite			= "LeftSprite";
	protected const string WangZheZhanChang		= "WangZheZhanChang";
	protected const string zhanmengpaimai		= "zhanmengpaimai";
	protected const string Store				= "Store";
	protected const string name					= "name";
	protected const string level				= "level";
	protected const string Left					= "Left";
	protected const string Center				= "Center";
	protected const string Right				= "Right";
	private const string CreateWeiXin			= "CreateWeiXin";
	private const string ZhanMengFuLiTiShi		= "ZhanMengFuLiTiShi";
	private const string FenHongLeftTimeLabel	= "FenHongLeftTimeLabel";
	private const string ZhanMengFenHongTiShi	= "ZhanMengFenHongTiShi";
	private const string ZhanMengRedBagTiShi	= "ZhanMengRedBagTiShi";
	private const string FenHongIconBtn			= "FenHongIconBtn";
	private const string RedBagIconBtn			= "RedBagIconBtn";
	
	protected const string TeamSword			= "TeamSword";
	
	protected const string ChengJiuToggle		= "ChengJiuToggle";
	protected const string QiangHuaToggle		= "QiangHuaToggle";
	protected const string BaoShiToggle			= "BaoShiToggle";
	protected const string JuanXianToggle		= "JuanXianToggle";
	protected const string PetToggle			= "PetToggle";
	protected const string InfoItem				= "InfoItem";
	protected const string EventTable			= "EventTable";
	
	private const string OtherRole				= "OtherRole";
	private const string ShowRoleAttributeBtn	= "ShowRoleAttributeBtn";
	private const string SiLiangBtn				= "SiLiangBtn";
	private const string ZuDuiBtn				= "ZuDuiBtn";
	private const string AddFriendBtn			= "AddFriendBtn";
	private const string OtherRoleClose			= "OtherRoleClose";
	
	protected const string TimeLabel			= "TimeLabel";
	
	protected const string EditGongGaoBtn		= "EditGongGaoBtn";
	protected const string GongGao_Input		= "GongGao_Input";
	
	protected const string MengZhu				= "MengZhu";
	protected const string ID					= "ID";
	
	protected const string ZhanMengMember		= "ZhanMengMember";
	protected const string MemberCount			= "MemberCount";
	protected const string MemberCoin			= "MemberCoin";
	protected const string WeekCoin				= "WeekCoin";
	protected const string WeiHuCoin			= "WeiHuCoin";
	protected const string LevelUpCost			= "LevelUpCost";
	
	protected const string WeChat				= "WeChat";
	protected const string MemberHelperBtn		= "MemberHelperBtn";
	protected const string LevelUpBtn			= "LevelUpBtn";
	protected const string CreateBtn			= "CreateBtn";
	protected const string EnemyDetailBtn		= "EnemyDetailBtn";
	
	private const string HelpPanel				= "HelpPanel";
	private const string HelpLb					= "HelpLb";
	private const string Collider				= "Collider";
	private const string EnemyTeam				= "EnemyTeam";
	private const string FenHongLabel			= "FenHongLabel";
	private const string FenHongBtn				= "FenHongBtn";
    #endregion    
    #region 界面组件
	
	#region 发送消息界面
	protected TMButton m_SendBtn;
	protected TMButton m_CancelSwearBtn;
	protected TMButton m_CloseSwearBtn;
	protected UILabel m_SwearLeftNum;
	protected UIInput m_TextInPut;
	#endregion

	protected TMButton m_CreateWXBtn;
	protected UISprite m_CloseWeiXinBg;
	protected UILabel m_LeftNum;
	protected UIInput m_WeiXinInput;
	#region 主面板
	protected TMButton m_ZhanMengHome;
	protected UISprite m_LeftSprite;
	protected UISprite m_WangZheZhanChang;
	protected UISprite m_zhanmengpaimai;
	protected UISprite m_Store;
	protected UILabel m_name;
	protected UILabel m_level;
	protected GameObject m_Left;
	protected GameObject m_Center;
	protected GameObject m_Right;
	protected GameObject m_TeamSword;
	protected GameObject m_CreateWeiXin;
	private GameObject m_ZhanMengFuLiTiShi;
	protected UIToggle m_ChengJiuToggle;
	protected UIToggle m_QiangHuaToggle;
	protected UIToggle m_BaoShiToggle;
	protected UIToggle m_JuanXianToggle;
	protected UIToggle m_PetToggle;
	protected GameObject m_InfoItem;
	protected UITable m_EventTable;
	
	private GameObject m_OtherRole;
	private TMButton m_ShowRoleAttributeBtn;
	private TMButton m_SiLiangBtn;
	private TMButton m_ZuDuiBtn;
	private TMButton m_AddFriendBtn;
	private GameObject m_OtherRoleClose;
	
	private UILabel m_TimeLabel;
	
	private UILabel m_FenHongLeftTimeLabel;
	private GameObject m_ZhanMengFenHongTiShi;
	private GameObject m_ZhanMengRedBagTiShi;
	private TMButton m_FenHongIconBtn;
	private TMButton m_RedBagIconBtn;
	//Right
	private GameObject m_HelpPanel;
	private UILabel m_HelpLb;
	private TMButton m_Collider;
	protected TMButton m_CreateBtn;
	private TMButton m_EnemyDetailBtn;
	private UILabel m_FenHongLabel;
	private TMButton m_FenHongBtn;
	
	protected GameObject m_EditGongGaoBtn;
	protected GameObject m_GongGao_Input;
	
	protected GameObject m_MengZhu;
	protected GameObject m_ID;
	
	protected GameObject m_ZhanMengMember;
	protected GameObject m_MemberCount;
	protected GameObject m_MemberCoin;
	protected GameObject m_WeekCoin;
	protected GameObject m_WeiHuCoin;
	protected GameObject m_LevelUpCost;
	
	protected GameObject m_WeChat;
	protected GameObject m_MemberHelperBtn;
	protected GameObject m_LevelUpBtn;
	private GameObject m_EnemyTeam;
	#endregion
    #endregion 
    #region 界面逻辑
    #region 字段
	/// <summary>
	/// Toggle groups, stored as EventToggleType ints, whose events are currently shown.
	/// GetComponent fills it with all five, SetEvent adds or removes one, and AddZhanMengEvent
	/// skips any mapped event whose group is missing.
	/// </summary>
	private List<int> eventSuit = new List<int>();
	/// <summary>
	/// Target of the OtherRole popup. ShowRoleInfo sets it and ClickBtnFun reads it; -1 with an
	/// empty ShowName means no target, which is what closing the popup restores.
	/// </summary>
	private int RoleID = -1;
	private string ShowName = string.Empty;
	private int teamID = -1;

    /// <summary>
    /// Set in OnUILoadFinish and cleared in Close, so outside code can reach the open window and
    /// sees null once it has closed.
    /// </summary>
    public static FightTeamHouseEventLogic Instance = null;
	/// <summary>
	/// Static, so the group name typed for WeChat group creation is still available when
	/// OnQueryGroupInfoNotify needs it and the input field has been emptied.
	/// </summary>
	private static string mWXGroupName = string.Empty;
	private DictionaryView<int, BangHuiShenJiVO> DicBH = null;
	/// <summary>
	/// Latest BangHui detail from RefreshZhanMengInfo. The group and FenHong code writes back into
	/// it (PlateformGroup, ShareStatus, ShareMoneyNum, DailyFuliState), so the UI can redraw
	/// without waiting for a new server reply.
	/// </summary>
	private BangHuiDetailData MyBangHuiDetailData = null;
	private BangHuiShiJianQueryList mBangHuiShiJianQueryList = null;
	private List<BangHuiShiJianData> zhanMengEventList = null;
	/// <summary>
	/// Seconds accumulated since the last countdown tick in Update.
	/// </summary>
	private float m_TimeDelta = 0f;
	/// <summary>
	/// Maps an event Type number to the EventToggleType group that controls it. For example, types
	/// 13 and 14 both map to 2 (BaoShi), so turning that toggle off hides both; types missing from
	/// this map are always shown.
	/// </summary>
	private DictionaryView<int, int> eventTypeDict = new DictionaryView<int, int> {{6, 0}, {8, 1}, {13, 2}, {14, 2}, {3, 3}, {11, 4}, {12, 4}};
	private Msdk.ePlatform sdkType;
	/// <summary>
	/// Page number sent with the event query. DisplayEventList advances it after each non-empty
	/// page and holds it at 9.
	/// </summary>
	private int CurrentPage = 0;
	private UILabel m_LeftTimeLable = null;
	private GameObject m_FuliLingQuEffect = null;
	/// <summary>
	/// Seconds left on the FenHong countdown; -1 means no countdown is running, and
	/// UpdateFenHongLeft treats that as idle.
	/// </summary>
	private long mFenHongLeftTime = -1L;
	/// <summary>
	/// Day last seen by ProcessFuliLingQuTime; when the current day differs, the daily fuli state
	/// is set back to claimable.
	/// </summary>
	private DateTime mFuliDate = Global.GetCorrectDateTime();
	/// <summary>
	/// Whether the current role is in the bound QQ or WeChat group. The query and join callbacks
	/// set it, it is reset when detail data arrives or on a successful unbind, and
	/// ProcessPlateformGroup reads it to choose between the join button and the joined label.
	/// </summary>
	private bool isJoinGroupRet = false;
	/// <summary>
	/// Holds the BangHuiShiJianData behind each event row object that GenerateEventGo creates.
	/// </summary>
	private DictionaryView<GameObject, BangHuiShiJianData> obj2Data = new DictionaryView<GameObject, BangHuiShiJianData>();
	#endregion
    #region 属性
    /// <summary>
    /// Date of the last date header added to the event table, in yyyy-MM-dd form. AddZhanMengEvent
    /// adds a header only when an event's date differs, so clearing this starts a fresh grouping.
    /// </summary>
    private string TimeStr = string.Empty;
    #endregion

    #region override 方法
    #region public override string GetPrefabPath()
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamHouse;
    }
    #endregion

    #region public override E_UIWindow_Level UIWindowLevel()
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }
    #endregion

    #region public override void Open()
    /// <summary>
    /// Reopening calls Close first, which removes the MSDK handlers and the activity tip callback
    /// before the UI is loaded and wired again.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (this.isOpen())
        {
            this.Close();
        }


        base.Open();
        this.LoadUIByPath(UIConst.UI_FightTeamHouseNew_PATH);
        this.OpenForm();
        this.LoadStaticInfo();
    }
    #endregion

    #region protected override void InitializeComponent(bool bSuccess)
    /// <summary>
    /// sdkType must be read before GetComponent runs, because GetComponent uses it to pick which
    /// MSDK events to subscribe. The fuli countdown label and the claim effect are taken as the
    /// first and second children of m_LeftSprite, so the prefab's child order matters. The create
    /// button is first shown only for BHZhiWu 1, and ShowCreateButton and later
    /// ProcessPlateformGroup may change it again.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
		sdkType = PlatSDKMgr.MsdkPlatform;
        base.InitializeComponent(bSuccess);
		this.GetComponent();
		m_ZhanMengFuLiTiShi = this.GetGameObject(ZhanMengFuLiTiShi);
		m_LeftTimeLable = this.m_LeftSprite.transform.GetChild( 0 ).GetComponent<UILabel>();
		m_FuliLingQuEffect = this.m_LeftSprite.transform.GetChild (1).gameObject;
		this.m_LeftTimeLable.text = string.Empty;
		this.m_CreateBtn.gameObject.SetActive(Global.Data.roleData.BHZhiWu == 1);
		this.ShowCreateButton();
    }
	/// <summary>
	/// Places the icons, the toggles and the event list clip region at fixed local coordinates. For
	/// en and ru, the coin sprites beside WeiHuCoin, MemberCoin and LevelUpCost move to x 85 or x
	/// 91.
	/// </summary>
	protected override void InitializeComponent_Local()
	{
		m_FenHongIconBtn.gameObject.transform.localPosition = new Vector3( -242f, -293f, 0f);
		m_RedBagIconBtn.gameObject.transform.localPosition = new Vector3( -402f, -293f, 0f);
		m_WangZheZhanChang.gameObject.transform.localPosition = new Vector3( 340f, -293f, 0f);
		m_zhanmengpaimai.gameObject.transform.localPosition = new Vector3( 490f, -293f, 0f);
		m_EventTable.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4( -34f, -40f, 525f, 375f);
		m_EventTable.transform.parent.localPosition = new Vector3(-207f, -21f, 0f);
		m_BaoShiToggle.gameObject.transform.localPosition = new Vector3(-426f, 150f, 0);
		m_JuanXianToggle.gameObject.transform.localPosition = new Vector3( -87f, 194f, 0f);
		m_PetToggle.gameObject.transform.localPosition = new Vector3( -255f, 150f, 0f);
		m_QiangHuaToggle.gameObject.transform.localPosition = new Vector3( -255f, 194f , 0f);
		if (TMLocalization.CurLanguage == "en")
		{
			m_WeiHuCoin.transform.Find("Sprite").localPosition = new Vector3(85f, 0f, 0f);
			m_MemberCoin.transform.Find("Sprite").localPosition = new Vector3(85f, 0f, 0f);
			m_LevelUpCost.transform.Find("Sprite").localPosition = new Vector3(85f, 0f, 0f);
		}
		else if (TMLocalization.CurLanguage == "ru")
		{
			m_WeiHuCoin.transform.Find("Sprite").localPosition = new Vector3(91f, 0f, 0f);
			m_MemberCoin.transform.Find("Sprite").localPosition = new Vector3(91f, 0f, 0f);
			m_LevelUpCost.transform.Find("Sprite").localPosition = new Vector3(91f, 0f, 0f);
		}
	}
	
	/// <summary>
	/// The button stays enabled only when Global.IsForbidFun(12105, false) returns false. Despite
	/// its name, tmpCanCreate holds that forbid result, which is why it is negated; the initial
	/// true is always overwritten.
	/// </summary>
	private void ShowCreateButton()
	{
	    bool tmpCanCreate = true;
	    tmpCanCreate = Global.IsForbidFun(12105, false);
		ShowHideTool.SetObjEnable(m_CreateBtn.gameObject, !tmpCanCreate, true);
	}
    #endregion

    #region public string GetUIPath()
    /// <summary>
    /// Runs once the prefab is loaded. It publishes Instance, wires the buttons whose behaviour
    /// depends on the scene, and sends the detail and event-page queries whose replies fill the
    /// panels.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
       
        FightTeamHouseEventLogic.Instance = this;
        UIEventListener.Get(m_LeftSprite.gameObject).onClick = new UIEventListener.VoidDelegate((GameObject _go) =>
        {
        	// No detail data yet, or a DailyFuliState of 0, blocks the claim request. ResetFuli
        	// sets the state to 0, and ProcessFuliLingQuTime sets it back to 1 when the day
        	// changes.
        	if (this.MyBangHuiDetailData==null
        	    || this.MyBangHuiDetailData.DailyFuliState == 0)
        	{
        		Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUNENGLINGQU5875"));
        		return;
        	}
            else
            {
                this.SendMessage(TCPGameServerCmds.MD_SPR_GET_BH_FULI, Global.Data.RoleID.ToString());
            }
        });
		UIEventListener.Get(m_WangZheZhanChang.gameObject).onClick = new UIEventListener.VoidDelegate((GameObject obj) =>
        {
			// The MengZhan window opens only when GongnengYugaoMgr reports that feature as open;
			// otherwise the click does nothing here.
			if( GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MengZhan, true, false))
			{
				DalbeNo.UI( AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ActivityFightTeamFightUI, true, false, true, true);
			}
		}
		);
		UIEventListener.Get(m_zhanmengpaimai.gameObject).onClick = new UIEventListener.VoidDelegate((GameObject obj) =>
        {
			DalbeNo.UI( AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_FightTeamAuctionUI, true, true, true, true); 
		}
		);
		UIEventListener.Get(m_Store.gameObject).onClick = new UIEventListener.VoidDelegate((GameObject obj) =>
        {
			DalbeNo.UI( AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_BaseStore, true, true, true, true);
            // The store window is looked up after the open call. When it is open, store 600 is
            // selected and closing the store reopens this window.
            GameStoreBaseUILogic storeWnd = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_BaseStore) as GameStoreBaseUILogic;
            if (storeWnd != null && storeWnd.isOpen())
            {
				storeWnd.SetStore(600, -1);//600战盟商店
                storeWnd.OnClose=delegate{ 
					DalbeNo.UI( AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_FightTeamHouse, true, true, true, true); 
				};
            }
		}
		);
		m_ZhanMengHome.MouseLeftButtonUp = delegate (GameObject obj) 
		{
			// Inside ZhanMengLingDi the button asks to leave, refused while the leader is in the
			// ChuanGong action state; elsewhere it can enter only from MainCity.
			if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi)
			{
				if (PlayZone.GetInstance().scene.Leader.RoleAction != null
					&& PlayZone.GetInstance().scene.Leader.RoleAction.GetCurrentState() == ActionState.ChuanGong)
				{
					Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHENGZAICHUANDAO2254"));
					
				}
				else
				{
					this.SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_LEAVEHOME, Global.Data.RoleID.ToString());
				}
			} 
			else 
			{
				if (Global.GetMapSceneUIClass() != SceneUIClasses.MainCity) 
				{
					Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUKE5877"));
				} 
				else 
				{
					GameInstance.Game.EnterZhanMengLingDi("");
				}
            
			}
		};
		// The label follows the same scene check, so it matches the action the click will take.
		if( Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi)
		{
			m_ZhanMengHome.Label.text = TMLocalization.Get("STR_LIKAILINGDI5878");
		}
		else
		{
			m_ZhanMengHome.Label.text = TMLocalization.Get("STR_ZHANMENGLINGDI1201");
		}
		//查询玩家的战盟信息
		GameInstance.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);
			
		//查询战盟事件详细信息
		GameInstance.Game.SpriteGetZhanMengShiJianDetailCmd(this.CurrentPage);
		
		//广益通知
		this.RefreshStaticUI();

		// 注册首页活动提示.
		ActivityTipManager.RegActivityTipItem(ActivityTipTypes.GuildFuLi, ( int id, ActivityTipItem item ) => 
		{
			if( this.m_ZhanMengFuLiTiShi != null )
			{
				this.m_ZhanMengFuLiTiShi.SetActive( item.IsActive );
			}
		});
		// Both enemy widgets follow FightTeamListUILogic.CanDeclareWar, which is read once at
		// load.
		m_EnemyTeam.SetActive(FightTeamListUILogic.CanDeclareWar);
		m_EnemyDetailBtn.gameObject.SetActive(FightTeamListUILogic.CanDeclareWar);
    }
    #endregion

    #region override public void Close()
    /// <summary>
    /// Unsubscribes the same MSDK handlers that GetComponent subscribed for the same sdkType, and
    /// passes null to drop the activity tip callback. Instance is cleared before base.Close, so
    /// outside callers stop reaching a window that is closing.
    /// </summary>
    override public void Close()
    {	
		// 注消首页活动提示.
		ActivityTipManager.RegActivityTipItem( ActivityTipTypes.GuildFuLi, null );
		if (sdkType == Msdk.ePlatform.ePlatform_Weixin)
		{
			MsdkEvent.Instance.CreateWXGroupEvent -= new CreateWXGroupDelegate(OnCreateWXGroupNotify);
			MsdkEvent.Instance.JoinWXGroupEvent -= new JoinWXGroupDelegate(OnWXGroupInfoNotify);
		}
		else if (sdkType == Msdk.ePlatform.ePlatform_QQ)
		{
			MsdkEvent.Instance.OnCreateGroupV2Event -= new OnCreateGroupV2Delegate(OnBindGroupEventNotify);
			MsdkEvent.Instance.UnbindGroupV2Event -= new OnUnbindGroupV2Delegate(OnUnbindGroupEventNotify);
			MsdkEvent.Instance.OnJoinGroupV2Event -= new OnJoinGroupV2Delegate(OnJoinQQGroupEventNotify);
		}
		MsdkEvent.Instance.QueryGroupEvent -= new QueryGroupDelegate(OnQueryGroupInfoNotify);
			
        Instance = null;
        base.Close();
		this.Reset();
    }
    #endregion
	#endregion 

	#region 字段与属性 若无可删除
	/// <summary>
	/// 建筑升级成功，刷新建筑面板. 
	/// </summary>
	public void NotifyBuildingLevelUpSucess( int newLevel, int subMoney )
	{
		// A negative newLevel is an error code that BangHuiErrorCodes turns into a hint. Otherwise
		// the detail and the current event page are queried again so the panels show the new
		// level.
		if (newLevel < 0)
		{
			Super.HintMainText( BangHuiErrorCodes.GetErrorMsg( newLevel));
		}
		else
		{
			GameInstance.Game.SpriteQueryBangHuiDetail(Global.Data.roleData.Faction);
			GameInstance.Game.SpriteGetZhanMengShiJianDetailCmd(CurrentPage);  //查询战盟事件详细信息
		} 
	} 

	#region 解析方法
	/// <summary>
	/// Receives the server's BangHui detail and stores it as MyBangHuiDetailData. It then fills the
	/// right panel, starts the QQ or WeChat group queries, and redraws the FenHong and group
	/// widgets. The query callbacks can arrive later and redraw the group widgets again.
	/// </summary>
	public void RefreshZhanMengInfo(BangHuiDetailData myBangHuiDetailData)
	{ 
		if (myBangHuiDetailData == null)
		{
			Super.HintMainText( TMLocalization.Get("STR_YAOCHAKANDEZHANMENG2575"));
			return;
		}
		MyBangHuiDetailData = myBangHuiDetailData;
		this.m_GongGao_Input.GetComponent<UIInput>().value = MyBangHuiDetailData.BHBulletin;
        // Only the leader, or a member whose BangHuiZhiWu is 2, can open the bulletin editor. An
        // empty bulletin gets a placeholder text, and editors and viewers get different ones.
        if( Global.IsBangHuiLeader( Global.Data.roleData, myBangHuiDetailData )
			|| Global.GetBangHuiZhiWuByRoleID( Global.Data.roleData, myBangHuiDetailData) == 2 )
		{ 
			this.m_EditGongGaoBtn.GetComponent<BoxCollider>().enabled = true;
			if (this.m_GongGao_Input.GetComponent<UIInput>().value==string.Empty)
			{
				this.m_GongGao_Input.GetComponent<UIInput>().value = TMLocalization.Get("STR_QINGSHURUGAOSHINEI5879");
			}

		}
		else
		{
			this.m_EditGongGaoBtn.GetComponent<BoxCollider>().enabled = false;
			if (this.m_GongGao_Input.GetComponent<UIInput>().value==string.Empty)
			{
				this.m_GongGao_Input.GetComponent<UIInput>().value = TMLocalization.Get("STR_ZANWUGAOSHI5880");
			}
		}
		this.m_name.text = myBangHuiDetailData.BHName;
		this.m_MengZhu.transform.GetChild(1).GetComponent<UILabel>().text = Global.FormatRoleName(myBangHuiDetailData.ZoneID,  myBangHuiDetailData.BZRoleName);
		this.m_ID.transform.GetChild(1).GetComponent<UILabel>().text = myBangHuiDetailData.ZoneSeqIDStr;
        // Outside zh, when Context.IsDNY is set, the level suffix text goes before the number;
        // otherwise it goes after.
        if (TMLocalization.CurLanguage != "zh" && Context.IsDNY)
        {
            this.m_level.text = TMLocalization.Get("STR_JI477") + myBangHuiDetailData.QiLevel;
        }
        else
        {
            this.m_level.text = myBangHuiDetailData.QiLevel + TMLocalization.Get("STR_JI477");
        }
		ZhanMengJiBieVO zhanMengJiBie = ConfigVO<ZhanMengJiBieVO>.Instance.GetData(myBangHuiDetailData.QiLevel);
		if (zhanMengJiBie!=null)
		{
			// Shows the current value against the cap; for example, TotalNum 18 with
			// RenShuShangXian 30 gives 18/30.
			this.m_MemberCount.transform.GetChild(1).GetComponent<UILabel>().text 
				= myBangHuiDetailData.TotalNum + "/" +  zhanMengJiBie.RenShuShangXian;
			this.m_MemberCoin.transform.GetChild(1).GetComponent<UILabel>().text 
				= myBangHuiDetailData.TotalMoney + "/" + zhanMengJiBie.JiJinShangXian;
			// A ShengJiZiJin of zero or less is treated as the top level: the cost shows the
			// max-level text and child 2, which is shown next to a real cost, is hidden.
			if (zhanMengJiBie.ShengJiZiJin <= 0)
			{
				this.m_LevelUpCost.transform.GetChild(1).GetComponent<UILabel>().text = TMLocalization.Get("STR_YIMANJI934");
				this.m_LevelUpCost.transform.GetChild(2).gameObject.SetActive(false);
			}
			else
			{
				this.m_LevelUpCost.transform.GetChild(1).GetComponent<UILabel>().text = zhanMengJiBie.ShengJiZiJin + "";
				this.m_LevelUpCost.transform.GetChild(2).gameObject.SetActive(true);
			}
			this.m_ZhanMengMember.transform.GetChild(1).GetComponent<UILabel>().text 
				= zhanMengJiBie.FuMengZhuNum + "/" + zhanMengJiBie.NeiZhengGuanNum + "/" + zhanMengJiBie.RenShuShangXian;
			this.m_WeiHuCoin.transform.GetChild(1).GetComponent<UILabel>().text = zhanMengJiBie.DayWeiHu + "";
		}
		ShowEnemyBangHui();
        // WeekCoin always shows the fixed text 10000.
        this.m_WeekCoin.transform.GetChild(1).GetComponent<UILabel>().text = "10000";
		ZhanMengQuanXianVO zhanMengQuanXian = ConfigVO<ZhanMengQuanXianVO>.Instance.GetData(Global.Data.roleData.BHZhiWu);
		// The level-up button follows the ShengJi permission for the role's own BHZhiWu, but its
		// click handler still lets only the leader send the request.
		m_LevelUpBtn.gameObject.SetActive(zhanMengQuanXian.ShengJi==1);
		ProcessFuliLingQuTime();
		// Cleared before the group queries below, so the group panel shows the not-joined state
		// until a query or join callback says otherwise.
		isJoinGroupRet = false;
		if (MyBangHuiDetailData != null)
		{
			// A leader with no stored group checks whether a group was bound outside the game, and
			// a member with a stored group checks whether they have joined it. A leader with a
			// stored group, or a member without one, sends no query.
			if (MyBangHuiDetailData.BZRoleID == Global.Data.RoleID && string.IsNullOrEmpty(MyBangHuiDetailData.PlateformGroup))
			{
				if (sdkType == Msdk.ePlatform.ePlatform_QQ)
				{
					if (MUDebug.IsOpenDebug)
						MUDebug.Log("初始化登录检查QQ信息" + MyBangHuiDetailData.BHID.ToString());
					TencentPluginMgr.QueryBindQQGroupWithHttp(MyBangHuiDetailData.BHID.ToString(), Global.Data.UserID, Global.Data.roleData.ZoneID, BindQueryCallBackWithHttp);
				}
				else if (sdkType == Msdk.ePlatform.ePlatform_Weixin)
				{
					string weChatBHkey = GetWXBHKey();
					if (MUDebug.IsOpenDebug)
						MUDebug.Log("初始化登录检查微信信息" + weChatBHkey);
					if (!string.IsNullOrEmpty(weChatBHkey))
					{
						WGPlatform.Instance.WGQueryWXGroupInfo(weChatBHkey, Global.Data.UserID);
					}
				}
			}
			else if (MyBangHuiDetailData.BZRoleID != Global.Data.RoleID && !string.IsNullOrEmpty(MyBangHuiDetailData.PlateformGroup))
			{
				if (sdkType == Msdk.ePlatform.ePlatform_Weixin)
				{
					string weChatBHkey = GetWXBHKey();
					if (MUDebug.IsOpenDebug)
						MUDebug.Log("非盟主检查微信信息" + weChatBHkey);
					if (!string.IsNullOrEmpty(weChatBHkey))
					{
						WGPlatform.Instance.WGQueryWXGroupInfo(weChatBHkey, Global.Data.UserID);
					}
				}
				else if (sdkType == Msdk.ePlatform.ePlatform_QQ)
				{
					// PlateformGroup holds the GroupRet JSON saved by the query callbacks; this QQ
					// query uses its groupOpenid.
					GroupRet groupRet = LitJson.JsonMapper.ToObject<GroupRet>(MyBangHuiDetailData.PlateformGroup);
					if (groupRet != null)
					{
						MUDebug.Log("非盟主检查QQ信息");
						WGPlatform.Instance.WGQueryQQGroupInfoV2(groupRet.mQQGroupInfo.groupOpenid);
					}
				}
			}
		}
		// Both calls read MyBangHuiDetailData, so they must run after it is stored.
		InitFenHongState();
		this.ProcessPlateformGroup();
	}
	/// <summary>
	/// Shows one BangHui name: the last Enemy entry in the list, or else the last Dissolve entry,
	/// or a default text when neither exists or no list has arrived.
	/// </summary>
	public void ShowEnemyBangHui()
	{
		string tmpstr_show = string.Empty;
		// Child 1 of the EnemyTeam widget is its value label.
		UILabel tmpLb = m_EnemyTeam.transform.GetChild (1).GetComponent<UILabel>();
		if (Global.Data.mBangHuiEnemyListData != null
			&& Global.Data.mBangHuiEnemyListData.listBangHuiEnemyData != null)
		{
			List<BangHuiEnemyData> tmpEnemyList = Global.Data.mBangHuiEnemyListData.listBangHuiEnemyData;
			for (int i = tmpEnemyList.Count-1; i >= 0; i--)
			{
				if (tmpEnemyList[i].RelationShip == BangHuiRelationShip.BangHui_Enemy)
				{
					tmpstr_show = tmpEnemyList[i].strBHName;
					break;
				}
			}
			if (string.IsNullOrEmpty(tmpstr_show))
			{
				for (int i = tmpEnemyList.Count-1; i >= 0; i--)
				{
					if (tmpEnemyList[i].RelationShip == BangHuiRelationShip.BangHui_Dissolve)
					{
						tmpstr_show = tmpEnemyList[i].strBHName;
						break;
					}
				}
			}
		}
		if (string.IsNullOrEmpty(tmpstr_show))
		{
			tmpstr_show = TMLocalization.Get("STR_WUDIDUIZHANMENG1215");
		}
		tmpLb.text = tmpstr_show;
	}
	/// <summary>
	/// Turns each relationship entry into an event row stamped with the current time: Enemy becomes
	/// Type 26, Dissolve 27 and Leagure 28, and any other relationship leaves Type at its default.
	/// Rows are added with index 0, so the table's custom sort puts them first. They go only into
	/// the table, not into zhanMengEventList, so a RefreshEventItem rebuild drops them.
	/// </summary>
	public void AddBangHuiEnemyEvent(BangHuiEnemyListData data)
	{
		if (data.listBangHuiEnemyData == null)
		{
			return;
		}
		for (int i = 0; i<data.listBangHuiEnemyData.Count;i++ )
		{
			BangHuiShiJianData evt = new BangHuiShiJianData();
			evt.bhid = data.listBangHuiEnemyData[i].nEnemyBHID;
			evt.StrVal1 = data.listBangHuiEnemyData[i].strBHName;
			if (data.listBangHuiEnemyData[i].RelationShip == BangHuiRelationShip.BangHui_Enemy)
			{
				evt.Type = 26;
			}
			else if (data.listBangHuiEnemyData[i].RelationShip == BangHuiRelationShip.BangHui_Dissolve)
			{
				evt.Type = 27;
			}
			else if (data.listBangHuiEnemyData[i].RelationShip == BangHuiRelationShip.BangHui_Leagure)
			{
				evt.Type = 28;
			}
			evt.Time = DateTime.Now;
			this.AddZhanMengEvent(evt);
		}
		// Repositions the table only when the list had entries that could have added rows.
		if (data.listBangHuiEnemyData.Count > 0)
		{
			m_EventTable.Reposition();
		}
	}
	/// <summary>
	/// Adds a single Type 29 row for the given BangHui, with the same index-0 placement as
	/// AddBangHuiEnemyEvent.
	/// </summary>
	public void AddDismissLeagueData(BangHuiEnemyData data)
	{
		BangHuiShiJianData evt = new BangHuiShiJianData();
		evt.bhid = data.nEnemyBHID;
		evt.StrVal1 = data.strBHName;
		evt.Time = DateTime.Now;
		evt.Type = 29;
		this.AddZhanMengEvent(evt);
		m_EventTable.Reposition();
	}
	/// <summary>
	/// Runs from RefreshZhanMengInfo and once a second from Update. A day change, detected by
	/// comparing only the Day field with mFuliDate, makes the fuli claimable again. While it is not
	/// claimable, the label counts down to the next day boundary and the claim effect and activity
	/// tip are off; when it is claimable, both are turned on.
	/// </summary>
	private void ProcessFuliLingQuTime()
	{
		this.m_LeftTimeLable.text = string.Empty;
		if (this.MyBangHuiDetailData != null) {
			DateTime nowDateTime = Global.GetCorrectDateTime();
			if (nowDateTime.Day != this.mFuliDate.Day) {
				MyBangHuiDetailData.DailyFuliState = 1;
				this.mFuliDate = nowDateTime;
			}
			if (this.MyBangHuiDetailData.DailyFuliState != 1) {
				// Divides GetCorrectLocalTime by 1000 and keeps the seconds elapsed within the
				// current 86400-second period. For example, a remainder of 82800 leaves 3600
				// seconds, shown as 01:00:00.
				long targetTimeTmp = Global.GetCorrectLocalTime () / 1000;
				long secondLeftTime = targetTimeTmp % (24 * 60 * 60);
				secondLeftTime = 24 * 60 * 60 - secondLeftTime;
				long hour = secondLeftTime / 3600;
				long minute = (secondLeftTime % 3600) / 60;
				long second = (secondLeftTime % 3600) % 60;
				if (null != this.m_FuliLingQuEffect) {
					this.m_FuliLingQuEffect.SetActive (false);
				}
				// 首页活动提示.
				ActivityTipManager.SetActivityTipItemActive (ActivityTipTypes.GuildFuLi, false);

				this.m_LeftTimeLable.text = string.Format("{0:D2}:{1:D2}:{2:D2}",hour,minute,second);
			} else {
				if (null != this.m_FuliLingQuEffect) {
					this.m_FuliLingQuEffect.SetActive (true);
				}
				// 首页活动提示.
				ActivityTipManager.SetActivityTipItemActive (ActivityTipTypes.GuildFuLi, true);
			}
		} else {
			if (null != this.m_FuliLingQuEffect) {
				this.m_FuliLingQuEffect.SetActive (false);
			}
		}
	}
	/// <summary>
	/// Adds up frame time and ticks both countdowns once per whole second. Subtracting 1.0 instead
	/// of zeroing keeps the leftover fraction, so 1.02 leaves 0.02 toward the next tick.
	/// </summary>
	public override void Update (float deltaTime)
	{
		// 定时刷新战盟福利领取时间.
		m_TimeDelta += deltaTime;
		if( m_TimeDelta > 1.0f )
		{
			ProcessFuliLingQuTime();
			UpdateFenHongLeft();
			m_TimeDelta -= 1.0f;
		}
	}
	/// <summary>
	/// A missing or empty page is ignored, and the shown list and CurrentPage stay as they were. A
	/// non-empty page replaces zhanMengEventList rather than being appended, the table is rebuilt,
	/// and CurrentPage advances but never past 9.
	/// </summary>
	public void DisplayEventList(BangHuiShiJianQueryList queryList)
	{
		if (queryList == null || queryList.ShiJianList == null || queryList.ShiJianList.Count == 0)
		{
			return;
		}
		this.zhanMengEventList = queryList.ShiJianList;

		RefreshEventItem();

		this.CurrentPage ++;

		if (this.CurrentPage >= 9)//最大9页
		{
			this.CurrentPage = 9;
		}
	}

	/// <summary>
	/// Rebuilds the table from zhanMengEventList. It clears the rows, resets TimeStr so the first
	/// shown event gets a date header, sorts newest first, and adds each event using its sorted
	/// index as the row name, which the table's custom sort reads.
	/// </summary>
	private void RefreshEventItem()
	{
		m_EventTable.Clear();
		this.TimeStr = string.Empty;
		
		if (this.zhanMengEventList == null || this.zhanMengEventList.Count <= 0)
		{
			return;
		}
		
		// Sorts the stored list in place, so zhanMengEventList stays newest-first afterwards.
		this.zhanMengEventList.Sort(SortEvent);

	    for (int i = 0; i < this.zhanMengEventList.Count; ++i)
		{
			AddZhanMengEvent(this.zhanMengEventList[i], i);
		}
		
        m_EventTable.Reposition();
	}

	
	#endregion

	#endregion
	#region 一些不常用的Unity方法

	#endregion
	/// <summary>
	/// Builds DicBH keyed by each BangHuiShenJiVO ID. It runs on every Open and replaces the
	/// previous dictionary.
	/// </summary>
	private void LoadStaticInfo()
	{
		this.DicBH = new DictionaryView<int, BangHuiShenJiVO>();
		ListView<BangHuiShenJiVO> tVOList = BangHuiShenJiVO.GetAllData();
		int tKey = 0;
		BangHuiShenJiVO tVO = null;
		for (int i = 0; i < tVOList.Count; i++)
		{
			tVO = tVOList[i];
			tKey = tVO.ID;
			this.DicBH.Add(tKey, tVO);
		}
	}
	/// <summary>
	/// Marks the daily fuli as taken; on the next ProcessFuliLingQuTime tick the icon switches to
	/// the countdown.
	/// </summary>
	public void ResetFuli()
	{
		if (this.MyBangHuiDetailData != null)
		{
			this.MyBangHuiDetailData.DailyFuliState = 0;
		}
	}
	/// <summary>
	/// Looks up every widget by name, wires the click and change handlers, and subscribes to the
	/// MSDK events for sdkType. Panel parents such as m_Left, m_Right, m_CreateWeiXin and
	/// m_TeamSword are fetched before the children looked up under them.
	/// </summary>
	private void GetComponent()
	{
		m_ZhanMengHome = GetTMButton(ZhanMengHome);
		m_LeftSprite = GetSprite(LeftSprite);
		m_WangZheZhanChang = GetSprite(WangZheZhanChang);
		m_zhanmengpaimai = GetSprite(zhanmengpaimai);
		// The auction entry is shown only when FightTeamAuctionLogic.IS_ENABLE is true.
		m_zhanmengpaimai.gameObject.SetActive(FightTeamAuctionLogic.IS_ENABLE);
		m_Store = GetSprite(Store);
		m_name = GetLabel(name);
		m_level = GetLabel(level);
		m_Left = GetGameObject(Left);
		m_Center = GetGameObject(Center);
		m_Right = GetGameObject(Right);
		m_CreateWeiXin = GetGameObject(CreateWeiXin);
		m_TeamSword = GetGameObject(TeamSword);
		m_FenHongIconBtn = GetTMButton(FenHongIconBtn);
		m_RedBagIconBtn = GetTMButton(RedBagIconBtn);
		m_FenHongLeftTimeLabel = GetLabel(FenHongLeftTimeLabel);
		m_ZhanMengFenHongTiShi = GetGameObject(ZhanMengFenHongTiShi);
		m_ZhanMengRedBagTiShi = GetGameObject(ZhanMengRedBagTiShi);

		//左侧事件面板
		m_ChengJiuToggle = GetToggle(ChengJiuToggle, m_Left);
		m_QiangHuaToggle = GetToggle(QiangHuaToggle, m_Left);
		m_BaoShiToggle = GetToggle(BaoShiToggle, m_Left);
		m_JuanXianToggle = GetToggle(JuanXianToggle, m_Left);
		m_PetToggle = GetToggle(PetToggle, m_Left);
		m_InfoItem = GetGameObject(InfoItem, m_Left);
		m_EventTable = GetTable(EventTable, m_Left);
		m_OtherRole = GetGameObject(OtherRole, m_Left);
		m_OtherRoleClose = GetGameObject(OtherRoleClose, m_Left);
		m_TimeLabel = GetLabel(TimeLabel, m_Left);

		//创建微信群面板
		m_CreateWXBtn = GetTMButton(n_CreateWXBtn, m_CreateWeiXin);
		m_LeftNum = GetLabel(n_LeftNum, m_CreateWeiXin);
		m_WeiXinInput = GetUIInput(n_WeiXinInput, m_CreateWeiXin);
		m_CloseWeiXinBg = GetSprite(n_CloseWeiXinBg, m_CreateWeiXin);

		//公告编辑面板
		m_SendBtn = GetTMButton(n_SendBtn, m_TeamSword);
		m_CancelSwearBtn = GetTMButton(n_CancelSwearBtn, m_TeamSword);
		m_CloseSwearBtn = GetTMButton(n_CloseSwearBtn, m_TeamSword);
		m_SwearLeftNum = GetLabel(n_SwearLeftNum, m_TeamSword);
		m_TextInPut = GetUIInput(n_TextInPut, m_TeamSword);
		if (m_TextInPut != null)
		{
			// Limits the bulletin label to five lines, the same limit the onValidateLineCount
			// check below uses.
			m_TextInPut.label.maxLineCount = 5;
		}

		// The send, cancel and close handlers set here are replaced by later assignments in this
		// method; only the create-WeChat handler keeps this value.
		m_CreateWXBtn.MouseLeftButtonUp = OnCreateWXBtnClick;
		m_SendBtn.MouseLeftButtonUp = OnSendBtnClick;
		m_CancelSwearBtn.MouseLeftButtonUp = OnCancelSwearBtnClick;
		m_CloseSwearBtn.MouseLeftButtonUp = OnCloseSwearBtnClick;

		// Closing the popup hides it and clears the target, so ClickBtnFun sees no role
		// afterwards.
		UIEventListener.Get(m_OtherRoleClose).onClick = (GameObject s) =>
		{
			m_OtherRole.SetActive(false);
			RoleID = -1;
			ShowName = string.Empty;
			teamID = -1;
		};

		// Every toggle starts on and eventSuit starts with all five groups. The onChange handlers
		// are added further down, so these assignments do not call SetEvent or rebuild the table.
		if (m_ChengJiuToggle != null)
		{
			m_ChengJiuToggle.value = true;
		}
		if (m_QiangHuaToggle != null)
		{
			m_QiangHuaToggle.value = true;
		}
		if (m_BaoShiToggle != null)
		{
			m_BaoShiToggle.value = true;
		}
		if (m_JuanXianToggle != null)
		{
			m_JuanXianToggle.value = true;
		}
		if (m_PetToggle != null)
		{
			m_PetToggle.value = true;
		}
		eventSuit.Clear();
		eventSuit.Add((int)EventToggleType.ChengJiu);
		eventSuit.Add((int)EventToggleType.QiangHua);
		eventSuit.Add((int)EventToggleType.BaoShi);
		eventSuit.Add((int)EventToggleType.JuanXian);
		eventSuit.Add((int)EventToggleType.JingLing);

		//其他玩家操作
		m_ShowRoleAttributeBtn = GetTMButton(ShowRoleAttributeBtn, m_Left);
		m_SiLiangBtn = GetTMButton(SiLiangBtn, m_Left);
		m_ZuDuiBtn = GetTMButton(ZuDuiBtn, m_Left);
		m_AddFriendBtn = GetTMButton(AddFriendBtn, m_Left);
		// Each button passes its own action code to ClickBtnFun. AddFriendBtn first checks that
		// the friend system is open.
		m_ShowRoleAttributeBtn.MouseLeftButtonUp = delegate (GameObject s)
		{
			ClickBtnFun(1, 0);
		};
		m_SiLiangBtn.MouseLeftButtonUp = delegate (GameObject s)
		{
			ClickBtnFun(2, 0);
		};
		m_ZuDuiBtn.MouseLeftButtonUp = delegate (GameObject s)
		{
			ClickBtnFun(4, 2);
		};
		m_AddFriendBtn.MouseLeftButtonUp = delegate (GameObject s)
		{
			if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.FriendSystem, false, false))
			{
				ClickBtnFun(6, 0);
			}
			else
			{
				Super.HintMainText(TMLocalization.Get("STR_NINDEHAOYOUGONGNENG3269"));
			}
		};

		if (m_ChengJiuToggle != null)
		{
			EventDelegate.Add(m_ChengJiuToggle.onChange, () => SetEvent(m_ChengJiuToggle, EventToggleType.ChengJiu));
		}
		if (m_QiangHuaToggle != null)
		{
			EventDelegate.Add(m_QiangHuaToggle.onChange, () => SetEvent(m_QiangHuaToggle, EventToggleType.QiangHua));
		}
		if (m_BaoShiToggle != null)
		{
			EventDelegate.Add(m_BaoShiToggle.onChange, () => SetEvent(m_BaoShiToggle, EventToggleType.BaoShi));
		}
		if (m_JuanXianToggle != null)
		{
			EventDelegate.Add(m_JuanXianToggle.onChange, () => SetEvent(m_JuanXianToggle, EventToggleType.JuanXian));
		}
		if (m_PetToggle != null)
		{
			EventDelegate.Add(m_PetToggle.onChange, () => SetEvent(m_PetToggle, EventToggleType.JingLing));
		}

		//右侧信息面板
		m_GongGao_Input = GetGameObject(GongGao_Input, m_Right);
		m_EditGongGaoBtn = GetGameObject(EditGongGaoBtn, m_Right);
		m_MengZhu = GetGameObject(MengZhu, m_Right);
		m_ID = GetGameObject(ID, m_Right);
		m_ZhanMengMember = GetGameObject(ZhanMengMember, m_Right);
		m_MemberCount = GetGameObject(MemberCount, m_Right);
		m_MemberCoin = GetGameObject(MemberCoin, m_Right);
		m_WeekCoin = GetGameObject(WeekCoin, m_Right);
		m_WeiHuCoin = GetGameObject(WeiHuCoin, m_Right);
		m_LevelUpCost = GetGameObject(LevelUpCost, m_Right);
		m_WeChat = GetGameObject(WeChat, m_Right);
		m_MemberHelperBtn = GetGameObject(MemberHelperBtn, m_Right);
		m_LevelUpBtn = GetGameObject(LevelUpBtn, m_Right);
		m_EnemyTeam = GetGameObject(EnemyTeam, m_Right);
		m_HelpPanel = GetGameObject(HelpPanel, m_Right);
		m_HelpLb = GetLabel(HelpLb, m_Right);
		m_Collider = GetTMButton(Collider, m_Right);
		m_CreateBtn = GetTMButton(CreateBtn, m_Right);
		m_EnemyDetailBtn = GetTMButton(EnemyDetailBtn, m_Right);
		m_FenHongLabel = GetLabel(FenHongLabel, m_Right);
		m_FenHongBtn = GetTMButton(FenHongBtn, m_Right);
		m_Collider.MouseLeftButtonUp = delegate (GameObject s)
		{
			m_HelpPanel.SetActive(false);
		};

		if (m_TextInPut != null)
		{
			m_TextInPut.characterLimit = MaxSwearWords;
			// Rejects input that would have more than five newline-separated lines.
			m_TextInPut.onValidateLineCount = (string str) =>
			{
				string[] lines = str.Split('\n');
				return lines.Length <= 5;
			};
			EventDelegate.Add(m_TextInPut.onChange, () =>
			{
				// Remaining-characters counter, clamped at zero: 75 typed characters show 5, and
				// 80 or more show 0.
				int leftNum = MaxSwearWords - m_TextInPut.value.Length;
				leftNum = leftNum <= 0 ? 0 : leftNum;
				m_SwearLeftNum.text = leftNum.ToString();
			});
		}

		UIEventListener.Get(m_EditGongGaoBtn).onClick = (GameObject s) =>
		{
			if (MyBangHuiDetailData == null)
			{
				return;
			}
			if (Global.IsBangHuiLeader(Global.Data.roleData, MyBangHuiDetailData)
				|| Global.GetBangHuiZhiWuByRoleID(Global.Data.roleData, MyBangHuiDetailData) == 2)
			{
				m_TeamSword.SetActive(true);
				if (m_TextInPut != null)
				{
					// These two stored values are localization keys rather than bulletin text, so
					// the editor shows their translated text instead.
					if (MyBangHuiDetailData.BHBulletin == "StrServerConfig_500843" || MyBangHuiDetailData.BHBulletin == "StrConfig_525887")
					{
						m_TextInPut.value = TMLocalization.Get(MyBangHuiDetailData.BHBulletin);
					}
					else
					{
						m_TextInPut.value = MyBangHuiDetailData.BHBulletin;
					}
				}
			}
		};
		// The panel closes right after the submit call, while the word filter's answer may still
		// be pending.
		m_SendBtn.MouseLeftButtonUp = delegate (GameObject obj)
		{
			OnSubmitGongGaoInput();
			m_TeamSword.SetActive(false);
		};
		m_CancelSwearBtn.MouseLeftButtonUp = delegate (GameObject obj)
		{
			m_TeamSword.SetActive(false);
		};
		m_CloseSwearBtn.MouseLeftButtonUp = delegate (GameObject obj)
		{
			m_TeamSword.SetActive(false);
		};
		UIEventListener.Get(m_MemberHelperBtn).onClick = (GameObject s) =>
		{
			m_HelpPanel.SetActive(true);
			m_HelpLb.text = TMLocalization.Get("STR_ZHANMENGGUANYUANKESHE5824");
		};
		// Only the BangHui leader (BZRoleID) may request the next level, QiLevel + 1; anyone else
		// gets a hint.
		UIEventListener.Get(m_LevelUpBtn).onClick = (GameObject s) =>
		{
			if (MyBangHuiDetailData == null)
			{
				return;
			}
			if (MyBangHuiDetailData.BZRoleID != Global.Data.roleData.RoleID)
			{
				Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANMEIYOUZHAN5825"));
				return;
			}
			GameInstance.Game.SpriteZhanMengBuildLevelUpCmd(Global.Data.roleData.Faction, MyBangHuiDetailData.QiLevel + 1);
		};
		if (m_WeiXinInput != null)
		{
			EventDelegate.Add(m_WeiXinInput.onChange, () =>
			{
				// Shows the typed length over 6, for example 3/6; no limit is enforced here.
				m_LeftNum.text = string.Format("{0}/6", m_WeiXinInput.value.Length);
			});
		}

		// The subscriptions depend on sdkType, which InitializeComponent sets before calling this
		// method; Close removes the same set.
		if (sdkType == Msdk.ePlatform.ePlatform_Weixin)
		{
			MsdkEvent.Instance.CreateWXGroupEvent += new CreateWXGroupDelegate(OnCreateWXGroupNotify);
			MsdkEvent.Instance.JoinWXGroupEvent += new JoinWXGroupDelegate(OnWXGroupInfoNotify);
		}
		else if (sdkType == Msdk.ePlatform.ePlatform_QQ)
		{
			MsdkEvent.Instance.OnCreateGroupV2Event += new OnCreateGroupV2Delegate(OnBindGroupEventNotify);
			MsdkEvent.Instance.UnbindGroupV2Event += new OnUnbindGroupV2Delegate(OnUnbindGroupEventNotify);
			MsdkEvent.Instance.OnJoinGroupV2Event += new OnJoinGroupV2Delegate(OnJoinQQGroupEventNotify);
		}
		MsdkEvent.Instance.QueryGroupEvent += new QueryGroupDelegate(OnQueryGroupInfoNotify);

		m_CreateBtn.MouseLeftButtonUp = CreateBtnEvent;
		UIEventListener.Get(m_CloseWeiXinBg.gameObject).onClick = (GameObject obj) =>
		{
			m_CreateWeiXin.SetActive(false);
		};
		m_EnemyDetailBtn.MouseLeftButtonUp = delegate (GameObject obj)
		{
			DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindow_FightTeamListUI, true, false, true, true);
		};
		// Event rows and date headers are named by their index in the sorted list, so the table
		// orders them by that number instead of by hierarchy order. A date header takes the same
		// index as the first event under it, and is placed before a row with an equal index.
		m_EventTable.onCustomSort = (Transform left, Transform right) =>
		{
			int leftIndex = Global.SafeConvertToInt32(left.name);
			int rightIndex = Global.SafeConvertToInt32(right.name);
			if (leftIndex < rightIndex)
			{
				return -1;
			}
			if (leftIndex > rightIndex)
			{
				return 1;
			}
			bool leftIsHeader = left.GetComponent<UILabel>() != null;
			bool rightIsHeader = right.GetComponent<UILabel>() != null;
			if (leftIsHeader != rightIsHeader)
			{
				return leftIsHeader ? -1 : 1;
			}
			return 0;
		};
		// Under Context.IsHaiwai, the enemy widget takes the WeChat widget's position and the
		// WeChat widget is hidden. ProcessPlateformGroup can still make the WeChat widget visible
		// again on QQ or WeChat.
		if (Context.IsHaiwai)
		{
			m_EnemyTeam.gameObject.transform.localPosition = m_WeChat.gameObject.transform.localPosition;
			m_WeChat.gameObject.SetActive(false);
		}
		// Initial sprite for the FenHong button; InitFenHongState replaces it according to
		// NormalFenHong.
		NetAtlasManagerEx.SetAtlasAndSprite(m_FenHongBtn.gameObject, "local_Atlas", "ZhanMeng_ZanTing");
	}
	#region 界面事件处理
	private void OnSendBtnClick(GameObject go)
	{
	}

	private void OnCancelSwearBtnClick(GameObject go)
	{
	}

	private void OnCloseSwearBtnClick(GameObject go)
	{
	}

    /// <summary>
    /// Stores the new ShareStatus and adds a Type 24 event row naming the current role, with the
    /// status in IntVal2, at index 0 like the other added rows. It then redraws the FenHong
    /// widgets, and does nothing when no detail data is loaded.
    /// </summary>
    public void RefreshFengHongState(int status)
	{
		if (this.MyBangHuiDetailData != null)
		{
			this.MyBangHuiDetailData.ShareStatus = status;
			BangHuiShiJianData data = new BangHuiShiJianData();
			data.IntVal1 = Global.Data.roleData.RoleID;
			data.StrVal1 = Global.Data.roleData.RoleName;
			data.IntVal2 = status;
			data.Type = 24;
			data.Time = DateTime.Now;
			this.AddZhanMengEvent(data);
			m_EventTable.Reposition();
			this.InitFenHongState();
		}
	}
	/// <summary>
	/// Zeroes ShareMoneyNum, so InitFenHongState stops showing the payout as claimable and restarts
	/// the weekly countdown when FenHong is normal.
	/// </summary>
	public void RefreshFenHong()
	{
		if (this.MyBangHuiDetailData != null)
		{
			this.MyBangHuiDetailData.ShareMoneyNum = 0;
			this.InitFenHongState();
		}
	}
	/// <summary>
	/// Redraws the FenHong widgets from MyBangHuiDetailData. Roles with BHZhiWu 1 or 2 get a toggle
	/// button and all others a status label. The icon text, the countdown label and
	/// mFenHongLeftTime follow NormalFenHong and ShareMoneyNum.
	/// </summary>
	private void InitFenHongState()
	{
		if (this.MyBangHuiDetailData != null)
		{
			bool canSetState = Global.Data.roleData.BHZhiWu == 1 || Global.Data.roleData.BHZhiWu == 2;
			this.m_FenHongBtn.gameObject.SetActive(canSetState);
			this.m_FenHongLabel.gameObject.SetActive(!canSetState);
			if (canSetState)
			{
				if (this.MyBangHuiDetailData.NormalFenHong)
				{ 
					this.m_FenHongBtn.SetButtonBackgroundSprite("ZhanMeng_ZanTing");
				} 
				else 
				{ 
					this.m_FenHongBtn.SetButtonBackgroundSprite("ZhanMeng_KaiQi");
				}
				// The handler is attached once and later calls keep it. It reads
				// MyBangHuiDetailData when clicked, so it still sees current data.
				if (this.m_FenHongBtn.MouseLeftButtonUp == null)
				{
					this.m_FenHongBtn.MouseLeftButtonUp = delegate(GameObject obj) {
						if (this.MyBangHuiDetailData != null)
						{
							FenHong_Status tmpStatus = FenHong_Status.Normal;
							// Requests the opposite of the current ShareStatus: 1 asks for Stop,
							// and any other value asks for Normal.
							if (MyBangHuiDetailData.ShareStatus == 1)
							{
								tmpStatus = FenHong_Status.Stop;
							}
							else
							{
								tmpStatus = FenHong_Status.Normal;
							}
							SendMessage( TCPGameServerCmds.CMD_SPR_ZHANMENG_UPDATE_FENHONG_STATUS, Global.Data.roleData.RoleID+":"+(int)tmpStatus);
							Super.ShowNetWaiting(null, false);
						}
					};
				}
			}
			else
			{ 
				if (this.MyBangHuiDetailData.NormalFenHong)
				{ 
					this.m_FenHongLabel.text = TMLocalization.Get("STR_ZHENGCHANGFENHONG5826");
				} 
				else 
				{ 
					this.m_FenHongLabel.text = TMLocalization.Get("STR_ZANTINGFENHONG5827");
				}
			}
			if (this.MyBangHuiDetailData.NormalFenHong)
			{
				this.m_FenHongIconBtn.Label.text = TMLocalization.Get("STR_JIJINFENHONG5828");
				if (!this.m_FenHongLeftTimeLabel.gameObject.activeSelf)
				{
					this.m_FenHongLeftTimeLabel.gameObject.SetActive(true);
				}
			}
			else
			{
				this.m_FenHongIconBtn.Label.text = TMLocalization.Get("STR_ZANTINGFENHONG5829");
				if (this.m_FenHongLeftTimeLabel.gameObject.activeSelf)
				{
					this.m_FenHongLeftTimeLabel.gameObject.SetActive(false);
				}
				this.mFenHongLeftTime = -1;
			}
			// A positive ShareMoneyNum means a payout is waiting. The label shows the claim text
			// and mFenHongLeftTime becomes -1, so UpdateFenHongLeft leaves the label alone and the
			// icon click is not blocked by a countdown.
			if (this.MyBangHuiDetailData.ShareMoneyNum > 0)
			{
				this.m_FenHongLeftTimeLabel.text = TMLocalization.Get("STR_KELINGQU5830");
				this.mFenHongLeftTime = -1;
			}
			else
			{
				if (this.MyBangHuiDetailData.NormalFenHong)
				{
					// UpdateFenHongLeft runs at once so the label has a value immediately; it
					// subtracts one second before showing it.
					this.mFenHongLeftTime = this.GetFenFongTimeLeftTime();
					this.UpdateFenHongLeft();
				}
			}
			// These handlers are reassigned on each call, and the assignment replaces the previous
			// handler, so they do not stack.
			this.m_RedBagIconBtn.MouseLeftButtonUp = delegate (GameObject obj)
			{
				RedBagVO tmpRBVOData = ConfigVO<RedBagVO>.Instance.GetData(2);
				// A missing config row 2, or a NeedLv of zero or less, skips the level check.
				if (tmpRBVOData != null && tmpRBVOData.NeedLv > 0)
				{
					if (Global.Data.roleData.Level < tmpRBVOData.NeedLv)
					{
						Super.HintMainText(String.Format(TMLocalization.Get("STR_DENGJIDADAOJIKE253"),tmpRBVOData.NeedLv)); 
						return;
					}
				}
				// Opens the red bag window only when function 180 is not forbidden.
				if (!Global.IsForbidFun(180, true))
				{
					DalbeNo.UI( AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_RedBagUI, true, true, true, true, 2);
				}
				else
				{
					Super.HintMainText(TMLocalization.Get("STR_HONGBAOGONGNENGZANWEI194")); 
				}
			};
			this.m_FenHongIconBtn.MouseLeftButtonUp = delegate (GameObject obj) {

				if (!this.MyBangHuiDetailData.NormalFenHong)
				{ 
					Super.HintMainText(TMLocalization.Get("STR_ZHANMENGZANSHIFENHONG5831")); 
					return;
				}
				// Clicking gets through when the countdown has run out (0) or is idle (-1), as it
				// is while a payout is waiting.
				if (this.mFenHongLeftTime > 0)
				{
					Super.HintMainText(TMLocalization.Get("STR_WEIDAOLINGQUSHIJIAN5832")); 
					return;
				}
				DalbeNo.UI( AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_AwardPanelUI, true, false, true, true); 
				if (AwardPanelUILogic.Instance != null)
				{
					AwardPanelUILogic.Instance.ShowFenHongPanel( this.MyBangHuiDetailData.ShareMoneyNum); 
				}
			};
			if (Context.IsTaiWan)
			{
				this.m_RedBagIconBtn.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Ticks the FenHong countdown once per call; a negative value means idle. The value is
	/// decremented before display, so 2 shows 1 second, and 1 becomes 0 and switches the label to
	/// the claim text while FenHong is normal. The next call takes 0 to -1, shows the claim text
	/// once more, and stops.
	/// </summary>
	private void UpdateFenHongLeft()
	{
		if (this.mFenHongLeftTime < 0)
		{
			return;
		}
		this.mFenHongLeftTime--;
		if (this.mFenHongLeftTime > 0)
		{
			this.m_FenHongLeftTimeLabel.text = UIHelper.FormatSecsWithColor1(this.mFenHongLeftTime, "-");
		}
		else
		{
			if (this.MyBangHuiDetailData != null && this.MyBangHuiDetailData.NormalFenHong)
			{
				this.m_FenHongLeftTimeLabel.text = TMLocalization.Get("STR_KELINGQU5830");
			}
		}
	}
	/// <summary>
	/// Returns the seconds until the next Saturday 20:00 by GetCorrectDateTime. On other days it
	/// adds 6 minus the DayOfWeek number (Sunday, 0, adds 6); on Saturday after 20:00 it moves a
	/// week ahead. Wednesday 10:00 gives 3 days 10 hours = 295200, and Saturday 21:00 gives 601200.
	/// Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds.
	/// </summary>
	private long GetFenFongTimeLeftTime()
	{
		DateTime nowDate = Global.GetCorrectDateTime();
		DateTime serverDate;
		if (nowDate.DayOfWeek == DayOfWeek.Saturday)
		{
			serverDate = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, 20, 0, 0);
			if (nowDate > serverDate)
			{
				serverDate = serverDate.AddDays(7);
			}
		}
		else
		{
			DateTime tDate = nowDate.AddDays(6 - (int)nowDate.DayOfWeek);
			serverDate = new DateTime(tDate.Year, tDate.Month, tDate.Day, 20, 0, 0);
		}
		long leftTime = (serverDate - nowDate).Ticks;
		leftTime = leftTime/ 10000000L;
		return leftTime;
	}
	/// <summary>
	/// One button whose action depends on the platform, on whether a group is stored and on whether
	/// the role is the leader, matching the label ProcessPlateformGroup gives it. With no group
	/// stored the leader creates one; with a group stored, members join and the leader unbinds.
	/// </summary>
	private void CreateBtnEvent(GameObject go)
    {
		if (MyBangHuiDetailData != null)
		{
			if (sdkType == Msdk.ePlatform.ePlatform_QQ)
			{
				// On QQ, only the leader can start a binding when no group is stored; members get
				// no action here.
				if (string.IsNullOrEmpty(MyBangHuiDetailData.PlateformGroup))
				{
					if (Global.Data.RoleID == MyBangHuiDetailData.BZRoleID)
					{
						MUDebug.Log("开始绑定QQ群");
						string bhKey = MyBangHuiDetailData.BHID.ToString();
						if (MUDebug.IsOpenDebug)
							MUDebug.Log("the key is " + bhKey + ":" + MyBangHuiDetailData.BHName + ":" + Global.Data.ServerData.LastServer.nServerID + ":" + Global.Data.RoleID);
						WGPlatform.Instance.WGCreateQQGroupV2(bhKey, MyBangHuiDetailData.BHName, Global.Data.ServerData.LastServer.nServerID.ToString(), Global.Data.RoleID.ToString(), Global.Data.ServerData.LastServer.nServerID.ToString());
					}
				}
				else
				{
					// The stored group JSON is parsed once and used for both the join and the
					// unbind request.
					GroupRet groupRet = LitJson.JsonMapper.ToObject<GroupRet>(MyBangHuiDetailData.PlateformGroup);
					if (Global.Data.RoleID != MyBangHuiDetailData.BZRoleID)
					{
						MUDebug.Log("加入qq群");
						if (groupRet != null)
						{
							MUDebug.Log("加入qq群号码" + groupRet.mQQGroupInfo.unionid);
							// Joining uses the unionid from the stored group JSON; the result
							// arrives in OnJoinQQGroupEventNotify.
							WGPlatform.Instance.WGJoinQQGroupV2(MyBangHuiDetailData.BHID.ToString(), Global.Data.ServerData.LastServer.nServerID.ToString(), groupRet.mQQGroupInfo.unionid,  Global.Data.RoleID.ToString(), Global.Data.ServerData.LastServer.nServerID.ToString());
						}
					}
					else
					{
						MUDebug.Log("解除qq群");
						if (groupRet != null)
						{
							MUDebug.Log("ios 解除qq群1 group id" + groupRet.mQQGroupInfo.groupOpenid + " : unionid  " + groupRet.mQQGroupInfo.unionid);
							GameGuild t_group = new GameGuild();
							t_group.guildId = MyBangHuiDetailData.BHID.ToString();
							t_group.guildName = MyBangHuiDetailData.BHName;
							t_group.zoneId = Global.Data.ServerData.LastServer.nServerID.ToString();
							// The leader's unbind sends the guild id, name and zone;
							// OnUnbindGroupEventNotify clears the stored group on success.
							WGPlatform.Instance.WGUnbindQQGroupV2(t_group);
						}
					}
				}
			}
			else if (sdkType == Msdk.ePlatform.ePlatform_Weixin)
			{
				if (string.IsNullOrEmpty(MyBangHuiDetailData.PlateformGroup))
				{
					// The leader types a group name in the popup, and OnCreateWXBtnClick starts
					// the creation.
					if (MyBangHuiDetailData.BZRoleID == Global.Data.RoleID)
					{
						//弹窗输入群名称
						m_CreateWeiXin.SetActive(true);
					}
				}
				else
				{
					GroupRet groupRet = LitJson.JsonMapper.ToObject<GroupRet>(MyBangHuiDetailData.PlateformGroup);
					string bhKey = GetWXBHKey();
					// With no key, because detail data or server info is missing, nothing is sent.
					if (string.IsNullOrEmpty(bhKey))
					{
						return;
					}
					if (MyBangHuiDetailData.BZRoleID != Global.Data.RoleID)
					{
						MUDebug.Log("加入微信群");
						//加入群
						WGPlatform.Instance.WGJoinWXGroup(bhKey, "");
					}
					else
					{
						MUDebug.Log("解除微信绑定");
						// WeChat unbinding goes over HTTP. A JSON reply with ret "0" clears
						// PlateformGroup locally, tells the server with an empty groupRet, and
						// redraws; any other reply is only logged.
						TencentPluginMgr.UnbindWeixinGroup(bhKey, (WWW retdata) => {
							if (retdata != null && string.IsNullOrEmpty(retdata.error))
							{
								Hashtable ht = (Hashtable)MUJson.jsonDecode(retdata.text);
								if (ht != null)
								{
									if (ht["ret"].ToString() == "0")
									{
										MUDebug.Log("微信解绑成功!!!");
										MyBangHuiDetailData.PlateformGroup = string.Empty;
										
										BangHuiPlatformPacket packet = new BangHuiPlatformPacket();
										packet.BHid = MyBangHuiDetailData.BHID;
										packet.groupRet = string.Empty;
										byte[] buffer = DataHelperEx.ObjectToBytes	( packet );
										SendMessage( TCPGameServerCmds.CMD_SPR_NTF_TSS_PLATFORMGROUP, buffer);
										Super.HintMainText( TMLocalization.Get("STR_WEIXINJIECHUBANGDING5833"));
										ProcessPlateformGroup();
									}
									else
									{
										MUDebug.Log("解绑失败!!! msg=" + ht["msg"].ToString());
									}
								}
							}
							else
							{
								MUDebug.Log("解绑微信群失败");
							}
						});
					}
				}
			}
		}
    }
	/// <summary>
	/// Sets the group name label and the create, join or unbind button from sdkType, the stored
	/// PlateformGroup, whether the role is the leader, and isJoinGroupRet. Other platforms hide the
	/// group widget. FightTeamShowSocialPlatform is applied last, so any value other than -1 hides
	/// both widgets whatever the branches chose.
	/// </summary>
	private void ProcessPlateformGroup()
	{
		if (MyBangHuiDetailData != null)
		{
			MUDebug.Log("战盟绑定的信息是" + MyBangHuiDetailData.PlateformGroup);
		}
		else
		{
			MUDebug.Log("战盟绑定的信息是NULL");
			return;
		}
		if (sdkType == Msdk.ePlatform.ePlatform_QQ)
		{
			MUDebug.LogError("qq平台");
			m_WeChat.SetActive(true);
			m_WeChat.transform.GetChild(0).GetComponent<UILabel>().text = TMLocalization.Get("STR_QUNLIAO5834");
			// In both platform branches, child 0 of m_WeChat is the title label and child 1 the
			// group name label.
			UILabel name = m_WeChat.transform.GetChild(1).GetComponent<UILabel>();
			if (string.IsNullOrEmpty(MyBangHuiDetailData.PlateformGroup))
			{
				name.text = TMLocalization.Get("STR_WEIBANGDING5835");
				if (Global.Data.RoleID == MyBangHuiDetailData.BZRoleID)
				{
					MUDebug.LogError("盟主可绑定 ");
					m_CreateBtn.Label.text = TMLocalization.Get("STR_CHUANGJIAN1216");
					m_CreateBtn.gameObject.SetActive(true);
				}
				else
				{
					MUDebug.LogWarning("成员没有绑定权限");
					m_CreateBtn.gameObject.SetActive(false);
				}
			}
			else
			{
				// A stored group shows its groupName. For members, isJoinGroupRet decides between
				// the joined suffix with a hidden button and the join button.
				GroupRet groupRet = LitJson.JsonMapper.ToObject<GroupRet>(MyBangHuiDetailData.PlateformGroup);
				name.text = groupRet.mQQGroupInfo.groupName;
				MUDebug.Log("the mQQGroupInfo is " + groupRet.mQQGroupInfo.groupName);
				MUDebug.Log("已创建qq平台");
				if (Global.Data.RoleID != MyBangHuiDetailData.BZRoleID)
				{
					MUDebug.Log("成员加入");
					if(isJoinGroupRet)
					{
						MUDebug.Log("成员已加入");
						name.text = groupRet.mQQGroupInfo.groupName + TMLocalization.Get("STR_YIJIARU5837");
						m_CreateBtn.gameObject.SetActive(false);
					}
					else
					{
						MUDebug.Log("成员未加入");
						m_CreateBtn.Label.text = TMLocalization.Get("STR_JIARU4563");
						m_CreateBtn.gameObject.SetActive(true);
					}
				}
				else
				{
					MUDebug.Log("盟主解除");
					m_CreateBtn.Label.text = TMLocalization.Get("STR_JIECHU5838");
					m_CreateBtn.gameObject.SetActive(true);
				}
			}
		}
		else if(sdkType == Msdk.ePlatform.ePlatform_Weixin)
		{
			m_WeChat.gameObject.SetActive(true);
			m_WeChat.transform.GetChild(0).GetComponent<UILabel>().text = TMLocalization.Get("STR_WEIXINQUNLIAO1213");
			UILabel name = m_WeChat.transform.GetChild(1).GetComponent<UILabel>();
			MUDebug.Log("微信平台");
			if(string.IsNullOrEmpty(MyBangHuiDetailData.PlateformGroup))
			{
				name.text = TMLocalization.Get("STR_RoleManager_NoCreateRole");
				if(Global.Data.RoleID == MyBangHuiDetailData.BZRoleID)
				{
					MUDebug.Log("盟主未创建微信");
					m_CreateBtn.gameObject.SetActive(true);
					m_CreateBtn.Label.text = TMLocalization.Get("STR_CHUANGJIAN1216");
				}
				else
				{
					MUDebug.Log("成员不能加微信");
					m_CreateBtn.gameObject.SetActive(false);
				}
			}
			else
			{
				GroupRet groupRet = LitJson.JsonMapper.ToObject<GroupRet>(MyBangHuiDetailData.PlateformGroup);
				name.text = groupRet.mQQGroupInfo.groupName;
				MUDebug.Log("the weiXinName is " + groupRet.mQQGroupInfo.groupName);
				if(Global.Data.RoleID == MyBangHuiDetailData.BZRoleID)
				{
					MUDebug.Log("盟主已创建微信");
					m_CreateBtn.Label.text = TMLocalization.Get("STR_JIECHU5838");
					int isShowDisMiss = ConfigSystemParam.GetSystemParamIntNumByName("FightTeamCanDismissWeChat");
					// The leader's unbind button appears only when FightTeamCanDismissWeChat is
					// -1.
					m_CreateBtn.gameObject.SetActive(isShowDisMiss == -1);
				}
				else
				{
					MUDebug.Log("盟主已创建微信,请加入");
					if (isJoinGroupRet)
					{
						MUDebug.Log("成员已加入");
						m_CreateBtn.gameObject.SetActive(false);
						name.text = groupRet.mQQGroupInfo.groupName + TMLocalization.Get("STR_YIJIARU5837");
					}
					else
					{
						MUDebug.Log("成员未加入");
						m_CreateBtn.gameObject.SetActive(true);
						m_CreateBtn.Label.text = TMLocalization.Get("STR_JIARU4563");
					}
				}
			}
		}
		else
		{
			m_WeChat.gameObject.SetActive(false);
		}
		int isShowPlateformGroup = ConfigSystemParam.GetSystemParamIntNumByName("FightTeamShowSocialPlatform");
		if (isShowPlateformGroup != -1)
		{
			m_WeChat.gameObject.SetActive(false);
			m_CreateBtn.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Builds the WeChat group key as "9" followed by the server id and the BHID; server 21 with
	/// BHID 4567 gives 9214567. If that text does not parse as a long, for example because it has
	/// too many digits, it falls back to BHID * 100 + server id. It returns an empty string when
	/// detail data or server info is missing, and callers treat that as no key.
	/// </summary>
	private string GetWXBHKey()
	{
		if (MyBangHuiDetailData == null)
		{
			return "";
		}
		int servierID = 13;
		if (Global.Data.ServerData != null && Global.Data.ServerData.LastServer != null)
		{
			servierID = Global.Data.ServerData.LastServer.nServerID;
		}
		else
		{
			return "";
		}
		string bhKey = string.Format("9{0}{1}", servierID, MyBangHuiDetailData.BHID);
		long tmp_long = -1;
		if (!long.TryParse(bhKey, out tmp_long))
		{
			bhKey = ((long)(MyBangHuiDetailData.BHID * 100 + servierID)).ToString();
		}
		if (MUDebug.IsOpenDebug)
			MUDebug.Log("the key is " + bhKey + " : " + servierID);
		return bhKey;
	}
	/// <summary>
	/// Maps WeChat create and join error codes to hint texts. An unknown code gets the generic
	/// failure text with the code appended, so 777 gives that text followed by 777, and the code is
	/// logged.
	/// </summary>
	private string GetCreateWXErrorStr(int errorcode)
	{
		string msg = string.Empty;
		switch (errorcode)
		{
			//post返回的错误
			case -10000:
				msg = TMLocalization.Get("STR_YOUXIMEIYOUKAITONG5840");
				break;
			case -10001:
				msg = TMLocalization.Get("STR_YOUXIMEIYOUZAIYOU5841");
				break;
			case -10002:
				msg = TMLocalization.Get("STR_CANSHUCUOWUQINGLIAN5842");
				break;
			case -10005:
				msg = TMLocalization.Get("STR_BUYAOZHONGFUJIANQUN5843");
				break;
			case -10006:
				msg = TMLocalization.Get("STR_HUANYIGEYONGHUJIAN5844");
				break;
			case -10007:
				msg = TMLocalization.Get("STR_GAIQUNBUCUNZAIQING5845");
				break;
			case -10008:
				msg = TMLocalization.Get("STR_WEIXINQUNYITIANZHI5846");
				break;
			case -10009:
				msg = TMLocalization.Get("STR_YONGHUBUZAIQUNLI5847");
				break;
			case -10010:
				msg = TMLocalization.Get("STR_YIGEYONGHUYOUXI5848");
				break;
			//后台返回的错误
			case 2014:
				msg = TMLocalization.Get("STR_JINTIANYIJINGCHUANGJIAN18");
				break;
			case 2015:
				msg = TMLocalization.Get("STR_JIAQUNSHULIANGCHAOGUO19");
				break;
            case 2009:
                msg = TMLocalization.Get("STR_MEIYOUJIANQUNQUANXIAN20");
			    break;		  
			case 2011:
				msg = TMLocalization.Get("STR_WEIXINQUNYICUNZAI21");
				break;
			case 2013:
				msg = TMLocalization.Get("STR_QUNBUCUNZAI22");
				break;
			case 2010:
				msg = TMLocalization.Get("STR_CANSHUJIANCHACUOWU23");
				break;
			case -20001: 
				msg = TMLocalization.Get("STR_HUANYIGEYONGHUJIAN5849");
				break;
			case -1:
				msg = TMLocalization.Get("STR_ZHONGSHIYICIRUOSHI5839");
				break;
			default:
				msg = TMLocalization.Get("STR_CAOZUOSHIBAIQINGLIAN5850") + errorcode;
				MUDebug.Log("the errorcode is " + errorcode);
				break;
		}
		return msg;
	}
	/// <summary>
	/// Maps QQ group error codes to hint texts. -120000 is handled inside default, before the
	/// fallback to the generic text with the code appended.
	/// </summary>
	private string GetQQErrorStr(int errorCode)
	{
		string msg = string.Empty;
		switch (errorCode)
		{
			//提示左上角
			case 221001:
				//本群已绑定其他帮会ID
				msg = TMLocalization.Get("STR_ZHANMENGYIYOUBANGDING5851");
				break;
			case 221002:
				//群未绑定，请先创建或绑定群
				msg = TMLocalization.Get("STR_WEIBANGDINGQUNQINGXIAN5852");
				break;
			case 221003:
				//绑定的群参数错误.请输入有效的群号或群密钥
				msg = TMLocalization.Get("STR_BANGDINGQUNCUOWUQING5853");
				break;
			case 221005:
				//非群主不能绑定或解除该群,请向对应群主申请
				msg = TMLocalization.Get("STR_DANGQIANYONGHUBUSHI5854");
				break;
			case 221009:
				//非常抱歉，你的认证信息未完善不能使用该功能
				msg = TMLocalization.Get("STR_JIANCHAWANJIASHIFOU5855");
				break;
			case 221010:
				msg = TMLocalization.Get("STR_DADAOQUNCHUANGJIANSHANG5856");
				break;
			case 221011:
				msg = TMLocalization.Get("STR_CHUANGJIANQUNPINLVGUO5857");
				break;
			case 221012:
				//群已被删除，绑定的群已被解散
				msg = TMLocalization.Get("STR_QUNBEISHANCHULIAOQING5858");
				break;
			case 221018:
				//绑定该群过于频繁
				msg = TMLocalization.Get("STR_BANGDINGQUNGUOYUPIN5859");
				break;
			case 221019:
				//该群已经绑定
				msg = TMLocalization.Get("STR_GAIQUNYIJINGBANGDING5860");
				break;
			case 221020:
				msg = TMLocalization.Get("STR_QUNSHISHOUFEIQUNQING5861");
				break;
			case -182003:
				//建群失败，再试一次
				msg = TMLocalization.Get("STR_CHUANGJIANQUNSHIBAI5862");
				break;
			case -182004:
				//查询群失败，再试一次
				msg = TMLocalization.Get("STR_CHAXUNQUNSHIBAI5863");
				break;
			case -182006:
				//加群失败
				msg = TMLocalization.Get("STR_JIAQUNSHIBAI5864");
				break;
			default:
				if (errorCode == -120000)
				{
					msg = TMLocalization.Get("STR_DENGLUZHUANGTAIXIAOYAN5865");
				}
				else
				{
					msg = TMLocalization.Get("STR_CAOZUOSHIBAIQINGLIAN5850") + errorCode;
					MUDebug.Log("the qq errorcode is " + errorCode);
				}
				break;
		}
		return msg;
	}
	/// <summary>
	/// Rejects a blank or whitespace-only name, hides the popup, and starts creation with the key
	/// and the role name. The name is also kept in mWXGroupName for OnQueryGroupInfoNotify, and the
	/// result comes back through OnCreateWXGroupNotify.
	/// </summary>
	private void OnCreateWXBtnClick(GameObject go)
	{
		if (MyBangHuiDetailData == null)
		{
			return;
		}
		if (m_WeiXinInput.value.Trim().Length == 0)
		{
			Super.HintMainText(TMLocalization.Get("STR_WEIXINQUNMINGCHENGBU5866"));
			return;
		}
		MUDebug.Log("创建微信群 bhid=" + MyBangHuiDetailData.BHID + " 群名称=" + m_WeiXinInput.value);
		m_CreateWeiXin.SetActive(false);
		string bhKey = GetWXBHKey();
		if (string.IsNullOrEmpty(bhKey))
		{
			Super.HintMainText(TMLocalization.Get("STR_SHUJUCUOWUBANGDING5867"));
			return;
		}
		mWXGroupName = m_WeiXinInput.value;
		WGPlatform.Instance.WGCreateWXGroup(bhKey, m_WeiXinInput.value, Global.Data.roleData.RoleName);
	}
	/// <summary>
	/// On success it queries the new group, so OnQueryGroupInfoNotify can store and report it; on
	/// failure it shows the mapped WeChat error.
	/// </summary>
	private void OnCreateWXGroupNotify(GroupRet ret)
	{
		MUDebug.Log("创建微信群返回成" + ret.ToString());
		if (ret.flag == 0)
		{
			MUDebug.Log("查询创建微信信息");
			string bhKey = GetWXBHKey();
			if (string.IsNullOrEmpty(bhKey))
			{
				Super.HintMainText(TMLocalization.Get("STR_SHUJUCUOWUBANGDING5868"));
				return;
			}
			WGPlatform.Instance.WGQueryWXGroupInfo(bhKey, Global.Data.UserID);
			MUDebug.Log("更新返回消息");
		}
		else
		{
			int errorCode = ret.errorCode;
			string errorMsg = GetCreateWXErrorStr(errorCode);
			if (!string.IsNullOrEmpty(errorMsg))
			{
				Super.HintMainText(errorMsg);
			}
		}
	}
	/// <summary>
	/// Handles group query results on both platforms; a non-zero flag is ignored. An invalid result
	/// marks the role as not joined. On QQ the leader's result is stored and sent to the server
	/// every time, and relation 1, 2 or 3 counts as joined. On WeChat the leader's result is sent
	/// only when it differs from what is stored, and members count as joined when their UserID is
	/// in the open-id list.
	/// </summary>
	private void OnQueryGroupInfoNotify(GroupRet ret)
	{
		MUDebug.Log(ret);
		MUDebug.Log("查询消息返回成功");
		if (ret.flag == 0)
		{
			if (!CheckGroupRetValid(ret))
			{
				MUDebug.LogError("查询消息无效");
				isJoinGroupRet = false;
			}
			else if (sdkType == Msdk.ePlatform.ePlatform_QQ)
			{
				if (Global.Data.RoleID == MyBangHuiDetailData.BZRoleID)
				{
					string retStr = LitJson.JsonMapper.ToJson(ret);
					MyBangHuiDetailData.PlateformGroup = retStr;
					BangHuiPlatformPacket packet = new BangHuiPlatformPacket();
					packet.BHid = MyBangHuiDetailData.BHID;
					packet.groupRet = MyBangHuiDetailData.PlateformGroup;
					byte[] buffer = DataHelperEx.ObjectToBytes	( packet );
					SendMessage( TCPGameServerCmds.CMD_SPR_NTF_TSS_PLATFORMGROUP, buffer);
					MUDebug.Log("绑定QQ消息成功发送");
				}
				string isJoin = ret.mQQGroupInfo.relation;
				if (isJoin == "1" || isJoin == "2" || isJoin == "3")
				{
					isJoinGroupRet = true;
				}
				else
				{
					isJoinGroupRet = false;
				}
			}
			else if (sdkType == Msdk.ePlatform.ePlatform_Weixin)
			{
				if (Global.Data.RoleID == MyBangHuiDetailData.BZRoleID)
				{
					UILabel name = m_WeChat.transform.GetChild(1).GetComponent<UILabel>();
					name.text = m_WeiXinInput.value;
					if (!string.IsNullOrEmpty(m_WeiXinInput.value))
					{
						// The result's groupName is overwritten with the typed name, or with
						// mWXGroupName when the field is empty, before it is serialized and
						// stored.
						ret.mQQGroupInfo.groupName = m_WeiXinInput.value;
					}
					else
					{
						ret.mQQGroupInfo.groupName = mWXGroupName;
					}
					string retStr = LitJson.JsonMapper.ToJson(ret);
					if (MUDebug.IsOpenDebug)
					{
						MUDebug.Log("the ret msg is " + ret);
						MUDebug.Log("the MyBangHuiDetailData.PlateformGroup " + MyBangHuiDetailData.PlateformGroup);
					}
					// An unchanged result returns before ProcessPlateformGroup, so nothing is
					// resent or redrawn.
					if (MyBangHuiDetailData.PlateformGroup == retStr && retStr != null)
					{
						return;
					}
					MyBangHuiDetailData.PlateformGroup = retStr;
					BangHuiPlatformPacket packet = new BangHuiPlatformPacket();
					packet.BHid = MyBangHuiDetailData.BHID;
					packet.groupRet = MyBangHuiDetailData.PlateformGroup;
					byte[] buffer = DataHelperEx.ObjectToBytes( packet );
					SendMessage( TCPGameServerCmds.CMD_SPR_NTF_TSS_PLATFORMGROUP, buffer);
					Super.HintMainText( TMLocalization.Get("STR_YIJINGCHENGGONGCHUANGJIAN5869") );
						MUDebug.Log("发送创建微信群消息");
				}
				else if (ret._mWXGroupInfo._openIdList.Contains(Global.Data.UserID))
				{
					isJoinGroupRet = true;
				}
				else
				{
					isJoinGroupRet = false;
				}
			}
			ProcessPlateformGroup();
			MUDebug.Log("绑定QQ/微信查询刷新成功");
		}
	}
	/// <summary>
	/// Subscribed to JoinWXGroupEvent. Flag 0 marks the role as joined, hides the button and
	/// redraws; any other flag shows the mapped WeChat error.
	/// </summary>
	private void OnWXGroupInfoNotify(GroupRet ret)
	{
		MUDebug.Log("加入微信的消息返回" + ret);
		if (ret.flag == 0)
		{
			m_CreateBtn.gameObject.SetActive(false);
			Super.HintMainText( TMLocalization.Get("STR_YIJINGCHENGGONGJIARU5870"));
			isJoinGroupRet = true;
			ProcessPlateformGroup();
			MUDebug.Log("成功更新显示");
		}
		else
		{
			int errorCode = ret.errorCode;
			string errorMsg = GetCreateWXErrorStr(errorCode);
			if (!string.IsNullOrEmpty(errorMsg))
			{
				Super.HintMainText(errorMsg);
			}
		}
	}
	/// <summary>
	/// Null is invalid. WeChat requires memberNum to be set and QQ requires relation; other
	/// platforms accept any non-null result.
	/// </summary>
	private bool CheckGroupRetValid(GroupRet ret)
	{
		if (ret == null)
		{
			return false;
		}
		if (sdkType == Msdk.ePlatform.ePlatform_Weixin)
		{
			if (string.IsNullOrEmpty(ret.mWXGroupInfo.memberNum))
			{
				return false;
			}
		}
		else if (sdkType == Msdk.ePlatform.ePlatform_QQ)
		{
			if (string.IsNullOrEmpty(ret.mQQGroupInfo.relation))
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Answers the HTTP bind query. A ret of "0" with a data object holding non-empty gc,
	/// group_name, group_key and group_openid becomes a GroupRet that is stored, sent to the server
	/// and drawn. Missing fields, another ret value or a network error change nothing.
	/// </summary>
	private void BindQueryCallBackWithHttp(WWW retdata) 
	{
		if (retdata != null && string.IsNullOrEmpty(retdata.error))
		{
			if (MUDebug.IsOpenDebug)
				MUDebug.Log("QueryBindQQGroupWithHttp" + retdata.error);
			if (MUDebug.IsOpenDebug)
				MUDebug.Log("查询绑群信息" + retdata.text);
			Hashtable ht = (Hashtable)MUJson.jsonDecode(retdata.text);
			if (ht != null)
			{
				if (ht["ret"].ToString() == "0")
				{
					if (ht.Contains("data"))
					{
						Hashtable htIn = (Hashtable)ht["data"];
						string unionID = (string)htIn["gc"];
						string groupName = (string)htIn["group_name"];
						string groupKey = (string)htIn["group_key"];
						string groupOpenID = (string)htIn["group_openid"];
						if (string.IsNullOrEmpty(unionID) || string.IsNullOrEmpty(groupName) || string.IsNullOrEmpty(groupKey) || string.IsNullOrEmpty(groupOpenID))
						{
							if (MUDebug.IsOpenDebug)
								MUDebug.Log("Http查询消息为空" + unionID + ":" + groupName + ":" + groupKey + ":" + groupOpenID);
						}
						else
						{
							GroupRet tmpret = new GroupRet();
							tmpret.mQQGroupInfo.unionid = unionID;
							tmpret.mQQGroupInfo.groupKey = groupKey;
							tmpret.mQQGroupInfo.groupOpenid = groupOpenID;
							tmpret.mQQGroupInfo.groupName = groupName;
							MUDebug.Log("the GroupInfo is " + tmpret.ToString());
							string retStr = LitJson.JsonMapper.ToJson(tmpret);
							SendBindQQWXMsg(retStr);
							ProcessPlateformGroup();
							MUDebug.Log("查询成功并且发送消息刷新界面");
						}
					}
				}
				else
				{
					MUDebug.Log("查询失败");
				}
			}
		}
	}
	/// <summary>
	/// On success it queries the stored group again by its unionid, so OnQueryGroupInfoNotify can
	/// update isJoinGroupRet.
	/// </summary>
	private void OnJoinQQGroupEventNotify(GroupRet ret)
	{
		MUDebug.Log("加入qq群返回" + ret);
		if (ret.flag == 0)
		{
			Super.HintMainText(TMLocalization.Get("STR_YIJINGCHENGGONGFASONG24"));
			if (MyBangHuiDetailData != null)
			{
				GroupRet groupRet = LitJson.JsonMapper.ToObject<GroupRet>(MyBangHuiDetailData.PlateformGroup);
				if (groupRet != null)
				{
					MUDebug.Log("加群后查询信息");
					WGPlatform.Instance.WGQueryQQGroupInfoV2(groupRet.mQQGroupInfo.unionid);
				}
			}
		}
		else
		{
			Super.HintMainText(TMLocalization.Get("STR_FASONGJIAQUNQINGQIU25"));
		}
	}
	/// <summary>
	/// After a successful bind, the binding is read back over HTTP and BindQueryCallBackWithHttp
	/// stores it. The second hint is shown whether or not groupKey is set.
	/// </summary>
	private void OnBindGroupEventNotify(GroupRet ret)
	{
		MUDebug.Log("绑定qq群返回" + ret);
		if (ret.flag == 0)
		{
			if (!string.IsNullOrEmpty(ret.mQQGroupInfo.groupKey.Trim()))
			{
				Super.HintMainText(TMLocalization.Get("STR_QUNBANGDINGCHENGGONG5871"));
			}
			Super.HintMainText(TMLocalization.Get("STR_RUOWEISHUAXINCHENGGONG5872"));
			MUDebug.Log("绑定消息成功返回" + ret);
			TencentPluginMgr.QueryBindQQGroupWithHttp(MyBangHuiDetailData.BHID.ToString(), Global.Data.UserID, Global.Data.roleData.ZoneID, BindQueryCallBackWithHttp);
		}
		else
		{
			int errorCode = ret.errorCode;
			string errorMsg = GetQQErrorStr(ret.errorCode);
			Super.HintMainText(errorMsg);
		}
	}
	/// <summary>
	/// Stores the GroupRet JSON as PlateformGroup and sends it with the BHID to the server; an
	/// empty string clears the binding on both sides.
	/// </summary>
	private void SendBindQQWXMsg(string ret)
	{
		MyBangHuiDetailData.PlateformGroup = ret;
		BangHuiPlatformPacket packet = new BangHuiPlatformPacket();
		packet.BHid = MyBangHuiDetailData.BHID;
		packet.groupRet = ret;
		byte[] buffer = DataHelperEx.ObjectToBytes( packet );
		SendMessage( TCPGameServerCmds.CMD_SPR_NTF_TSS_PLATFORMGROUP, buffer);
		MUDebug.Log("消息发送成功");
	}
	/// <summary>
	/// A failed unbind whose desc contains the localized group-missing text is handled like a
	/// success, and SendBindQQWXMsg clears the stored group. Other failures show the QQ error.
	/// isJoinGroupRet is reset only on the flag-0 path.
	/// </summary>
	private void OnUnbindGroupEventNotify(GroupRet ret)
	{
		MUDebug.Log("解除绑定成功返回" + ret);
		if (ret.flag ==0)
		{
			MyBangHuiDetailData.PlateformGroup = string.Empty;
			BangHuiPlatformPacket packet = new BangHuiPlatformPacket();
			packet.BHid = MyBangHuiDetailData.BHID;
			packet.groupRet = string.Empty;
			byte[] buffer = DataHelperEx.ObjectToBytes	( packet );
			SendMessage( TCPGameServerCmds.CMD_SPR_NTF_TSS_PLATFORMGROUP, buffer);
			isJoinGroupRet = false;
			ProcessPlateformGroup();
			MUDebug.Log("解除绑定QQ消息成功发送");
		}
		else
		{
			if (ret.desc.Contains(TMLocalization.Get("STR_GAIQUNBUCUNZAIHUO5873")))
			{
				Super.HintMainText(TMLocalization.Get("STR_GAIQUNBUCUNZAIHUO5873"));
				SendBindQQWXMsg("");
				ProcessPlateformGroup();
			}
			else
			{
				int errorCode = ret.errorCode;
				string errorMsg = GetQQErrorStr(ret.errorCode);
				Super.HintMainText(errorMsg);
			}
		}
	}
	#endregion

	#region 枚举

	/// <summary>
	/// The values are the ints kept in eventSuit and used as the values of eventTypeDict.
	/// </summary>
	private enum EventToggleType
	{
		ChengJiu = 0,
		QiangHua = 1,
		BaoShi = 2,
		JuanXian = 3,
		JingLing = 4,
	}
	#endregion

	/// <summary>
	/// Keeps eventSuit in step with the toggle without adding duplicates, then rebuilds the whole
	/// table from zhanMengEventList.
	/// </summary>
	private void SetEvent( UIToggle tog, EventToggleType index)
	{
		if (tog.value)
		{
			if (!this.eventSuit.Contains((int)index))
			{
				this.eventSuit.Add((int)index);
			}
		}
		else
		{
			if (this.eventSuit.Contains((int)index))
			{
				this.eventSuit.Remove((int)index);
			}
		}
		RefreshEventItem();
	}

	/// <summary>
	/// Orders by Time, newest first: an event at 10:00 comes before one at 09:00, and equal times
	/// compare equal.
	/// </summary>
	private int SortEvent(BangHuiShiJianData a, BangHuiShiJianData b)
	{
		if (a.Time < b.Time)
		{
			return 1;
		}
		if (a.Time > b.Time)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Runs the popup action for the role in RoleID and ShowName, then hides the popup. The only
	/// path that leaves the popup open is the early return when the target is already in a copy
	/// team.
	/// </summary>
	public void ClickBtnFun(int index, int state)
	{
		switch (index)
		{
		//个人属性
		case 1:
			// Skips the attribute lookup for the current role itself and when there is no target
			// (RoleID -1).
			if (Global.Data.DisableRoleInfo == false 
				&& Global.Data.RoleID != RoleID 
				&& RoleID > 0)
			{
				GameInstance.Game.SpriteGetOtherAttrib(RoleID, false);
			}
			break;

		//私聊
		case 2:
			if (0 < ShowName.Length)
			{
				if (Global.GetMapSceneUIClass() == SceneUIClasses.HuanYingSiYuan)
				{
					Super.HintMainText( TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268") );
				}
				else
				{
					PlayZone.GetInstance().ShowPrivateChat(RoleID, ShowName, Global.Data.roleData.ZoneID, 0, 0, 0, "", "");
					// Opening the private chat also closes this window.
					DalbeNo.UI( UIWinowsType(), false, false, false, true);
				}
			}
			break;

		//组队
		case 4:
			if (teamID > 0)
			{
				//申请加入
				if (Global.GetMapSceneUIClass() == SceneUIClasses.KFXuHuanFuBen)
				{
					Super.HintMainText( TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268") );
				}
				else
				{
					if (TeamUIManager.IsPlayerInCopyTeam(RoleID))
					{
						Super.HintMainText( TMLocalization.Get("STR_GAIWANJIAYIJINGZAI3919") );
						return;
					}
					TeamUIManager.RequestInviteRole(RoleID);
				}
			}
			else
			{
				// Without a positive teamID, only state 2 sends an invite; ZuDuiBtn passes 2.
				if (state == 2)
				{
					//申请邀请
					if (Global.GetMapSceneUIClass() == SceneUIClasses.KFXuHuanFuBen)
					{
						Super.HintMainText( TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268") );
					}
					else
					{
						TeamUIManager.RequestInviteRole(RoleID);
					}
				}
			}
			break;

		//好友
		case 6:
			if (Global.GetMapSceneUIClass() == SceneUIClasses.KFXuHuanFuBen)
			{
				Super.HintMainText( TMLocalization.Get("STR_DANGQIANBUNENGJINXING3268") );
			}
			else
			{
				GameInstance.Game.SpriteAddFriend(RoleID, ShowName, 0);
			}
			break;

		default:
			break;
		}
		m_OtherRole.SetActive(false);
	}

	private void RefreshStaticUI()
	{
	}

	private void Reset()
	{
	}

	/// <summary>
	/// Cleans and length-checks the edited bulletin, then hands it to the asynchronous word filter.
	/// Only a clean filter result is sent to the server and written into MyBangHuiDetailData and
	/// the read-only bulletin field.
	/// </summary>
	private void OnSubmitGongGaoInput()
	{
		if (MyBangHuiDetailData == null)
		{
			return;
		}
		string inputNotice = m_TextInPut.value;
		// Words from the local replace list are swapped first, and the input then shows the
		// replaced text.
		if (Global.IncludeReplaceFilterFileds(inputNotice))
		{
			inputNotice = Global.ReplaceFilterFileds(inputNotice);
			m_TextInPut.value=inputNotice;
		}
		// Checked after the local replacement, because that can change the length.
		if (inputNotice.Length > MaxSwearWords)
		{
			Super.HintMainText( Global.GetLang(string.Format(TMLocalization.Get("STR_NINSHURUDEZHANMENG5874"), MaxSwearWords)));
		}
		else
		{
			// The word filter answers asynchronously: ret above 0 is a service error and is_dirty
			// above 0 rejects the text. Only the remaining case stores anything.
			WordsFilterMgr.ExecWordsFilter(inputNotice, (content, args) =>
			{

				if( args.ret > 0)
				{
					Super.HintMainText( String.Format(TMLocalization.Get("STR_YUGUOLVCIFUWU2426"), args.ret, args.msg));

				}
				else if (args.is_dirty > 0)
				{
					Super.HintMainText( TMLocalization.Get("STR_ZHANMENGGONGGAOBUNENG2559"));
				}
				else
				{
					inputNotice = args.msg;
					// Strips ', |, $ and both ASCII and fullwidth colons from the filtered text
					// before sending, so a:b|c becomes abc.
					inputNotice = Global.StringReplaceAll(inputNotice, "'", "");
					inputNotice = Global.StringReplaceAll(inputNotice, "|", "");
					inputNotice = Global.StringReplaceAll(inputNotice, "$", "");
					inputNotice = Global.StringReplaceAll(inputNotice, ":", "");
					inputNotice = Global.StringReplaceAll(inputNotice, "：", "");
					GameInstance.Game.SpriteUpdateBangHuiBulletinMsg( MyBangHuiDetailData.BHID, inputNotice );
					MyBangHuiDetailData.BHBulletin = inputNotice;
					m_GongGao_Input.GetComponent<UIInput>().value=inputNotice;
				}

			});
		}
	}

	/// <summary>
	/// Picks the text for a kill count. Counts 5, 10, 15, 20, 25 and 30 each have their own string;
	/// any other count, such as 12 or 40, uses the string for 30. The count fills the format
	/// argument.
	/// </summary>
	private string GetLianShaStr(int count)
	{
		string rele = string.Empty;
		switch (count)
		{
		case 5:
			rele = string.Format(TMLocalization.Get("STR_ZHENGZAIZHANLUTOUJIAO245"), count);
			break;
		case 10:
			rele = string.Format(TMLocalization.Get("STR_YIJINGBAOZOU4792"), count);
			break;
		case 15:
			rele = string.Format(TMLocalization.Get("STR_YIJINGWURENNENGDI4793"), count);
			break;
		case 20:
			rele = string.Format(TMLocalization.Get("STR_YIZHUZAILIAOZHANCHANG4794"), count);
			break;
		case 25:
			rele = string.Format(TMLocalization.Get("STR_YIJIEJINSHENLIAO4795"), count);
			break;
		case 30:
			rele = string.Format(TMLocalization.Get("STR_YICHAOYUESHENLIAO4796"), count);
			break;
		default:
			rele = string.Format(TMLocalization.Get("STR_YICHAOYUESHENLIAO4796"), count);
			break;
		}

		return rele;
	}

	/// <summary>
	/// Stores the target that ClickBtnFun uses, then moves the popup to the last UI touch: the
	/// touch's world point is converted into the popup's local space and added to its local
	/// position with a (60, -117) offset. teamID is not set here.
	/// </summary>
	public void ShowRoleInfo (int roleID, string showName, Vector3 pos)
	{
		//队伍邀请等操作
		ShowName = showName;
		RoleID = roleID;
		
		//设置位置
		m_OtherRole.SetActive(true);
		
		Vector3 vec3 = m_OtherRole.transform.InverseTransformPoint(UICamera.lastWorldPosition);
		m_OtherRole.transform.localPosition += vec3 + new Vector3(60, -117, 0);
	}

	/// <summary>
	/// Clones m_InfoItem under the table and names it with the index string, so the table's custom
	/// sort can order it. A label taller than 18 gets the FenLeiYeQian_01 background, and a shorter
	/// one gets FenLeiYeQian. obj2Data keeps the first data recorded for each object.
	/// </summary>
	private GameObject GenerateEventGo(string time, string con, BangHuiShiJianData eventData)
	{
		GameObject go = NGUITools.AddChild(m_EventTable.gameObject, m_InfoItem);
		go.SetActive(true);

		go.name = time;
		UILabel objLabel;
		objLabel=GetLabel("content", go);
		// Wraps the text in an NGUI colour tag.
		objLabel.text = "[adbac8]" + con + "[-]";
		if (objLabel.height > 18)
		{
			go.GetComponent<UISprite>().spriteName = "FenLeiYeQian_01";
		}
		else
		{
			go.GetComponent<UISprite>().spriteName = "FenLeiYeQian";
		}
		if(!this.obj2Data.ContainsKey(go)){
			this.obj2Data[go] = eventData;
		}
		return go;
	}
	/// <summary>
	/// Adds one event row, preceded by a date header when the event's date differs from TimeStr.
	/// Events whose mapped toggle group is off are skipped before any header is added. The text is
	/// built from the Type, and if it stays empty no row is added, although a header may already be
	/// in place.
	/// </summary>
	private void AddZhanMengEvent(BangHuiShiJianData eventData, int i=0)
	{
		string showContent = string.Empty;
		BangHuiShiJianType eventType = (BangHuiShiJianType)eventData.Type;
		if (this.eventTypeDict.ContainsKey((int)eventType))
		{
			if (!this.eventSuit.Contains(this.eventTypeDict[(int)eventType]))
			{
				return;
			}
		}
		// The header and the row share the index i, so a header named 3 sorts just before row 3.
		string dateTime = eventData.Time.ToString("yyyy-MM-dd");
		if (this.TimeStr != dateTime)
		{
			// Headers are cloned from m_TimeLabel; their UILabel component is how the table's
			// custom sort tells headers from rows.
			GameObject timeObj = NGUITools.AddChild(this.m_EventTable.gameObject, this.m_TimeLabel.gameObject);
			timeObj.SetActive(true);
			timeObj.GetComponent<UILabel>().text = dateTime;
			this.TimeStr = dateTime;
			timeObj.name = i.ToString();
		}
		GoodVO goodVO = null;
		if (eventData.StrVal2 != null)
		{
			// StrVal2 values that look like localization keys, because they contain STR or Str,
			// are translated in place, which changes the stored event data.
			if (eventData.StrVal2.Contains("STR") || eventData.StrVal2.Contains("Str"))
			{
				eventData.StrVal2 = TMLocalization.Get(eventData.StrVal2);
			}
		}
		switch (eventType)
		{
			case BangHuiShiJianType.BangHui_Create:
				// Name links use URL_TYPE[0] with the role id from IntVal1 and the name from
				// StrVal1, in the [url= type_id_name]name[-] form used throughout this switch.
				showContent = string.Format(TMLocalization.Get("STR_CHUANGJIANLIAOZHANMENG5881"), OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1);
				break;
			case BangHuiShiJianType.BangHui_Dismiss:
				showContent = string.Format(TMLocalization.Get("STR_LIKAILIAOZHANMENG5882"), OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1);
				break;
			case BangHuiShiJianType.BangHui_Join:
				showContent = string.Format(TMLocalization.Get("STR_JIARULIAOZHANMENG5883"), OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1);
				break;
			case BangHuiShiJianType.BangHui_JuanXian:
				string tmpInfo = string.Empty;
				if (eventData.IntVal3 == 1)
				{
					tmpInfo = TMLocalization.Get("STR_Common_Gold");
				}
				else if (eventData.IntVal3 == 2)
				{
					tmpInfo = TMLocalization.Get("STR_GUAJI_ZuanShi");
				}
				else if (eventData.IntVal3 == 3)
				{
					tmpInfo = TMLocalization.Get("STR_FENZUAN2333");
				}
				showContent = string.Format(TMLocalization.Get("STR_XIANGZHANMENGJUANXIANLIAO5884"), OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1, eventData.IntVal2, tmpInfo);
				break;
			case BangHuiShiJianType.BangHui_ChangeZhiWu:
				ZhanMengQuanXianVO tmpData = ConfigVO<ZhanMengQuanXianVO>.Instance.GetData(eventData.IntVal3);
				// A non-zero IntVal2 names a second role (id in IntVal2, name in StrVal2)
				// alongside the role in IntVal1; zero uses the single-role text. IntVal3 selects
				// the ZhanMengQuanXianVO row that supplies ZhiWei.
				if (eventData.IntVal2 != 0)
				{
					showContent = string.Format(TMLocalization.Get("STR_BEIRENMINGWEI5885"), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal2, eventData.StrVal2, eventData.StrVal2), tmpData.ZhiWei); 
				}
				else
				{
					showContent = string.Format(TMLocalization.Get("STR_ZHIWEIBIANGENGWEI5886"), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), tmpData.ZhiWei); 
				}
				break;
			case BangHuiShiJianType.BangHui_LevelUp:
				if (MyBangHuiDetailData != null)
				{
					showContent = string.Format((TMLocalization.Get("STR_JIANGZHANMENGSHENGJIDAO5887")), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), eventData.IntVal2);
				}
				else
				{
					showContent = TMLocalization.Get("STR_SHENGJIZHANMENG2485");
				}
				break;
			case BangHuiShiJianType.BangHui_ChengJiuMe:
				showContent = string.Format(TMLocalization.Get("STR_HUODELIAOCHENGJIU5888"), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), eventData.StrVal2);
				break;
			case BangHuiShiJianType.BangHui_ChengHaoMe:
				showContent = string.Format(TMLocalization.Get("STR_HUODELIAOCHENGHAO5889"), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), eventData.StrVal2);
				break;
			case BangHuiShiJianType.BangHui_Mounts:
				DuiHuanMountsVO mount = ConfigVO<DuiHuanMountsVO>.Instance.GetData(eventData.IntVal2);
				// A missing mount config leaves the text empty, so no row is added.
				if (mount == null)
				{
					break;
				}
				showContent = string.Format(TMLocalization.Get("STR_HUODELIAOZUOQI5890"), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), mount.Name);
				break;
			case BangHuiShiJianType.BangHui_Qianghua:
				goodVO = ConfigVO<GoodVO>.Instance.GetData(eventData.IntVal3);
				// The item link uses URL_TYPE[1] with IntVal2 and the role id. IntVal3 selects the
				// goods config that supplies colour and title, and IntVal4 fills the last format
				// slot.
				showContent = string.Format((TMLocalization.Get("STR_JIANGZHUANGBEIQIANGHUADAO5891")), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), string.Format("[url= {0}_{1}_{2}][{3}]{4}[-][-]", OpenURLOnClick.URL_TYPE[1], eventData.IntVal2, eventData.IntVal1, GoodsManager.GetGoodsQualityColor(goodVO.GoodsQuality), goodVO.Title), eventData.IntVal4);
				break;
			case BangHuiShiJianType.BangHui_Wing:

				// For the current role, the wing comes from its own MyWingData and the config set
				// for its occupation. For other roles, config set wing_{IntVal2} is read with wing
				// id IntVal3.
				if (eventData.IntVal1 == Global.Data.RoleID)
				{
					Server.Data.WingData data = Global.Data.roleData.MyWingData;
					if (data == null)
					{
						break;
					}
					WingVO wingVO = ConfigVO<WingVO>.GetInstance(String.Format("wing_{0}", Global.Data.roleData.Occupation)).GetData(data.WingID);
					if (wingVO == null)
					{
						MUDebug.LogError("战盟事件数据异常,", eventData.IntVal2, eventData.IntVal3);
						break;
					}
					showContent = string.Format(TMLocalization.Get("STR_CHENGGONGJIANGCHIBANGJIN5892"), string.Format("[url= {0}_{1}_{2}]{3}[-]",
				              OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), wingVO.Name);
				}
				else
				{
					WingVO wingVO = ConfigVO<WingVO>.GetInstance(String.Format("wing_{0}", eventData.IntVal2)).GetData(eventData.IntVal3);
					if (wingVO == null)
					{
						MUDebug.LogError("战盟事件数据异常,", eventData.IntVal2, eventData.IntVal3);
						break;
					}
					showContent = string.Format(TMLocalization.Get("STR_CHENGGONGJIANGCHIBANGJIN5892"), string.Format("[url= {0}_{1}_{2}]{3}[-]",
				              OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), wingVO.Name);
				}
				break;
			case BangHuiShiJianType.BangHui_Jingling:
				goodVO = ConfigVO<GoodVO>.Instance.GetData(eventData.IntVal2);

				// A missing goods config gives an empty colour and title instead of skipping the
				// row.
				showContent = string.Format(TMLocalization.Get("STR_HUODEJINGLING5893"), string.Format("[url= {0}_{1}_{2}]{3}[-]",
				              OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1),
				                            string.Format("[{0}]{1}[-]", goodVO==null?"":GoodsManager.GetGoodsQualityColor(goodVO.GoodsQuality), goodVO==null?"":goodVO.Title));
                break;
			case BangHuiShiJianType.BangHui_JingLing_UpLevel:
				goodVO = ConfigVO<GoodVO>.Instance.GetData(eventData.IntVal3);
				showContent = string.Format(TMLocalization.Get("STR_JIANGJINGLINGSHENGZHIXING5894"), string.Format("[url= {0}_{1}_{2}]{3}[-]",
				              OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1),
				                             goodVO==null?"":goodVO.Title, eventData.IntVal4);
                break;
			case BangHuiShiJianType.BangHui_GodGift :
				goodVO = ConfigVO<GoodVO>.Instance.GetData(eventData.IntVal4);
				showContent = string.Format(TMLocalization.Get("STR_JIANGXIANGQIANLIAOJIBAO5895"), string.Format("[url= {0}_{1}_{2}]{3}[-]",
				                                                                                               OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1),
				                            string.Format("[url= {0}_{1}_{2}][{3}]{4}[-][-]", OpenURLOnClick.URL_TYPE[1], eventData.IntVal2, eventData.IntVal1,
				                                          goodVO==null?"":GoodsManager.GetGoodsQualityColor(goodVO.GoodsQuality), goodVO==null?"":goodVO.Title),
				                            eventData.IntVal3);
                break;
			case BangHuiShiJianType.BangHui_BiaoShi :
				
				goodVO = ConfigVO<GoodVO>.Instance.GetData(eventData.IntVal3);
				// Without the goods config the text stays empty and no row is added.
				if (goodVO != null)
				{
					BaoShiVO baoShiVO = ConfigVO<BaoShiVO>.Instance.GetData( goodVO.ID );
					showContent = string.Format(TMLocalization.Get("STR_HUODE5896"), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1),
					                            string.Format("[url= {0}_{1}_{2}][{3}]{4}[-][-]", OpenURLOnClick.URL_TYPE[1], eventData.IntVal2, eventData.IntVal1, GoodsManager.GetGoodsQualityColor(goodVO.GoodsQuality), goodVO.Title));
				}
                break;
            case BangHuiShiJianType.BangHui_FReport :
				showContent = eventData.StrVal1;
                break;
			case BangHuiShiJianType.BangHuiZB_JunXianZhan :
				// An IntVal1 of 0 picks the STR_SHIBAI4751 text, and any other value picks
				// STR_SHENGLI5898.
				showContent = string.Format(TMLocalization.Get("STR_BENCILINGDIZHAN5897"), eventData.IntVal1 == 0 ? TMLocalization.Get("STR_SHIBAI4751") : TMLocalization.Get("STR_SHENGLI5898"));
                break;
			case BangHuiShiJianType.BangHuiZB_ArenaGet:
				showContent = string.Format((TMLocalization.Get("STR_CHENGGONGJINRUJINGJI365")), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), eventData.IntVal2);
                break;
			case BangHuiShiJianType.BangHuiZB_ArenaKillOne:
				MonsterVO monsterVO = ConfigVO<MonsterVO>.Instance.GetData(eventData.IntVal2);

				showContent = string.Format((TMLocalization.Get("STR_CHENGGONGJIBAI366")), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1),
				                            monsterVO==null?"":monsterVO.SName);
                break;
			case BangHuiShiJianType.BangHuiZB_ChangeYunShi :
				GeRenYunShiVO configData = ConfigVO<GeRenYunShiVO>.Instance.GetData(eventData.IntVal2);
				showContent = string.Format((TMLocalization.Get("STR_JIANGYUNSHIGENGGAIWEI5901")), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1),
				                            string.Format("[{0}]{1}[-]", configData==null?"":GoodsManager.GetGoodsQualityColor(configData.ID), configData==null?"":configData.Name));
                break;
			case BangHuiShiJianType.BangHuiZB_Enchant :
				string enchantStr = GoodsManager.GetEnchanceText((GoodsQuality)eventData.IntVal3);
				showContent = string.Format((TMLocalization.Get("STR_JIANGDERENWUSHUAXIN5902")), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1),
				                            string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal2, eventData.StrVal2, eventData.StrVal2), string.Format("[{0}]{1}[-]", GoodsManager.GetGoodsQualityColor(eventData.IntVal3), enchantStr));
                break;
			case BangHuiShiJianType.BangHuiZB_MassacreBack :
				string lianshaStr = this.GetLianShaStr(eventData.IntVal2);
				showContent = string.Format((TMLocalization.Get("STR_ZAITIEXUELUJINGYI5903")), string.Format("[url= {0}_{1}_{2}]{3}[-]", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1), lianshaStr);
                break;
			case BangHuiShiJianType.BangHuiZB_GuanliFee :
				showContent = string.Format(TMLocalization.Get("STR_ZHANMENGWEIHUFEIYONG5904"), eventData.IntVal1);
                break;
			case BangHuiShiJianType.BangHuiZB_EjectMengzhu:
				showContent = string.Format(TMLocalization.Get("STR_MENGZHUYIWEIWOFANG5905"), OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1);
                break;
			case BangHuiShiJianType.BangHuiZB_ControlFenhong:
				// An IntVal2 of 1 picks the KAIQI text and any other value the ZANTING text;
				// RefreshFengHongState puts its status in that same field.
				showContent = string.Format("[e7c08e][url= {0}_{1}_{2}]{3}[-][-]{4}", OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1, eventData.IntVal2 == 1 ? TMLocalization.Get("STR_KAIQILIAOZHANMENGJI5906") : TMLocalization.Get("STR_ZANTINGLIAOZHANMENGJI5907")); 
				break;
			
			case BangHuiShiJianType.BangHuiZB_FenShouYunShi:
				GeRenYunShiVO ysData = ConfigVO<GeRenYunShiVO>.Instance.GetData(eventData.IntVal2);
				if (ysData != null)
				{
					showContent = string.Format(TMLocalization.Get("STR_JIANGYUNSHIFENXIANGGEI5908"), OpenURLOnClick.URL_TYPE[0], eventData.IntVal1, eventData.StrVal1, eventData.StrVal1, 
						GoodsManager.GetColorByQuality( ysData.ID ), ysData.Name, string.Format("[e7c08e][url= {0}_{1}_{2}]{3}[-][-]",
					           OpenURLOnClick.URL_TYPE[0], eventData.IntVal3, eventData.StrVal2, eventData.StrVal2));
				}
                break;
			
			case BangHuiShiJianType.BangHuiZB_EventInvade:
				showContent = string.Format(TMLocalization.Get("STR_WOFANGZHANMENGYIXIANG262"), eventData.StrVal1);
                break;
			
			case BangHuiShiJianType.BangHuiZB_EventOut:
				showContent = string.Format(TMLocalization.Get("STR_ZHANMENGYIXIANGWOFANG263"), eventData.StrVal1);
                break;
			
			case BangHuiShiJianType.BangHuiZB_EventBeInvaded:
				showContent = string.Format(TMLocalization.Get("STR_WOFANGZHANMENGYIYU264"), eventData.StrVal1);
                break;
			
			case BangHuiShiJianType.BangHuiZB_EventBeOut:
				showContent = string.Format(TMLocalization.Get("STR_WOFANGZHANMENGYIYU265"), eventData.StrVal1);
                break;
			case BangHuiShiJianType.BangHuiZB_GuardADie:
				ZMGuardVO zmGuard = ConfigVO<ZMGuardVO>.Instance.GetData(eventData.IntVal1);
				if (zmGuard != null)
				{	
					showContent = string.Format(TMLocalization.Get("STR_ZHANMENGSHENGSHOUYIJING335"),zmGuard.Name);
				}
                break;
			default:
				break;
		}
		
		// Types without a case, and cases whose config lookup failed, end here without a row.
		if (string.IsNullOrEmpty(showContent))
		{
			return;
		}
		this.GenerateEventGo(i.ToString(), showContent, eventData);
	}
	#endregion
}
